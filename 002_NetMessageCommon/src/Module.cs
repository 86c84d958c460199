/// <summary>
/// A named part of the client that subscribes itself to an event system.
/// </summary>
public interface Module
{
    string OnGetModuleName();

    void OnSubscribeEvents(EventSystem eventSystem);
}
