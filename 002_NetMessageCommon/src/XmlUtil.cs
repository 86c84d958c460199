using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// XmlSerializer to and from bytes (UTF-8), for the settings objects.
/// </summary>
public class XmlUtil
{
    public static byte[] serializeObject(object obj)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            return stream.ToArray();
        }
    }

    public static object deserializeObject(Type type, byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            return new XmlSerializer(type).Deserialize(stream);
        }
    }
}
