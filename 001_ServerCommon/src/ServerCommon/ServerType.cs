namespace ServerCommon
{
    /// <summary>The serverType attribute of a server list entry.</summary>
    public enum ServerType
    {
        GS,
    }
}
