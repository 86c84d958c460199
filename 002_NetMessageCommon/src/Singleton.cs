/// <summary>
/// Lazily creates the one T on first call, like MonoSingleton does for components.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T ms_singleton;
    private static readonly object ms_lock = new object();

    public static T getSingleton()
    {
        if (ms_singleton == null)
        {
            lock (ms_lock)
            {
                if (ms_singleton == null)
                {
                    ms_singleton = new T();
                }
            }
        }

        return ms_singleton;
    }
}
