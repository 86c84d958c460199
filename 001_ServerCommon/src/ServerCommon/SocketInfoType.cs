namespace ServerCommon
{
    /// <summary>Which side a connection stands for; an accepted connection is Server until bound.</summary>
    public enum SocketInfoType
    {
        Server,
        Client,
    }
}
