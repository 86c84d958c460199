using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NetMessageCommon;
using Xunit;

public class UtilTests
{
    // ---- Logs

    [Fact]
    public void Log_WritesLinesToFilesUnderTheInitPathAndToTheCallback()
    {
        string dir = Path.Combine(Path.GetTempPath(), "utiltests-log-" + Guid.NewGuid().ToString("N"));
        List<string> seen = new List<string>();
        // LogUtilServer is static state shared by every test, so the level and callback are
        // restored in finally.
        LogLevel before = LogUtilServer.LogLevelSetting;
        try
        {
            LogUtilServer.Init(dir);
            LogUtilServer.SetLogLevel(LogLevel.Info);
            // The list is locked both here and when it is read, in case the logger calls back from
            // another thread.
            LogUtilServer.SetOnLogCallback(line => { lock (seen) { seen.Add(line); } });

            LogUtilServer.All.Info("info line");
            LogUtilServer.All.Debug("debug line");
            // InfoFormat with no arguments must keep the braces literally instead of treating them
            // as placeholders.
            LogUtilServer.All.InfoFormat("braces {kept}");
            LogUtilServer.All.Error("error line", new InvalidOperationException("boom"));
            LogUtilServer.GameLogic.Info("logic line");

            // Single() requires exactly one file per category. The fresh directory from above
            // keeps earlier runs from adding more.
            string all = File.ReadAllText(Directory.GetFiles(dir, "All-*.log").Single());
            string logic = File.ReadAllText(Directory.GetFiles(dir, "GameLogic-*.log").Single());
            Assert.Contains("info line", all);
            Assert.Contains("braces {kept}", all);
            Assert.Contains("error line", all);
            Assert.Contains("boom", all);
            Assert.DoesNotContain("debug line", all);
            Assert.DoesNotContain("logic line", all);
            Assert.Contains("logic line", logic);
            lock (seen)
            {
                Assert.Contains(seen, l => l.Contains("info line"));
                // Lines from GameLogic go only to their own file, never to the All file or the
                // callback.
                Assert.DoesNotContain(seen, l => l.Contains("logic line"));
            }
        }
        finally
        {
            LogUtilServer.SetOnLogCallback(null);
            LogUtilServer.SetLogLevel(before);
            Directory.Delete(dir, true);
        }
    }

    [Theory]
    [InlineData(LogLevel.Debug, true, true, true, true, true)]
    [InlineData(LogLevel.Info, false, true, true, true, true)]
    [InlineData(LogLevel.Warning, false, false, true, true, true)]
    [InlineData(LogLevel.ErrorWithoutStack, false, false, false, true, true)]
    [InlineData(LogLevel.Error, false, false, false, false, true)]
    public void LogHelper_PassesLevelsAtOrAboveTheSetting(LogLevel setting, bool debug, bool info, bool warning, bool errorWithoutStack, bool error)
    {
        // A null result means the message was filtered. Each setting lets through its own level
        // and every level listed after it.
        LogHelper helper = new LogHelper();
        helper.SetLogLevel(setting);

        Assert.Equal(debug, helper.Formatdebug("m") != null);
        Assert.Equal(info, helper.FormatInfo("m") != null);
        Assert.Equal(warning, helper.FormatWarning("m") != null);
        Assert.Equal(errorWithoutStack, helper.FormatErrorWithoutStack("m") != null);
        Assert.Equal(error, helper.FormatError("m") != null);
    }

    // ---- TimeUtil

    [Theory]
    [InlineData(10, 20, 15, true)]
    [InlineData(10, 20, 10, false)]
    [InlineData(10, 20, 20, false)]
    [InlineData(10, 20, 25, false)]
    [InlineData(20, 10, 15, false)]
    [InlineData(10, 10, 10, false)]
    public void TimeUtil_BetweenExcludesBothBoundsAndRefusesReversedRange(double start, double end, double check, bool expected)
    {
        // Both bounds are exclusive. A reversed range is not swapped and always gives false.
        Assert.Equal(expected, TimeUtil.Between(start, end, check));
    }

    [Theory]
    [InlineData(1.5, 15000000)]
    [InlineData(-2, -20000000)]
    [InlineData(0.00000001, 0)]
    public void TimeUtil_TimeAddSecondsCutsBelowOneTick(double seconds, long expectedTicks)
    {
        // One tick is 100 ns, so 1.5 s is 15,000,000 ticks. 1e-8 s is 0.1 tick and is cut to 0,
        // not rounded.
        DateTime start = new DateTime(2024, 3, 5, 10, 0, 0);
        Assert.Equal(expectedTicks, (TimeUtil.TimeAddSeconds(start, seconds) - start).Ticks);
    }

    [Theory]
    [InlineData("2024/02/29-23:59:58-1234567", true)]
    [InlineData("2024-02-29 23:59:58", false)]
    [InlineData("", false)]
    public void TimeUtil_StringToDateTimeReadsOnlyItsOwnFormat(string text, bool parses)
    {
        // Any text in another format, including an empty string, yields DateTime.MinValue rather
        // than throwing. A parsed value must format back to the identical string, all seven
        // trailing digits included.
        DateTime parsed = TimeUtil.StringToDateTime(text);
        if (parses)
        {
            Assert.Equal(text, TimeUtil.DateTimeToString(parsed));
        }
        else
        {
            Assert.Equal(DateTime.MinValue, parsed);
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(90.5)]
    [InlineData(1709632800)]
    public void TimeUtil_SecondsCountFromTheEpoch(double seconds)
    {
        DateTime dateTime = TimeUtil.Double2DateTime(seconds);
        Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(seconds), dateTime);
        Assert.Equal(seconds, TimeUtil.DateTime2Double(dateTime));
    }

    // ---- PeriodUtil

    static DateTime D(string text)
    {
        // "max" stands for DateTime.MaxValue, which the date format cannot express.
        return text == "max" ? DateTime.MaxValue : DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    [Theory]
    [InlineData("2024-03-05 10:59:30", PeriodType.Minute, "2024-03-05 11:00:00")]
    [InlineData("2024-03-05 23:59:10", PeriodType.Minute, "2024-03-06 00:00:00")]
    [InlineData("2024-03-05 10:00:00", PeriodType.Hour, "2024-03-05 11:00:00")]
    [InlineData("2024-03-05 23:10:00", PeriodType.Daily, "2024-03-06 00:00:00")]
    [InlineData("2024-03-04 08:00:00", PeriodType.Weekly, "2024-03-11 00:00:00")]
    [InlineData("2024-03-10 23:00:00", PeriodType.Weekly, "2024-03-11 00:00:00")]
    [InlineData("2024-01-31 12:00:00", PeriodType.Monthly, "2024-02-01 00:00:00")]
    [InlineData("2023-01-31 12:00:00", PeriodType.Monthly, "2023-02-01 00:00:00")]
    [InlineData("2024-02-29 12:00:00", PeriodType.Year, "2025-01-01 00:00:00")]
    [InlineData("2024-02-29 12:00:00", PeriodType.Forever, "max")]
    public void PeriodUtil_NextNaturePeriodStart(string last, PeriodType periodType, string expected)
    {
        // Weeks start on Monday. A time on Monday 2024-03-04 moves to the following Monday, and
        // Sunday 2024-03-10 moves to the next day. A time already on a boundary, like 10:00 for
        // Hour, moves to the next one. Forever never ends, so it returns DateTime.MaxValue.
        Assert.Equal(D(expected), PeriodUtil.GetNextNaturePeriodTime(D(last), periodType));
    }

    [Theory]
    [InlineData("2024-03-05 23:10:00", "2024-03-06 00:30:00", PeriodType.Daily, true)]
    [InlineData("2024-03-05 23:10:00", "2024-03-05 23:50:00", PeriodType.Daily, false)]
    [InlineData("2024-03-05 23:10:00", "2024-03-06 00:00:00", PeriodType.Daily, false)]
    [InlineData("2024-03-06 00:30:00", "2024-03-05 23:10:00", PeriodType.Daily, false)]
    [InlineData("2024-03-10 22:00:00", "2024-03-11 01:00:00", PeriodType.Weekly, true)]
    [InlineData("2024-03-05 10:20:00", "2024-03-05 10:59:59", PeriodType.Hour, false)]
    public void PeriodUtil_NewPeriodOnlyOnceTheNextBoundaryIsPassed(string last, string now, PeriodType periodType, bool expected)
    {
        // The argument order is now, then last. A period is new only when now is strictly after
        // the next boundary. Landing exactly on midnight, or going back in time, gives false.
        Assert.Equal(expected, PeriodUtil.IsNewNaturePeriod(D(now), D(last), periodType));
    }

    // ---- AccountPositionUtil

    static AccountPosition Pos(bool inUse, int room, int table, int seat)
    {
        AccountPosition pos = new AccountPosition();
        pos.inUse = inUse;
        pos.roomServerId = room;
        pos.tableIndex = table;
        pos.seatIndex = seat;
        return pos;
    }

    [Theory]
    [InlineData(true, 1, 2, 3, true, true)]
    [InlineData(true, 1, -1, -1, true, false)]
    [InlineData(true, 1, 2, -1, true, false)]
    [InlineData(true, -1, -1, -1, false, false)]
    [InlineData(false, 1, 2, 3, false, false)]
    public void AccountPosition_InUseAndPointToSeat(bool inUse, int room, int table, int seat, bool expectedInUse, bool expectedPointToSeat)
    {
        AccountPosition pos = Pos(inUse, room, table, seat);
        Assert.Equal(expectedInUse, AccountPositionUtil.IsInUse(pos));
        Assert.Equal(expectedPointToSeat, AccountPositionUtil.IsPointToSeat(pos));
    }

    [Theory]
    [InlineData(1, 2, 3, true)]
    [InlineData(1, -1, -1, true)]
    [InlineData(-1, -1, -1, false)]
    public void AccountPosition_SetPositionDerivesInUse(int room, int table, int seat, bool expectedInUse)
    {
        // Here inUse follows the room alone. A room of -1 is unused even though table and seat are
        // ignored.
        Assert.Equal(expectedInUse, AccountPositionUtil.BuildPosition(room, table, seat).inUse);
    }

    [Theory]
    [InlineData(5, -1, -1, true)]
    [InlineData(-1, -1, -1, false)]
    [InlineData(-1, 2, 0, true)]
    public void AccountPosition_SetOnlyTableSeatKeepsRoom(int room, int table, int seat, bool expectedInUse)
    {
        // The position starts with inUse false and table and seat at 7, so the asserts show that
        // inUse is recomputed and the room is left alone. A room of -1 still counts as in use once
        // a table and seat are set.
        AccountPosition pos = Pos(false, room, 7, 7);
        AccountPositionUtil.SetPositionOnlyTableSeat(pos, table, seat);
        Assert.Equal(room, pos.roomServerId);
        Assert.Equal(expectedInUse, pos.inUse);
    }

    [Theory]
    [InlineData("none", true, true)]
    [InlineData("inUse", false, true)]
    [InlineData("room", false, false)]
    [InlineData("table", false, false)]
    [InlineData("seat", false, false)]
    public void AccountPosition_EqualsComparesInUseAndPositionEqualsDoesNot(string changed, bool expectedEquals, bool expectedPositionEquals)
    {
        // Equals also compares inUse, while PositionEquals compares only room, table and seat.
        AccountPosition a = AccountPositionUtil.BuildPosition(1, 2, 3);
        AccountPosition b = AccountPositionUtil.CopyTo(a);
        switch (changed)
        {
            case "inUse": b.inUse = false; break;
            case "room": b.roomServerId = 9; break;
            case "table": b.tableIndex = 9; break;
            case "seat": b.seatIndex = 9; break;
        }
        Assert.Equal(expectedEquals, AccountPositionUtil.Equals(a, b));
        Assert.Equal(expectedPositionEquals, AccountPositionUtil.PositionEquals(a, b));
    }

    [Fact]
    public void AccountPosition_UnUseThenPositionCopyLeavesInUseUnset()
    {
        AccountPosition from = AccountPositionUtil.BuildPosition(1, 2, 3);
        // PositionCopyTo copies the three indexes but leaves inUse false.
        AccountPosition copy = AccountPositionUtil.PositionCopyTo(from);
        Assert.False(copy.inUse);
        Assert.True(AccountPositionUtil.PositionEquals(from, copy));

        AccountPositionUtil.UnUse(from);
        Assert.False(AccountPositionUtil.IsInUse(from));
        Assert.Equal(-1, from.roomServerId);
    }

    // ---- PlayerAttributeUtil

    static readonly PlayerAttributeKey[] K = (PlayerAttributeKey[])Enum.GetValues(typeof(PlayerAttributeKey));

    // "0:10,1:20" is key K[0] with 10, then K[1] with 20.
    static List<PlayerAttributeKeyValue> L(string text)
    {
        List<PlayerAttributeKeyValue> list = new List<PlayerAttributeKeyValue>();
        // RemoveEmptyEntries makes "" an empty list instead of a parse failure.
        foreach (string item in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = item.Split(':');
            PlayerAttributeKeyValue keyValue = new PlayerAttributeKeyValue();
            keyValue.key = K[int.Parse(kv[0])];
            keyValue.value = long.Parse(kv[1]);
            list.Add(keyValue);
        }
        return list;
    }

    static Dictionary<PlayerAttributeKey, long> Dict(string text)
    {
        // ToDictionary throws on a repeated key, so Dict must only be given distinct keys.
        return L(text).ToDictionary(p => p.key, p => p.value);
    }

    [Theory]
    [InlineData("", false)]
    [InlineData("0:1,1:1", false)]
    [InlineData("0:1,1:1,0:2", true)]
    public void PlayerAttribute_HasDuplicatedKey(string list, bool expected)
    {
        Assert.Equal(expected, PlayerAttributeUtil.HasDuplicatedKey(L(list)));
    }

    [Theory]
    [InlineData("0:10,1:20", true, true)]
    [InlineData("0:10", false, true)]
    [InlineData("0:11", false, false)]
    [InlineData("0:10,0:10", false, false)]
    public void PlayerAttribute_EqualsNeedsSameCountAndSubsetSameValues(string list, bool expectedEquals, bool expectedSubset)
    {
        Dictionary<PlayerAttributeKey, long> a = Dict("0:10,1:20");
        Assert.Equal(expectedEquals, PlayerAttributeUtil.Equals(a, L(list)));
        Assert.Equal(expectedSubset, PlayerAttributeUtil.EqualsSubset(a, L(list)));
    }

    [Fact]
    public void PlayerAttribute_SubsetWithUnknownKeyReturnsFalse()
    {
        Dictionary<PlayerAttributeKey, long> a = Dict("0:10");
        Assert.False(PlayerAttributeUtil.EqualsSubset(a, L("1:10")));
        Assert.False(PlayerAttributeUtil.EqualsSubset(a, L("1:10")[0]));
        Assert.True(PlayerAttributeUtil.EqualsSubset(a, L("0:10")[0]));
    }

    [Theory]
    [InlineData(false, "0:5,1:7", true, "0:5,1:7")]
    [InlineData(true, "0:5,1:7", true, "0:15,1:7")]
    [InlineData(false, "0:5,0:6", false, "0:10")]
    [InlineData(true, "0:5,0:6", false, "0:10")]
    public void PlayerAttribute_CopyReplacesAddSumsDuplicatesRejectAll(bool add, string list, bool expectedResult, string expectedDict)
    {
        Dictionary<PlayerAttributeKey, long> b = Dict("0:10");
        bool result = add ? PlayerAttributeUtil.AddListToDictionary(L(list), b) : PlayerAttributeUtil.CopyListToDictionary(L(list), b);
        Assert.Equal(expectedResult, result);
        Assert.Equal(Dict(expectedDict), b);
    }

    [Fact]
    public void PlayerAttribute_ListByKeysFollowsKeyOrderAndMissingKeyThrows()
    {
        Dictionary<PlayerAttributeKey, long> b = Dict("0:10,1:20");
        Assert.Equal("1:20,0:10", string.Join(",", PlayerAttributeUtil.GetListFromDictionaryByKey(new List<PlayerAttributeKey> { K[1], K[0] }, b)
            .Select(p => Array.IndexOf(K, p.key) + ":" + p.value)));
        // A missing key throws exactly Exception, not a subclass, because Assert.Throws checks the
        // exact type.
        Assert.Throws<Exception>(() => PlayerAttributeUtil.GetListFromDictionaryByKey(new List<PlayerAttributeKey> { K[2] }, b));
    }

    [Fact]
    public void PlayerAttribute_InitDictionaryMarksEveryKeyUnsetAndOnlyOnce()
    {
        Dictionary<PlayerAttributeKey, long> b = new Dictionary<PlayerAttributeKey, long>();
        PlayerAttributeUtil.InitDictionary(b);
        Assert.Equal(K.Length, b.Count);
        // long.MinValue marks an unset value. Running init a second time throws because the keys
        // already exist.
        Assert.All(b.Values, v => Assert.Equal(long.MinValue, v));
        Assert.Throws<Exception>(() => PlayerAttributeUtil.InitDictionary(b));
    }

    [Fact]
    public void PlayerAttribute_ConvertListToString()
    {
        Assert.Equal("", PlayerAttributeUtil.ConvertListToString(L("")));
        // Pairs are written as enum name, comma, value, and separated by semicolons with none at
        // the end. An empty list gives an empty string.
        Assert.Equal(K[0] + ",1;" + K[1] + ",-2", PlayerAttributeUtil.ConvertListToString(L("0:1,1:-2")));
    }
}
