/*
 * Lets an animation event raise any local message by name. Subscribed to PostLocalMessageType, it
 * turns the string in paramData into a LocalMessageType and dispatches that id with no data.
 */
using UnityEngine;



public class PostLocalMessageAnimationEventHandlerModule :AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PostLocalMessageAnimationEventHandlerModule;
    }
    public  string OnGetAnimationFunctionName()
    {
       return "PostLocalMessageType";
    }


	public AnimationEventMessageType OnGetAnimationEventMessageType()
	{
		return AnimationEventMessageType.PostLocalMessageType;
	}
	
	public void OnSubscribeEvents(EventSystem eventSystem)
	{
       eventSystem.subscribeEvent((int)AnimationEventMessageType.PostLocalMessageType, this);
	}
	
	public void OnHandleEvent(EventObject eventObject)
	{
        int key = eventObject.m_eventId;
        switch (key)
        {
            case (int)AnimationEventMessageType.PostLocalMessageType:
                AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;

                string localMessageTypeString = (string)animationEventParam.paramData;
                // Enum.Parse is case-sensitive and throws on a name that isn't a member; for
                // example, "ClickCardAvatar" yields (int)LocalMessageType.ClickCardAvatar as the
                // dispatched id.
                LocalMessageType localMessageType = (LocalMessageType)System.Enum.Parse(typeof(LocalMessageType), localMessageTypeString);

                GameUtil.DispatchEvent((int)localMessageType, null);
                break;
        }
	}
}
