/// <summary>
/// A module that handles one animation function: the clip's function name maps to a message type,
/// which the module subscribes to on the event system.
/// </summary>
public interface AnimationEventHandlerModule : Module, EventObserver
{
    string OnGetAnimationFunctionName();

    AnimationEventMessageType OnGetAnimationEventMessageType();
}
