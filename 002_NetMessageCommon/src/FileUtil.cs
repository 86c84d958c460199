using System.IO;

/// <summary>
/// Whole-file reads and writes for the client's settings and downloads.
/// </summary>
public class FileUtil
{
    /// <summary>
    /// Creates the folder when needed and replaces the file.
    /// </summary>
    public static void saveFile(string filePath, byte[] bytes)
    {
        string directory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }
        File.WriteAllBytes(filePath, bytes);
    }

    /// <summary>
    /// Null when the file is not there.
    /// </summary>
    public static byte[] LoadFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }
        return File.ReadAllBytes(filePath);
    }
}
