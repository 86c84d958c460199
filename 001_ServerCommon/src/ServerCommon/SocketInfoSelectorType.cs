namespace ServerCommon
{
    /// <summary>Dense from 0: SocketInfo sizes and indexes its per-selector arrays by these values.</summary>
    public enum SocketInfoSelectorType
    {
        Receiver = 0,
        Sender = 1,
        LogicProcesser = 2,
        Release = 3,
    }
}
