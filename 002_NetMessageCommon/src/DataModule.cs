/// <summary>
/// Client-side state kept up to date from events; registered by name in DataModuleManager.
/// </summary>
public abstract class DataModule : Module, EventObserver
{
    protected DataModule()
    {
    }

    public abstract string OnGetModuleName();

    public abstract void OnSubscribeEvents(EventSystem eventSystem);

    public abstract void OnHandleEvent(EventObject eventObject);
}
