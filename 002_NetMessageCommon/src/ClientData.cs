/// <summary>
/// What the client processes on one machine share (ClientDebugRuntime): how many run and whether they enter a game by themselves.
/// </summary>
public struct ClientData
{
    public int runningCount;
    public bool autoEntryGame;
}
