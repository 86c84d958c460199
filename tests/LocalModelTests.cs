using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using LocalModels.Model;
using Xunit;

// Tables: the shipped text tables through LocalModelManager, and the row and field rules.
public class LocalModelTests
{
    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time, so the tables are found
    /// relative to the test source and not the working directory.
    /// </summary>
    static string ResourcesRoot([CallerFilePath] string src = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(src), "..", "002_NetMessageCommon", "Resources"));
    }

    // A GameConfig row; PrivateCard and WinStreakRewards are the fields under test.
    static string Row(string id, string privateCard = "0", string winStreakRewards = "10,20")
    {
        // Fields are tab-separated in column order: the 9th is TaxRate (0.05), the 10th
        // PrivateCard, the 12th WinStreakRewards and the last Comment.
        return string.Join("\t", id, "0", "1", "0", "100", "0", "0", "1", "0.05", privateCard, "50", winStreakRewards,
            "0", "0", "0", "0", "0", "0", "0", "0", "1.5", "0", "1", "0", "2", "0.5", "1", "free room");
    }

    [Fact]
    public void ShippedTablesHoldWhatTheStartLooksUp()
    {
        // A fresh data root per run keeps runs apart; the finally block deletes it.
        string dataRoot = Path.Combine(Path.GetTempPath(), "localmodels-" + Guid.NewGuid().ToString("N"));
        // Set before the first table is read, so the manager loads the shipped resources.
        UnityEngine.Application.SetHostPaths(ResourcesRoot(), dataRoot);
        try
        {
            LocalString_ChineseSimpleModel strings = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance();
            string[] ids = new[] { GameLocalStringKey.BAN_SHU_INFO, GameLocalStringKey.CONNECT_SERVER_FAILED,
                GameLocalStringKey.LOGIN_PANEL_WAIT_LOADING_CONFIG, GameLocalStringKey.LOGIN_PANEL_WAIT_LOAD_CONFIG_FAILED,
                GameLocalStringKey.SYSTEM_MAINTAIN_ANNOUNCEMENT_TITLE, "HasDisconnected" }
                .Concat(Enumerable.Range(1, GameConstant.LOADING_TIPS_COUNT).Select(i => "LoadingHint_" + i)).ToArray();
            // The ?. turns a missing row into a failed assertion instead of an exception, and the
            // id is the failure message.
            Assert.All(ids, id => Assert.False(string.IsNullOrEmpty(strings.GetElementById(id)?.Value), id));
            // An unknown id yields null rather than throwing.
            Assert.Null(strings.GetElementById("NoSuchString"));

            // RandomName draws ids 0..Count-1, so both name tables must number their rows that way.
            RandomName_FamilyModel family = LocalModelManager.Instance.GetRandomName_FamilyModelInstance();
            RandomName_FirstModel first = LocalModelManager.Instance.GetRandomName_FirstModelInstance();
            Assert.NotEmpty(family.GetAllElements());
            Assert.Equal(Enumerable.Range(0, family.GetAllElements().Count), family.GetAllElements().Select(p => p.Id));
            Assert.Equal(Enumerable.Range(0, first.GetAllElements().Count), first.GetAllElements().Select(p => p.Id));

            // FindGradeTemplate relies on ascending ScoreMin in file order.
            var grades = LocalModelManager.Instance.GetGrade_GradeModelInstance().GetAllElements();
            Assert.Equal(grades.Select(p => p.ScoreMin).OrderBy(p => p), grades.Select(p => p.ScoreMin));
            // Repeated calls return the same cached model.
            Assert.Same(LocalModelManager.Instance.GetGrade_GradeModelInstance(), LocalModelManager.Instance.GetGrade_GradeModelInstance());
        }
        finally
        {
            // The directory may never have been created, hence the check.
            if (Directory.Exists(dataRoot))
            {
                Directory.Delete(dataRoot, true);
            }
        }
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData("0", false)]
    [InlineData("true", true)]
    [InlineData("False", false)]
    public void BoolFieldTakesNumbersAndWords(string field, bool expected)
    {
        GameConfig_GameConfigModel model = new GameConfig_GameConfigModel();
        // LoadText parses the given text directly, with no file involved.
        model.LoadText("GameConfig_GameConfig", Row("1", privateCard: field));
        Assert.Equal(expected, model.GetElementById(1).PrivateCard);
    }

    [Fact]
    public void CommentsBlankLinesAndBadRowsAreSkipped()
    {
        // Both \r\n and \n line endings are accepted.
        string text = "# header\r\n" + Row("1") + "\r\n\r\n"
            + Row("x") + "\n"                         // not a number
            + Row("3", privateCard: "maybe") + "\n"   // not a bool
            + string.Join("\t", "4", "0", "1") + "\n" // too short
            + Row("5", winStreakRewards: "") + "\n";
        GameConfig_GameConfigModel model = new GameConfig_GameConfigModel();
        model.LoadText("GameConfig_GameConfig", text);

        // Rows x, 3 and 4 are dropped, and a bad row does not stop the rows after it.
        Assert.Equal(new[] { 1, 5 }, model.GetAllElements().Select(p => p.Id));
        GameConfig_GameConfig row = model.GetElementById(1);
        Assert.Equal(new[] { 10, 20 }, row.WinStreakRewards);
        Assert.Equal(0.05f, row.TaxRate);
        Assert.Equal("free room", row.Comment);
        // An empty list field parses to an empty array and keeps the row.
        Assert.Empty(model.GetElementById(5).WinStreakRewards);
        Assert.Null(model.GetElementById(3));
    }
}
