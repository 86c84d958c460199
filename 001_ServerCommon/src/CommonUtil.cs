using System;
using System.Net;
using System.Reflection;
using System.Text;

public class CommonUtil
{
    public static string ToStringWithNull(object obj)
    {
        return obj == null ? "null" : obj.ToString();
    }

    /// <summary>
    /// Resolves a host name or an address text. A name that can't be resolved gives an empty array.
    /// </summary>
    public static IPAddress[] GetHostAddresses(string domain)
    {
        try
        {
            return Dns.GetHostAddresses(domain);
        }
        catch (Exception)
        {
            return new IPAddress[0];
        }
    }

    /// <summary>
    /// "Name = value" for each public instance property, separated by spaces.
    /// </summary>
    public static string GetObjectPropertyValueToString(object obj)
    {
        StringBuilder sb = new StringBuilder();
        foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetIndexParameters().Length > 0)
            {
                continue;
            }

            sb.Append(property.Name).Append(" = ").Append(ToStringWithNull(property.GetValue(obj, null))).Append(' ');
        }
        return sb.ToString().TrimEnd();
    }
}
