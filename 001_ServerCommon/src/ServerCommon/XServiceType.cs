namespace ServerCommon
{
    /// <summary>
    /// Values follow declaration order from 0; inserting a member renumbers every one after it.
    /// </summary>
    public enum XServiceType
    {
        SocketListenService,
        SocketConnector,
        SocketSender,
        SocketReceiver,
        SocketRelease,
    }
}
