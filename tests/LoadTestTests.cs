using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LoadTestTests
{
    // The summary's blocks ("Step = X count = N" then the ids) by step.
    static Dictionary<string, string> Steps(string screen)
    {
        Dictionary<string, string> steps = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(screen, @"Step = (\w+) count = \d+\r?\n[ \t]*([\d ]*)"))
        {
            steps[m.Groups[1].Value] = m.Groups[2].Value.Trim();
        }
        return steps;
    }

    /// <summary>Presses "All LoadTest Summary" frame after frame until some unit stands at that step; returns its summary.</summary>
    static Dictionary<string, string> SummaryOnceAUnitReaches(TestClient client, string step)
    {
        Stopwatch clock = Stopwatch.StartNew();
        Dictionary<string, string> steps;
        do
        {
            client.Do("wait 0.03");
            client.Do("gui All LoadTest Summary");
            steps = Steps(client.Run("screen"));
        }
        while ((!steps.ContainsKey(step) || steps[step] == "") && clock.Elapsed < TimeSpan.FromSeconds(10));
        Assert.True(steps[step] != "", "no unit reached " + step);
        return steps;
    }

    [Fact]
    public void Bots_RegisterAndPlayGamesThroughAtTheServer_TheSummaryAndUnitReportTellWhereEachStands_ARefusedLoginFails()
    {
        TestClient.WithServer(1, (clients, server, port) =>
        {
            TestClient client = clients[0];
            DebugGuiTests.GrantHiddenGmCommand(client);
            client.RegisterAndEnterTheHall("gm");
            client.Do("gui Debug GUI");
            client.Do("gui LoadTestPanel");
            client.WaitForScreen("[button] Register load test users");

            // LT1 and LT2 register; then LT1 to LT3 run, LT3 without an account.
            client.Do("type textfield#0 1");
            client.Do("type textfield#1 2");
            client.Do("gui Register load test users");
            client.Do("wait 0.5");
            client.Do("type textfield#1 3");
            client.Do("gui Start load test");

            // Each registered unit logs in, is matched to a practice game, enters the room, takes its seat and
            // plays the game through (trusted to the server's AI at its first countdown), then matches again.
            Dictionary<string, string> steps = SummaryOnceAUnitReaches(client, "GameEnd");
            Assert.Contains("[label] Count = 5", client.Run("screen"));
            Assert.Equal("3", steps["LoginFailed"]);
            Assert.Equal("", steps["Register"] + steps["Login"] + steps["ConnectFailed"]);
            // The run made new units for ids 1 and 2, but an id finds its first unit, which ran.
            Assert.Equal("1 2", steps["Init"]);
            Assert.Equal("1 2", string.Join(" ", new[] { "CurPosition", "PrepareGame", "DealerCard", "GameEnd" }.SelectMany(s => steps[s].Split(' ', StringSplitOptions.RemoveEmptyEntries)).OrderBy(id => id)));

            client.Do("type textfield#2 3");
            client.Do("gui Statistic One LoadTestUnit");
            string screen = client.WaitForScreen("[label] [ LoadTestUnit : ");
            Assert.Contains("Id = 3 UserName = LT3 CurrentStep = LoginFailed", screen);

            // The units' answers stay with the units: the GM is still in the Hall, logged in and online.
            screen = client.Run("screen");
            Assert.Contains("HallPanel(Clone)", screen);
            Assert.DoesNotContain("GuideLeadPanel", screen);
            client.Do("gui GmCommandPanel");
            client.Do("gui Quick Fill : QueryServiceInfo");
            client.Do("gui Execute GM Command");
            screen = client.WaitForScreen("[label] Service Info : ");
            Assert.Contains("accounts = 3 online = 3", screen);
        }, debugGui: true, configure: settings => { settings.TurnTime = 0.1; settings.AiDelay = 0; });
    }
}

// The unit manager is the process's one; the unit goes again, so a client started in this process never pumps it.
public class LoadTestRuleTests
{
    [Fact]
    public void DoAction_ActsOnlyWhileTheTestRuns_AndTimesEachStepUntilTheNext()
    {
        LoadTestUnitManager units = Singleton<LoadTestUnitManager>.getSingleton();
        LoadTestController controller = new LoadTestController();
        controller.Init(new CompetitionLoadTestActionManager());
        units.Init(9001);
        LoadTestUnit unit = units.NewOne("rule");
        try
        {
            // A game's own modules call it with id -1: nothing happens while no test runs.
            units.LoadTestRunning = false;
            Assert.Equal(LoadTestStep.Init, controller.DoAction(LoadTestStep.DealerCard, -1));
            Assert.Equal(LoadTestStep.Init, controller.DoAction(LoadTestStep.PrepareGame, unit.Id));
            Assert.False(unit.ProfermanceManager.HasProbe("PrepareGame"));

            units.LoadTestRunning = true;
            Assert.Equal(LoadTestStep.PrepareGame, controller.DoAction(LoadTestStep.PrepareGame, unit.Id));
            Assert.True(unit.ProfermanceManager.HasProbe("PrepareGame"));
            Assert.Equal(LoadTestStep.DealerCard, controller.DoAction(LoadTestStep.DealerCard, unit.Id));
            Assert.False(unit.ProfermanceManager.HasProbe("PrepareGame"));
            Assert.True(unit.ProfermanceManager.HasProbe("DealerCard"));
        }
        finally
        {
            units.LoadTestRunning = false;
            units.GetAll().Remove(unit);
        }
    }
}
