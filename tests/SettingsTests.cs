using System;
using System.IO;
using System.Net;
using netDumbster.smtp;
using Xunit;

/// <summary>
/// The settings view from the hall, the suggestion and system-info report mails (to netDumbster on 127.0.0.1 named
/// by gamesetting.xml), system notifications from the stand-in server, and the maintenance notice at start.
/// </summary>
public class SettingsTests
{
    /// <summary>Replaces text in a settings file of the client's extend data path (before its first frame).</summary>
    static void EditSetting(TestClient client, string file, string from, string to)
    {
        string path = Path.Combine((string)client.Game.GetType("GameUtil").GetMethod("getExtendDataPath").Invoke(null, null), file);
        string text = File.ReadAllText(path);
        Assert.Contains(from, text);
        File.WriteAllText(path, text.Replace(from, to));
    }

    static SimpleSmtpServer StartMailServer(TestClient client)
    {
        SimpleSmtpServer mail = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();
        EditSetting(client, "gamesetting.xml", "<MailServerPort>2525<", "<MailServerPort>" + mail.Configuration.Port + "<");
        return mail;
    }

    static void AssertNoLines(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.False(TestClient.HasLines(screen, line), "unexpected \"" + line + "\" in\n" + screen);
        }
    }

    [Fact]
    public void Settings_SwitchMusicAndSoundApart_KeepThemWhenReopened_ShowLinksByTheVersionList_AndALongPressOpensTheDebugGui()
    {
        TestClient.WithServer((client, server, port) =>
        {
            EditSetting(client, "VersionListConfig.xml", "lowKey=\"false\"", "lowKey=\"false\" discussUrl=\"file:///tmp/discuss.html\"");
            client.RegisterAndEnterTheHall("erin");
            client.Do("click PG_UpSettingBtn");
            string screen = client.WaitForScreen("PG_BGMusicSwitchBtn_OFF [button]", "PG_SoundSwitchBtn_OFF [button]", "PG_DiscussBtn [button]", "PG_QuitBtn [button]");
            AssertNoLines(screen, "PG_EvaluateBtn", "PG_BGMusicSwitchBtn_ON", "PG_SoundSwitchBtn_ON");

            // Music off leaves sound on; sound off leaves music as it is.
            client.Do("click PG_BGMusicSwitchBtn_OFF");
            screen = client.WaitForScreen("PG_BGMusicSwitchBtn_ON [button]", "PG_SoundSwitchBtn_OFF [button]");
            client.Do("click PG_SoundSwitchBtn_OFF");
            client.WaitForScreen("PG_BGMusicSwitchBtn_ON [button]", "PG_SoundSwitchBtn_ON [button]");

            client.Do("click PG_BackBtn");
            client.Do("click PG_UpSettingBtn");
            screen = client.WaitForScreen("PG_BGMusicSwitchBtn_ON [button]", "PG_SoundSwitchBtn_ON [button]");
            AssertNoLines(screen, "PG_BGMusicSwitchBtn_OFF", "PG_SoundSwitchBtn_OFF");

            client.Do("click PG_SoundSwitchBtn_ON");
            client.WaitForScreen("PG_BGMusicSwitchBtn_ON [button]", "PG_SoundSwitchBtn_OFF [button]");
            client.Do("click PG_BGMusicSwitchBtn_ON");
            client.WaitForScreen("PG_BGMusicSwitchBtn_OFF [button]", "PG_SoundSwitchBtn_OFF [button]");

            // The debug GUI opens on a press of 3 seconds, not on a shorter one.
            client.Do("press PG_OpenDebugGUIBtn 2");
            Assert.DoesNotContain("Debug GUI", client.Run("screen"));
            client.Do("press PG_OpenDebugGUIBtn 3.1");
            Assert.Contains("[toggle off] Debug GUI", client.Run("screen"));
        });
    }

    [Fact]
    public void Suggestion_TypedInThePanel_ArrivesAtTheConfiguredMailServer_WithTheLiveLogAttached()
    {
        TestClient.WithServer((client, server, port) =>
        {
            using (SimpleSmtpServer mail = StartMailServer(client))
            {
                client.RegisterAndEnterTheHall("dora");
                client.Do("click PG_UpSettingBtn");
                client.Do("click PG_SuggestBtn");
                string text = "Please add more maps and a ranking per season; the practice room could also show the rules of each card before a game.";
                client.Do("type PG_InputField " + text);
                client.Do("click PG_ButtonSend");
                AssertNoLines(client.Run("screen"), "SuggestionPanel(Clone)");

                SmtpMessage sent = Assert.Single(mail.ReceivedEmail);
                Assert.Equal("[Suggestion][Client][127.0.0.1][" + GameVersion.Version + "][" + text.Substring(0, 100) + "]", sent.Subject);
                Assert.Contains(sent.MessageParts, p => p.BodyData.Contains(text + "\n\n\t\t\t[ From : dora ]"));
                // The log file as it was closed for the send.
                Assert.Contains(sent.MessageParts, p => p.HeaderData.Contains(".log") && p.BodyData.Contains("PauseLog. reason = Send mail from SuggestionPanelViewModule"));
            }
        });
    }

    /// <summary>What the client does on event 584 (GCSystemErrorInfo).</summary>
    static void ReportSystemError(TestClient client, string info)
    {
        object report = Activator.CreateInstance(client.Game.GetType("NetMessageCommon.SystemErrorInfo"));
        foreach (string field in new[] { "info", "source", "stack", "comment" })
        {
            report.GetType().GetProperty(field).SetValue(report, field == "info" ? info : field + " of " + info);
        }
        object message = Activator.CreateInstance(client.Game.GetType("NetMessageCommon.GCSystemErrorInfo"));
        message.GetType().GetProperty("userName").SetValue(message, "");
        message.GetType().GetProperty("systemErrorInfo").SetValue(message, report);
        client.Game.GetType("GameUtil").GetMethod("DispatchEvent", new[] { typeof(int), typeof(object) }).Invoke(null, new object[] { 584, message });
    }

    [Fact]
    public void SystemErrorReports_ShowOneAtATime_AndSendMailsTheShownOneToTheConfiguredMailServer()
    {
        TestClient.WithServer((client, server, port) =>
        {
            using (SimpleSmtpServer mail = StartMailServer(client))
            {
                client.WaitForScreen("PG_ButtonLogin [button]");
                ReportSystemError(client, "NullReferenceException in the hall");
                ReportSystemError(client, "Socket closed");
                client.WaitForScreen("PG_TextInfo \"NullReferenceException in the hall\\nsource of NullReferenceException in the hall\\nstack of");
                client.Do("click PG_ButtonSend");

                SmtpMessage sent = Assert.Single(mail.ReceivedEmail);
                Assert.StartsWith("[SystemErrorInfo][Client][127.0.0.1][" + GameVersion.Version + "][NullReferenceException in the hall source of NullReferenceException", sent.Subject);
                Assert.Contains(sent.MessageParts, p => p.HeaderData.Contains(".log") && p.BodyData.Contains("PauseLog. reason = Send mail from SystemInfoPanelViewModule"));

                // The next report follows on its own; closing it sends nothing.
                client.WaitForScreen("PG_TextInfo \"Socket closed\\n");
                client.Do("click PG_ButtonClose");
                AssertNoLines(client.Run("screen"), "SystemInfoPanel(Clone)");
                Assert.Equal(1, mail.ReceivedEmailCount);
            }
        });
    }

    [Fact]
    public void Notifications_FromTheGmCommandAndTheServerConsole_ShowInThePanelOrAsAPrompt_OneAfterAnother()
    {
        TestClient.WithServer((client, server, port) =>
        {
            DebugGuiTests.GrantHiddenGmCommand(client);
            client.Register("gm2", "secret", "测试");
            client.Login("gm2", "secret");
            client.Do("gui Debug GUI");
            client.WaitForScreen("[label] User Name : gm2");
            client.Do("gui GmCommandPanel");
            client.Do("gui Quick Fill : Global System Notification");
            client.WaitForScreen("[textfield#0] globalSystemNotification", "[textfield#1] GlobalSystemNotification;title;context;[userName]");
            client.Do("type textfield#1 GlobalSystemNotification;停服公告;今晚 22:00 维护;gm2");
            client.Do("gui Execute GM Command");
            client.WaitForScreen("SystemNotificationPanel(Clone)", "PG_TextTitle \"停服公告\"", "PG_TextContext \"今晚 22:00 维护\"");

            // A console notification to everyone waits while the panel is open.
            server.Command("globalSystemNotification SIMPLE;;Double gold this weekend");
            client.Do("wait 0.5");
            AssertNoLines(client.Run("screen"), "PG_TextPrompt");
            client.Do("click PG_ButtonClose");
            string screen = client.WaitForScreen("PG_TextPrompt \"Double gold this weekend\"");
            AssertNoLines(screen, "SystemNotificationPanel(Clone)");

            // A panel notification waits while the prompt is open, and shows when it closes.
            server.Command("globalSystemNotification GlobalSystemNotification;活动;周末双倍");
            client.Do("wait 0.5");
            AssertNoLines(client.Run("screen"), "SystemNotificationPanel(Clone)");
            client.Do("click PG_ButtonClose");
            client.WaitForScreen("SystemNotificationPanel(Clone)", "PG_TextTitle \"活动\"", "PG_TextContext \"周末双倍\"");
        }, debugGui: true);
    }

    [Fact]
    public void MaintenanceNotice_OfTheVersionList_ShowsAtStart()
    {
        string root = Path.Combine(Path.GetTempPath(), "Maintenance-" + Guid.NewGuid().ToString("N"));
        TestClient client = new TestClient(root);
        try
        {
            EditSetting(client, "VersionListConfig.xml", "lowKey=\"false\"", "lowKey=\"false\" maintainAnnouncementContext=\"Down for maintenance until 10:00.\"");
            client.WaitForScreen("SystemNotificationPanel(Clone)", "PG_TextTitle \"" + TestClient.LocalString("SystemMaintainAnnouncementTitle") + "\"",
                "PG_TextContext \"Down for maintenance until 10:00.\"", "PG_ButtonLogin [button]");
        }
        finally
        {
            client.Stop();
            Directory.Delete(root, true);
        }
    }
}
