using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using ServerCommon;
using Xunit;

public class ConfigListTests
{
    /// <summary>
    /// CallerFilePath finds the data folder beside this source file, whatever the working
    /// directory.
    /// </summary>
    static string Data(string name, [CallerFilePath] string src = "")
    {
        return Path.Combine(Path.GetDirectoryName(src), "data", name);
    }

    [Fact]
    public void ServerList_LoadsServersAndRandomPickReachesEveryGameServer()
    {
        ServerListConfig config = new ServerListConfig();
        Assert.True(config.LoadConfigFromXml(Data("ServerListConfig.xml")));
        Assert.Equal(new[] { 1, 2, 3 }, config.ServerUnitConfigList.ConvertAll(p => p.serverId));

        // The roll runs 1..total with both ends included, so every pick lands and all three come up.
        HashSet<int> picked = new HashSet<int>();
        // With three servers and 300 picks, a server never coming up is vanishingly unlikely.
        for (int i = 0; i < 300; i++)
        {
            ServerUnitConfig pick = config.GetRandomOne();
            Assert.NotNull(pick);
            picked.Add(pick.serverId);
        }
        Assert.Equal(3, picked.Count);
    }

    [Theory]
    [InlineData(18002, 2)]
    [InlineData(18009, -1)]
    public void ServerList_FindsByIpAndPort(int port, int expectedId)
    {
        ServerListConfig config = new ServerListConfig();
        config.LoadConfigFromXml(Data("ServerListConfig.xml"));

        // Only 18002 on loopback is listed (server 2). Port 18009 gives null.
        ServerUnitConfig found = config.GetServerUnitConfigByIpAndPort(IPAddress.Loopback, port);
        Assert.Equal(expectedId, found == null ? -1 : found.serverId);
    }

    [Fact]
    public void ServerList_WithoutServersPicksNothing()
    {
        ServerListConfig config = new ServerListConfig();
        // A Gate entry alone counts as no servers, so the pick is null.
        config.LoadConfigFromXml(Encoding.UTF8.GetBytes("<ServerList><Gate /></ServerList>"));
        Assert.Null(config.GetRandomOne());
    }

    [Theory]
    [InlineData("<ServerList><Server serverId=\"1\" serverType=\"XX\" desc=\"\" internalDomain=\"127.0.0.1\" externalDomain=\"127.0.0.1\" port=\"1\" /></ServerList>", typeof(ArgumentException))]
    public void ServerList_MalformedEntryThrows(string xml, Type exceptionType)
    {
        Assert.Throws(exceptionType, () => new ServerListConfig().LoadConfigFromXml(Encoding.UTF8.GetBytes(xml)));
    }

    [Fact]
    public void ServerList_SkipsACommentAndTakesAServerWithoutDesc()
    {
        ServerListConfig config = new ServerListConfig();
        config.LoadConfigFromXml(Encoding.UTF8.GetBytes("<ServerList><!-- note --><Server serverId=\"1\" serverType=\"GS\" internalDomain=\"127.0.0.1\" externalDomain=\"127.0.0.1\" port=\"1\" /></ServerList>"));
        Assert.Equal(1, config.GetRandomOne().serverId);
    }

    static VersionListConfig VersionList()
    {
        // MatchVersionConfig looks things up on the singleton, which a started client shares.
        VersionListConfig config = Singleton<VersionListConfig>.getSingleton();
        // Cleared first because the singleton may still hold entries from an earlier load.
        config.VersionConfigs.Clear();
        config.LoadConfigFromXml(Data("VersionListConfig.xml"));
        return config;
    }

    [Theory]
    [InlineData("1.0.1.20170422", "file:///tmp/exact/ServerListConfig.xml", false)]
    [InlineData("1.0.1.20990101", "file:///tmp/main/ServerListConfig.xml", true)]
    [InlineData("1.0.2.1", null, false)]
    [InlineData("1.0.3.1", null, false)]
    public void VersionList_MatchesExactThenMainVersion(string wantVersion, string expectedUrl, bool expectedLowKey)
    {
        VersionConfig match = VersionList().MatchVersionConfig(wantVersion);

        Assert.Equal(expectedUrl, match == null ? null : match.serverListConfigUrl);
        if (match != null)
        {
            Assert.Equal(expectedLowKey, match.lowKey);
        }
    }

    [Fact]
    public void VersionList_VersionWithFewerThanThreePartsThrows()
    {
        // The main version is read from three parts, so "1.0" fails.
        Assert.Throws<IndexOutOfRangeException>(() => VersionList().MatchVersionConfig("1.0"));
    }
}
