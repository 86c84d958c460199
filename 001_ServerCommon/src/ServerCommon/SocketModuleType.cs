namespace ServerCommon
{
    /// <summary>How the listen side accepts and receives: blocking Accept/Receive, or SocketAsyncEventArgs.</summary>
    public enum SocketModuleType
    {
        Select,
        AsyncEvent,
    }
}
