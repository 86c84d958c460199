/// <summary>
/// Receives the events it subscribed to from an EventSystem.
/// </summary>
public interface EventObserver
{
    void OnHandleEvent(EventObject eventObject);
}
