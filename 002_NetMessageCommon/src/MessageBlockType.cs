/// <summary>
/// Whether an open confirm box holds back the socket's received messages.
/// </summary>
public enum MessageBlockType
{
    Block,
    NoBlock,
}
