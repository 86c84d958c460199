using System;
using System.Collections.Generic;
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

    [Fact]
    public void Bots_RunWithoutAndWithAccounts_AndTheSummaryAndUnitReportTellWhereEachStands()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.WaitForScreen("PG_ButtonLogin [button]");
            DebugGuiTests.GrantHiddenGmCommand(client);
            client.Do("gui Debug GUI");
            client.Do("gui LoadTestPanel");
            client.WaitForScreen("[button] Register load test users");

            // LT3 runs without an account; then LT1 and LT2 register and run.
            client.Do("type textfield#0 3");
            client.Do("type textfield#1 3");
            client.Do("gui Start load test");
            client.WaitForScreenRepeating("gui All LoadTest Summary", "Step = LoginFailed count = 1");
            client.Do("type textfield#0 1");
            client.Do("type textfield#1 2");
            client.Do("gui Register load test users");
            client.Do("wait 0.5");
            client.Do("gui Start load test");
            client.Do("wait 1");
            client.Do("gui All LoadTest Summary");
            string screen = client.WaitForScreen("[label] Count = 5");
            Dictionary<string, string> steps = Steps(screen);
            Assert.Equal("3", steps["LoginFailed"]);
            Assert.Equal("", steps["Register"] + steps["ConnectFailed"]);
            // The run made new units for ids 1 and 2, but an id finds its first unit, which ran.
            Assert.Equal("1 2", steps["Init"]);
            Assert.Equal("1 2", string.Join(" ", new[] { "Login", "PrepareGame", "DealerCard", "GameEnd" }.SelectMany(s => steps[s].Split(' ', StringSplitOptions.RemoveEmptyEntries)).OrderBy(id => id)));

            client.Do("type textfield#2 3");
            client.Do("gui Statistic One LoadTestUnit");
            screen = client.WaitForScreen("[label] [ LoadTestUnit : ");
            Assert.Contains("Id = 3 UserName = LT3 CurrentStep = LoginFailed", screen);
        }, debugGui: true);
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
