/*
 * Plays a sound named by an animation event. Subscribed to PlaySoundMessageType, it casts
 * paramData to a string and passes it to GameUtil.PlaySound. Its function name is "PlayerSound".
 */
using UnityEngine;



public class PlaySoundAnimationEventHandlerModule :AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlaySoundAnimationEventHandlerModule;
    }
    public  string OnGetAnimationFunctionName()
    {
       return "PlayerSound";
    }


	public AnimationEventMessageType OnGetAnimationEventMessageType()
	{
		return AnimationEventMessageType.PlaySoundMessageType;
	}
	
	public void OnSubscribeEvents(EventSystem eventSystem)
	{
       eventSystem.subscribeEvent((int)AnimationEventMessageType.PlaySoundMessageType, this);
	}
	
	public void OnHandleEvent(EventObject eventObject)
	{
        int key = eventObject.m_eventId;
        switch (key)
        {
            case (int)AnimationEventMessageType.PlaySoundMessageType:
                AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;
                // Only paramData is used; the animating object plays no part, and false goes as
                // PlaySound's second argument.
                GameUtil.PlaySound((string)animationEventParam.paramData, false);
                break;
        }
	}
}
