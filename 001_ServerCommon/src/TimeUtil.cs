/*
 * Wraps local DateTime.Now and converts between DateTime and a double counting seconds from
 * 1970-01-01 midnight. The epoch is parsed without a time zone, so the doubles follow the local
 * clock. Compare and Between work by turning doubles back into DateTime values. The two
 * full-precision string helpers share one format, so DateTimeToString output parses back with
 * StringToDateTime.
 */
using System;
using System.Globalization;

public class TimeUtil
{

    public static DateTime NowDateTime()
    {
        return DateTime.Now;
    }

    public static double Now()
    {
        return DateTime2Double(NowDateTime());
    }

    public static DateTime MinValue
    {
        get
        {
            return DateTime.MinValue;
        }
    }
    /// <summary>
    /// Compares to time
    /// </summary>
    /// <returns> -1 : leftTime less then right time
    ///            0: same
    ///            1: leftTime great than rightTime
    /// </returns>
    public static int Compare(double leftTime, double rightTime)
    {
        DateTime leftDateTime = Double2DateTime(leftTime);
        DateTime rightDateTime = Double2DateTime(rightTime);
        return leftDateTime.CompareTo(rightDateTime);
    }

    public static double DateTime2Double(DateTime dateTime)
    {

        return (dateTime - DateTime.Parse("1970-01-01")).TotalSeconds;
    }

    public static DateTime Double2DateTime(double time)
    {

        DateTime zero = Convert.ToDateTime("1970-01-01");
        // Zero maps to the epoch, which is the same result AddSeconds(0) would give.
        if (time == 0)
        {
            return zero;
        }
        DateTime resultTime = zero.AddSeconds(time);
        return resultTime;
    }
    /// <summary>
    /// CHECK IF CHECKTIME BETWEEN STARTTIME AND ENDTIME
    /// </summary>
    public static bool Between(double startTime, double endTime, double checkTime)
    {
        // Both bounds are exclusive: with start 100 and end 200, a check time of 100 or 200
        // returns false and 150 returns true. Equal or reversed bounds log an error and return
        // false.
        if (startTime >= endTime)
        {
            LogUtilServer.All.Error("endTime less than startTime");
            return false;
        }
        if (Compare(checkTime, startTime) == 1 && Compare(checkTime, endTime) == -1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Check betwen now and startTime and endTime
    /// </summary>
    public static bool Between(double startTime, double endTime)
    {
        if (startTime >= endTime)
        {
            LogUtilServer.All.Error("endTime less than startTime");
            return false;
        }
        double checkTime = Now();
        if (Compare(checkTime, startTime) == 1 && Compare(checkTime, endTime) == -1)
        {
            return true;
        }
        return false;
    }

    public static double TimeSpanInSecond(DateTime dateTimeBefore, DateTime dateTimeAfter)
    {
        return (dateTimeAfter - dateTimeBefore).TotalSeconds;
    }

    public static DateTime TimeAddSeconds(DateTime dateTime, double seconds)
    {
        // Converts seconds to ticks at 10,000 per millisecond, truncating the result; 1.5 s
        // becomes 15,000,000 ticks.
        TimeSpan ts = new TimeSpan((long)(seconds * 1000 * 10000));

        return dateTime + ts;
    }

    /// <summary>
    /// 将时间转换成字符串形式
    /// </summary>
    /// <param name="dateTime">需要被转换的时间</param>
    public static string DateTimeToString(DateTime dateTime)
    {
        return string.Format (CultureInfo.InvariantCulture, "{0:" +
            "yyyy/MM/dd-HH:mm:ss-fffffff" +
            "}", dateTime ) ;
    }

    /// <summary>
    /// 将字符串解析为日期
    /// </summary>
    public static DateTime StringToDateTime(string dateTimeString)
    {
        DateTime result ;
        string[] formats = {"yyyy/MM/dd-HH:mm:ss-fffffff" };
        // Only the exact format DateTimeToString writes is accepted. Anything else returns
        // DateTime.MinValue instead of throwing.
        if (System.DateTime.TryParseExact(dateTimeString, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }

        return DateTime.MinValue;
    }

    /// <summary>
    ///  获得一个不带分隔符的时间戳
    /// </summary>
    public static string DateTimeToCompactString(DateTime dateTime)
    {
        // Unlike DateTimeToString, this uses the current culture and drops fractions, giving
        // fourteen digits from year to second.
        return string.Format("{0:yyyyMMddHHmmss}", dateTime);
    }
}
