using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads a TexturePacker description in its JSON (Array) form: "frames" is a list of
/// {"filename", "frame": {"x","y","w","h"}}, and "meta"."image" names the sheet texture, which lies in
/// the same Resources folder as the description.
/// </summary>
public class TPFrameUtil
{
    public static List<TPFrameInfo> AnalysisTexturePacker(TextAsset textAsset, string texturePackerJsonDirPath)
    {
        List<TPFrameInfo> infos = new List<TPFrameInfo>();
        using (JsonDocument doc = JsonDocument.Parse(textAsset.text))
        {
            JsonElement root = doc.RootElement;
            string image = root.GetProperty("meta").GetProperty("image").GetString();
            string texturePath = texturePackerJsonDirPath + "/" + Path.GetFileNameWithoutExtension(image);
            foreach (JsonElement item in root.GetProperty("frames").EnumerateArray())
            {
                JsonElement frame = item.GetProperty("frame");
                TPFrameInfo info = new TPFrameInfo();
                info.filename = item.GetProperty("filename").GetString();
                info.texturePath = texturePath;
                info.frame = new Rect(frame.GetProperty("x").GetSingle(), frame.GetProperty("y").GetSingle(),
                    frame.GetProperty("w").GetSingle(), frame.GetProperty("h").GetSingle());
                infos.Add(info);
            }
        }
        return infos;
    }
}
