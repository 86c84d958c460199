/*
 * Holds the build version string and compares versions by their first three dot-separated parts.
 */
using System;

public class GameVersion 
{
    public static readonly string Version = "1.0.1.20170422";

    public static string GetMainVersion(string fullVersion)
    {
        string[] strArray = fullVersion.Split('.');
        if (strArray.Length < 3)
        {
            LogUtilServer.All.Error("Version format error. " + fullVersion);
        }
        string mainVersion = string.Format("{0}.{1}.{2}", strArray[0], strArray[1], strArray [2]);
        return mainVersion;
    }

    public static bool AttachToMainVersion(string mainVersion, string fullVersion)
    {
        string tmpMain = GetMainVersion(fullVersion);
        return mainVersion.Equals(tmpMain);
    }
}
