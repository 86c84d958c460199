/*
 * Relays the PlayNormalAttackedMessageType animation event. The module subscribes itself for that
 * id, and each delivery becomes a NormalAttackByMove local event. Its function name is
 * "PlayNormalAttacked".
 */
using UnityEngine;



public class PlayNormalAttackedAnimationEventHandlerModule :AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayNormalAttackedAnimationEventHandlerModule;
    }
    public  string OnGetAnimationFunctionName()
    {
       return "PlayNormalAttacked";
    }


	public AnimationEventMessageType OnGetAnimationEventMessageType()
	{
		return AnimationEventMessageType.PlayNormalAttackedMessageType;
	}
	
	public void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayNormalAttackedMessageType, this);
	}
	
	public void OnHandleEvent(EventObject eventObject)
	{
		int key = eventObject.m_eventId;
		switch (key)
		{
            case (int)AnimationEventMessageType.PlayNormalAttackedMessageType:
                {
                    AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;
                    // The local event carries null, so listeners learn only that the event fired,
                    // not which object or parameter raised it.
                    GameUtil.DispatchEvent((int)LocalMessageType.NormalAttackByMove, null);
                }
			break;
		}
	}
}
