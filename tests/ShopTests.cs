using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ClientServerCommon;
using GameServer;
using NetMessageCommon;
using ServerCommon;
using Xunit;

/// <summary>
/// Shop, store purchase, missions and CD keys as a user reaches them from the Hall, with the stand-in game server.
/// Gold shows in PG_FoodCount and food (Diamond) in PG_DiamondCount (see HallPanelViewModule.OnCreate).
/// </summary>
public class ShopTests
{
    static string Prompt(string tip)
    {
        return "PG_TextPrompt \"" + TestClient.LocalString(tip) + "\"";
    }

    // The food tab (the shop's first) sells 100 food for 500 gold at 20% off, last on the shelf, and a private card for
    // 200 gold, first.
    [Fact]
    public void Shop_ShowsItsItems_BuyingFoodWithGoldLowersTheGoldInTheHallAndRaisesTheFood_ABoughtCardShowsOnTheAccountPage()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.RegisterAndEnterTheHall("alice");
            // The account page, paged on while it has no card.
            client.Do("click PG_InfoBtn");
            client.WaitForScreen("AccountInfoPanel(Clone)", "PG_NoCardMsg");
            client.Do("click PG_CardRightArrawBtn");
            client.Do("click PG_ReturnBtn");
            client.Do("click PG_ShopBtn");
            client.WaitForScreen("ShopPanel(Clone)", "PG_BuyCount \"Private card x1\"", "PG_BuyCount \"100 food\"", "PG_Price \"500\"");
            client.Do("click PG_RMB_Buy_Btn");
            client.WaitForScreen(Prompt("ShopBuyItemSuccess"), "PG_FoodCount \"600\"");
            client.Do("click PG_RMB_Buy_Btn#0");
            client.WaitForScreen("PG_FoodCount \"400\"");
            client.Do("click PG_ReturnBtn");
            string screen = client.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"400\"", "PG_DiamondCount \"100\"");
            Assert.DoesNotContain("ShopPanel", screen);
            client.Do("click PG_InfoBtn");
            client.WaitForScreen("AccountInfoPanel(Clone)", "CardInHandPanel(Clone) [button]");
        });
    }

    // The Hall's gold charge button opens the shop on the gold tab, whose packages are paid through the store.
    [Fact]
    public void StorePurchase_FromTheHallsGoldChargeButton_SaysItFailedAndCreditsNothing()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.RegisterAndEnterTheHall("alice");
            client.Do("click PG_ChargeMoneyBtn");
            client.WaitForScreen("ShopPanel(Clone)", "PG_BuyCount \"1000 gold\"", "PG_BuyCount \"5000 gold\"");
            client.Do("click PG_RMB_Buy_Btn");
            client.WaitForScreen(Prompt(Server.TipNotPaid));
            client.Do("wait 0.5");
            string screen = client.Run("screen");
            Assert.True(TestClient.HasLines(screen, "PG_FoodCount \"1000\"", "PG_DiamondCount \"0\""), screen);
            Assert.DoesNotContain("PG_FoodCount \"2000\"", screen);
        });
    }

    // Logging in on the first day finishes the seven-day login's first mission (100 gold).
    [Fact]
    public void Activity_TheFirstDaysLoginRewardPaysOnce()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.RegisterAndEnterTheHall("alice");
            client.WaitForScreen("PG_Prompt_CanGetActivityReward");
            client.Do("click PG_Activitybtn");
            client.WaitForScreen("ActivityPanel(Clone)", "PG_Award_Content \"可领取第1天的奖励 ：+100金币\"", "PG_GetAwardBtn [button]");
            client.Do("click PG_GetAwardBtn");
            string screen = client.WaitForScreen("PG_TextPrompt \"领取成功！\"", "PG_CheckMark", "PG_GetAwardBtn_Disable [button]", "PG_FoodCount \"1100\"");
            Assert.False(TestClient.HasLines(screen, "PG_GetAwardBtn [button]", "PG_Prompt_CanGetActivityReward"), screen);
        });
    }

    [Fact]
    public void CdKey_PaysOnce_UsedAgainOrUnknownIsRefused()
    {
        TestClient.WithServer((client, server, port) =>
        {
            server.AddCdKey("WELCOME=1:500");
            client.RegisterAndEnterTheHall("alice");
            client.Do("click PG_Exchangebtn");
            client.Do("type PG_CdKeyInput WELCOME");
            client.Do("click PG_OKBtn");
            client.WaitForScreen(Prompt("ExchangeCdKeySuccess"), "PG_FoodCount \"1500\"");
            client.Do("click PG_OKBtn");
            client.WaitForScreen(Prompt(Server.TipCdKeyUsed));
            client.Do("type PG_CdKeyInput welcome");
            client.Do("click PG_OKBtn");
            string screen = client.WaitForScreen(Prompt(Server.TipCdKeyUnknown));
            Assert.True(TestClient.HasLines(screen, "PG_FoodCount \"1500\""), screen);
        });
    }
}

/// <summary>
/// The stand-in server's rules under those views, over the protocol as the client sends it (what the client's
/// own checks keep it from sending, and the store answering paid, which only a test can make it do).
/// </summary>
[Collection("Sockets")]
public class ShopServerRulesTests : IDisposable
{
    readonly SocketConnectorService m_client = new SocketConnectorService();
    readonly List<object> m_received = new List<object>();
    readonly Server m_server;
    readonly NetContext m_context;

    public ShopServerRulesTests()
    {
        int port;
        m_server = TestClient.StartServer(out port);
        m_client.SetMessageRegister(new GCMessageRegister(), new CGMessageRegister());
        Assert.True(m_client.Start());
        Assert.True(m_client.Connect("alice", "127.0.0.1", port));
        m_context = m_client.NetContextManager.GetNetContext("alice");
        Ask<GCSubmitClientInfo>(new CGSubmitClientInfo { gameVersion = GameVersion.Version });
        Assert.True(Ask<GCRegister>(new CGRegister { userName = "alice", password = "pw", nickName = "Alice" }).result);
        Assert.True(Ask<GCLogin>(new CGLogin { userName = "alice", password = "pw", platform = "LinuxPlayer" }).result);
    }

    public void Dispose()
    {
        m_client.Disconnect("alice");
        m_client.Stop();
        m_server.Stop();
    }

    T Ask<T>(object request = null) where T : class
    {
        return GameServerTests.Ask<T>(m_context, m_received, request);
    }

    static long Attribute(GCAccountInfo info, PlayerAttributeKey key)
    {
        return info.playerAttributeKeyValues.Single(kv => kv.key == key).value;
    }

    static MissionStatusType Status(GCAccountInfo info, int missionId)
    {
        return info.missionInfos.Single(m => m.MissionTemplateId == missionId).MissionStatusType;
    }

    // Shelves 3 (100 food, 500 gold at 20% off) and 4 (a private card, 200 gold); shelf 1 is paid through the store.
    [Fact]
    public void BuyItem_TakesTheDiscountedPrice_RefusedWithoutEnoughGoldOrForAStorePackage()
    {
        Ask<GCAccountInfo>();
        Assert.True(Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 3 }).success);
        Assert.Equal(600, Attribute(Ask<GCAccountInfo>(), PlayerAttributeKey.Gold));
        Assert.True(Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 3 }).success);
        Ask<GCAccountInfo>();
        GCBuyItem card = Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 4 });
        Assert.Equal((true, 3), (card.success, card.buyItemInfos.Single().ItemTemplateId));
        GCAccountInfo info = Ask<GCAccountInfo>();
        Assert.Equal((0L, 200L, 3), (Attribute(info, PlayerAttributeKey.Gold), Attribute(info, PlayerAttributeKey.Diamond), info.itemInfos.Single().ItemTemplateId));

        GCBuyItem poor = Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 3 });
        Assert.Equal((false, Server.TipNotEnoughMoney), (poor.success, poor.failReason));
        GCBuyItem store = Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 1 });
        Assert.Equal((false, Server.TipNotOnSale), (store.success, store.failReason));
        // The refusals took nothing: the day-1 reward (100 gold) is the next change.
        Assert.True(Ask<GCGetMissionReward>(new CGGetMissionReward { missionTemplateId = 101 }).result);
        info = Ask<GCAccountInfo>();
        Assert.Equal((100L, 200L), (Attribute(info, PlayerAttributeKey.Gold), Attribute(info, PlayerAttributeKey.Diamond)));
    }

    // Day 1 of the seven-day login is done at the first login, day 2 is not.
    [Fact]
    public void MissionReward_PaysOnce_ASecondClaimOrAMissionNotDoneIsRefused()
    {
        GCAccountInfo info = Ask<GCAccountInfo>();
        Assert.Equal((MissionStatusType.MCT_Complete, MissionStatusType.MCT_UnComplete), (Status(info, 101), Status(info, 102)));
        GCGetMissionReward notDone = Ask<GCGetMissionReward>(new CGGetMissionReward { missionTemplateId = 102 });
        Assert.Equal((false, Server.TipMissionNotComplete), (notDone.result, notDone.failReason));

        Assert.True(Ask<GCGetMissionReward>(new CGGetMissionReward { missionTemplateId = 101 }).result);
        info = Ask<GCAccountInfo>();
        Assert.Equal((1100L, MissionStatusType.MCT_UnFetchRewards), (Attribute(info, PlayerAttributeKey.Gold), Status(info, 101)));
        GCGetMissionReward twice = Ask<GCGetMissionReward>(new CGGetMissionReward { missionTemplateId = 101 });
        Assert.Equal((false, Server.TipRewardTwice), (twice.result, twice.failReason));
        // The refused claims paid nothing: a private card (200 gold) is the next change.
        Assert.True(Ask<GCBuyItem>(new CGBuyItem { userName = "alice", shopShelfId = 4 }).success);
        Assert.Equal(900, Attribute(Ask<GCAccountInfo>(), PlayerAttributeKey.Gold));
    }

    sealed class PaidStore : IPaymentVerifier
    {
        public void VerifyTransaction(ShopChannelType shopChannelType, string jsonData, Action<bool> callback)
        {
            callback(true);
        }
    }

    // Package 1 is product gold_small: 1000 gold. The first recharge mission (200) pays 1000 gold and 50 food.
    [Fact]
    public void StorePurchase_UnpaidCreditsNothing_APaidTransactionCreditsOnceAndFinishesTheFirstRecharge()
    {
        Ask<GCAccountInfo>();
        CGIapRequest webPay = new CGIapRequest { userName = "alice", shopChannelType = ShopChannelType.Android, shopPackageId = 1, productId = "gold_small", transactionId = "", receiptData = "" };
        GCIapAlipayPayResponse web = Ask<GCIapAlipayPayResponse>(webPay);
        Assert.Equal((false, Server.TipNotPaid), (web.result, web.failReason));
        CGIapRequest receipt = new CGIapRequest { userName = "alice", shopChannelType = ShopChannelType.Android, shopPackageId = 1, productId = "gold_small", transactionId = "t-1", receiptData = "r" };
        GCIapResponse unpaid = Ask<GCIapResponse>(receipt);
        Assert.Equal(("t-1", false, Server.TipNotPaid), (unpaid.requestTransactionId, unpaid.appStoreVerifyResult, unpaid.failReason));

        m_server.Store = new PaidStore();
        Assert.True(Ask<GCIapResponse>(receipt).appStoreVerifyResult);
        GCAccountInfo info = Ask<GCAccountInfo>();
        Assert.Equal((2000L, MissionStatusType.MCT_Complete), (Attribute(info, PlayerAttributeKey.Gold), Status(info, 200)));
        // The same transaction again is verified but not credited: the next account info is the reward's.
        Assert.True(Ask<GCIapResponse>(receipt).appStoreVerifyResult);
        Assert.True(Ask<GCGetMissionReward>(new CGGetMissionReward { missionTemplateId = 200 }).result);
        info = Ask<GCAccountInfo>();
        Assert.Equal((3000L, 50L), (Attribute(info, PlayerAttributeKey.Gold), Attribute(info, PlayerAttributeKey.Diamond)));
    }
}
