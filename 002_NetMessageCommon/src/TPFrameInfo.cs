using UnityEngine;

/// <summary>
/// One frame of a TexturePacker sheet: its source file name ("12.png"), the Resources path of the
/// sheet texture and the frame's pixel rectangle on it (y from the top).
/// </summary>
public class TPFrameInfo
{
    public string filename;
    public string texturePath;
    public Rect frame;
}
