/*
 * Handles the PlayEffectMessageType animation event. The module subscribes itself for that id, and
 * on each delivery it plays the effect whose path is in paramData on the animating object. It
 * reports its module name and "PlayerEffect" as its function name.
 */
using UnityEngine;



public class PlayEffectAnimationEventHandlerModule :AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayEffectAnimationEventHandlerModule;
    }
    public  string OnGetAnimationFunctionName()
    {
       return "PlayerEffect";
    }


	public AnimationEventMessageType OnGetAnimationEventMessageType()
	{
		return AnimationEventMessageType.PlayEffectMessageType;
	}
	
	public void OnSubscribeEvents(EventSystem eventSystem)
	{
       eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayEffectMessageType, this);
	}
	
	public void OnHandleEvent(EventObject eventObject)
	{
        int key = eventObject.m_eventId;
        switch (key)
        {
            case (int)AnimationEventMessageType.PlayEffectMessageType:
                AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;
                // paramData must be a string path; false fills the same argument that
                // TriggerEffect fills from m_follow.
                GameUtil.PlayEffect(animationEventParam.gameObjectOfAnimation, (string)animationEventParam.paramData, false, 1f);
                break;
        }
	}
}
