/// <summary>
/// Sound groups of the Sound table (its Group column) that views ask the AudioEffectDJ for.
/// </summary>
public enum AudioEffectGroup
{
    LOGIN = 1,
}
