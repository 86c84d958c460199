namespace ServerCommon
{
    /// <summary>
    /// The channel a service hands to each of its connections (SetNetChannel); it carries no
    /// members of its own.
    /// </summary>
    public class NetChannel
    {
    }
}
