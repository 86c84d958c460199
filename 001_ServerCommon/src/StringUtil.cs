/// <summary>
/// Small string helpers. CutOff shortens a string to a fixed length ending in a suffix. Concat
/// joins two strings with a separator, unless the first is null or empty.
/// </summary>
public class StringUtil
{

    /// <summary>
    /// 截断字符串并加上后缀
    /// </summary>
    /// <param name="source">处理对象</param>
    /// <param name="lenReserve">保留长度</param>
    /// <param name="suffix">后缀</param>
    public static string CutOff(string source, int lenReserve, string suffix = "...")
    {
        if (source.Length <= lenReserve)
        {
            return source;
        }

        // The result length equals lenReserve: "abcdefghij" with 6 gives "abc...".
        int lenCut = lenReserve - suffix.Length;
        string cutOff;

        cutOff = source.Substring(0, lenCut);
        cutOff += suffix;

        return cutOff;
    }



    public static string Concat(string targetString, string appendString, string splitString)
    {
        if (string.IsNullOrEmpty(targetString))
        {
            return appendString;
        }
        else
        {
            return targetString + splitString + appendString;
        }
    }
}
