/*
 * Works out the next calendar boundary after a given time (next minute, hour, midnight, Monday,
 * first of month or first of year) and tests a later time against it. GetNextNaturePeriodTime
 * steps forward one unit and then zeroes the smaller fields. IsNewNaturePeriod converts the three
 * times to doubles through TimeUtil for the test.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using NetMessageCommon;

public class PeriodUtil
{
    public static bool IsNewNaturePeriod(DateTime now, DateTime last, PeriodType periodType)
    {
        // The result is whatever TimeUtil.Between reports for last, now and the boundary, passed
        // in that order; for Forever the boundary is DateTime.MaxValue.
        DateTime nextNaturePeriodTime = GetNextNaturePeriodTime(last, periodType);
        if (TimeUtil.Between(
            TimeUtil.DateTime2Double(last),
            TimeUtil.DateTime2Double(now),
            TimeUtil.DateTime2Double(nextNaturePeriodTime)
            ))
        {
            return true;
        }

        return false;
    }

    public static DateTime GetNextNaturePeriodTime(DateTime last, PeriodType periodType)
    {
        // Starting at MaxValue means Forever, and any enum value without a case, return
        // DateTime.MaxValue.
        DateTime ret = DateTime.MaxValue;
        switch (periodType)
        {
            case PeriodType.Minute:
                {
                    // Adding one minute and then zeroing seconds and milliseconds gives the start
                    // of the following minute, e.g. 10:15:42.500 becomes 10:16:00; a last exactly
                    // on a boundary still moves a full minute on.
                    DateTime yesTime = last.AddMinutes(1);
                    ret = new DateTime(
                        yesTime.Year,
                        yesTime.Month,
                        yesTime.Day,
                        yesTime.Hour,
                        yesTime.Minute,
                        0,
                        0
                    );
                }
                break;
            case PeriodType.Hour:
                {
                    // Same pattern one level up: 10:15 becomes 11:00.
                    DateTime yesTime = last.AddHours(1);
                    ret = new DateTime(
                        yesTime.Year,
                        yesTime.Month,
                        yesTime.Day,
                        yesTime.Hour,
                        0,
                        0,
                        0
                    );
                }
                break;
            case PeriodType.Daily:
                {
                    // e.g. 23:30 on any day gives 00:00 of the next day.
                    DateTime yesTime = last.AddDays(1);
                    ret = new DateTime(
                        yesTime.Year,
                        yesTime.Month,
                        yesTime.Day,
                        0,
                        0,
                        0,
                        0
                    );
                }
                break;
            case PeriodType.Weekly:
                {
                    // The day is added before the test, so a Monday input yields the following
                    // Monday seven days on; the loop ends within seven passes.
                    DateTime next = last;
                    while (true)
                    {
                        next = next.AddDays(1);
                        if (next.DayOfWeek == DayOfWeek.Monday)
                        {
                            ret = new DateTime(
                                next.Year,
                                next.Month,
                                next.Day,
                                0,
                                0,
                                0,
                                0
                            );
                            break;
                        }
                    }
                }
                break;
            case PeriodType.Monthly:
                {
                    // This is the 1st of the next month at midnight.
                    DateTime yesTime = last.AddMonths(1);
                    ret = new DateTime(
                        yesTime.Year,
                        yesTime.Month,
                        1,
                        0,
                        0,
                        0,
                        0
                    );
                }
                break;
            case PeriodType.Year:
                {
                    // Like Monthly, this is January 1st of the next year at midnight.
                    DateTime yesTime = last.AddYears(1);
                    ret = new DateTime(
                        yesTime.Year,
                        1,
                        1,
                        0,
                        0,
                        0,
                        0
                    );
                }
                break;
            case PeriodType.Forever:
                ret = DateTime.MaxValue;
                break;
        }

        return ret;
    }
}
