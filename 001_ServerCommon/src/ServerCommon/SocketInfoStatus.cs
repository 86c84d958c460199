namespace ServerCommon
{
    /// <summary>New => Working => WaitClose => Closed, or => Failed => Closed.</summary>
    public enum SocketInfoStatus
    {
        New,
        Working,
        WaitClose,
        Failed,
        Closed,
    }
}
