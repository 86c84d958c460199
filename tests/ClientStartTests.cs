using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The client's start as the player host runs it: GameLauncher with GameAppLauncher, frames, typed commands.
/// </summary>
public class ClientStartTests
{
    static void AssertLines(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(TestClient.HasLines(screen, line), "missing \"" + line + "\" in\n" + screen);
        }
    }

    [Fact]
    public void Start_ShowsLogin_EnablesItOnceTheServerListLoads_AlsoAfterARetriedDownload_OrSaysTheConfigFailed_AndOpensRegister()
    {
        string root = Path.Combine(Path.GetTempPath(), "ClientStart-" + Guid.NewGuid().ToString("N"));
        try
        {
            // The config chain reaches the server list: Login and Register become clickable.
            TestClient client = new TestClient(Path.Combine(root, "ok"));
            string screen = client.WaitForScreen("PG_ButtonLogin [button]", "PG_ButtonRigist [button]");
            AssertLines(screen, "PG_InputFieldUserName [input] \"\"", "PG_InputFieldPassword [input] \"\"",
                "PG_ButtonLogin [button]", "PG_ButtonRigist [button]");
            Assert.DoesNotContain("PG_TextMessage", screen);

            Assert.Equal("", client.Run("click PG_ButtonRigist"));
            screen = client.Run("screen");
            AssertLines(screen, "PG_UserNameInputField [input] \"\"", "PG_PasswordInputField [input] \"\"",
                "PG_NickNameInputField [input] \"\"", "PG_RegisterButton [button]", "PG_CancelButton [button]");
            Assert.DoesNotContain("PG_ButtonLogin", screen);
            client.Stop();

            // The gameconfig's first download fails and its retry succeeds: the chain goes on.
            string url = "http://127.0.0.1:" + SocketTests.FreePort() + "/";
            using (HttpListener http = new HttpListener())
            {
                http.Prefixes.Add(url);
                http.Start();
                client = new TestClient(Path.Combine(root, "retry"));
                string gameConfig = Path.Combine(root, "retry", "PersistentData", "gameconfig.xml");
                byte[] served = File.ReadAllBytes(gameConfig);
                File.WriteAllText(gameConfig, Regex.Replace(File.ReadAllText(gameConfig), "<GameConfigUrl>.*</GameConfigUrl>", "<GameConfigUrl>" + url + "gameconfig.xml</GameConfigUrl>"));
                Task.Run(() =>
                {
                    HttpListenerResponse unavailable = http.GetContext().Response;
                    unavailable.StatusCode = 503;
                    unavailable.Close();
                    http.GetContext().Response.Close(served, false);
                });
                client.WaitForScreen("PG_ButtonLogin [button]", "PG_ButtonRigist [button]");
                client.Stop();
            }

            // The gameconfig is not there: Login stays disabled and says so.
            client = new TestClient(Path.Combine(root, "missing"), gameConfigFile: "no-such-gameconfig.xml");
            string failed = "PG_TextMessage \"" + TestClient.LocalString("LoginPanelWaitLoadConfigFailed") + "\"";
            screen = client.WaitForScreen(failed);
            AssertLines(screen, failed, "PG_ButtonLogin [button disabled]", "PG_ButtonRigist [button disabled]");
            client.Stop();
        }
        finally
        {
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }
    }
}
