/*
 * Relays the PlayPassiveSkillAttackedMessageType animation event to a PassiveSkillAttackByMove
 * local event. The module subscribes itself for that id and reports "PlayPassiveSkillAttacked" as
 * its function name.
 */
using UnityEngine;



public class PlayPassiveSkillAttackedAnimationEventHandlerModule : AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayPassiveSkillAttackedAnimationEventHandlerModule;
    }
    public string OnGetAnimationFunctionName()
    {
        return "PlayPassiveSkillAttacked";
    }


    public AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PlayPassiveSkillAttackedMessageType;
    }

    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayPassiveSkillAttackedMessageType, this);
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        int key = eventObject.m_eventId;
        // Ids other than the subscribed one fall through the switch and do nothing.
        switch (key)
        {
            case (int)AnimationEventMessageType.PlayPassiveSkillAttackedMessageType:
                {
                    AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;
                    // Dispatched with null data, so handlers get no object or parameter from the
                    // animation.
                    GameUtil.DispatchEvent((int)LocalMessageType.PassiveSkillAttackByMove, null);
                }
                break;
        }
    }
}
