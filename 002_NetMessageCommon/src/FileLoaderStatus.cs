/// <summary>
/// A file loader entry waits, loads, then is finished (successfully or not).
/// </summary>
public enum FileLoaderStatus
{
    Wait,
    Loading,
    Finish,
}
