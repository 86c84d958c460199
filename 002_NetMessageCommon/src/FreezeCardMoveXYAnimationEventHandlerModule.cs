/// <summary>
/// Handles the FreezeCardMoveXY animation event. It names itself with its entry in the module name
/// table and reports "FreezeCardMoveXY" as its animation function name. It maps that name to
/// FreezeCardMoveXYAnimationEventMessageType. OnSubscribeEvents registers this object with the
/// event system for that message type, and OnHandleEvent then receives those events. When the id
/// matches, the event data is cast to AnimationEventParam and a warning is logged, with no other
/// effect. Any other event id falls through the switch and is ignored.
/// </summary>
public class FreezeCardMoveXYAnimationEventHandlerModule : AnimationEventHandlerModule, Module, EventObserver
{
    // 模块管理器 获取模块名
    // AnimationFunctionName -> AnimationEventMessageType ->  触发函数
    // 安转module
    // evenSystem 订阅事件 给模块添加响应函数
    // 策划在心理animationEvent 将AnimationEventMessageType和PostLocalMessage结合

    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.FreezeCardMoveXYAnimationEventHandlerModule;
    }

    public string OnGetAnimationFunctionName()
    {
        return "FreezeCardMoveXY";
    }

    public AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.FreezeCardMoveXYAnimationEventMessageType;
    }

    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.FreezeCardMoveXYAnimationEventMessageType, this);
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case (int)AnimationEventMessageType.FreezeCardMoveXYAnimationEventMessageType:
                {
                    AnimationEventParam param = eventObject.m_eventData as AnimationEventParam;
                    LogUtil.Warning("Unused AnimationEvent.");
                    break;
                }
        }
    }
}
