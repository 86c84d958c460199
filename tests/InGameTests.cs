using System;
using System.Collections.Generic;
using System.Reflection;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A game on the started client (its fixture): server messages reach GameDataModule, the views and the
// table in the scene as the socket client dispatches them; frames run the card moves and clips.
[Collection("Client")]
public class InGameTests : IDisposable
{
    public InGameTests(ClientFixture client)
    {
        Receive(MessageType.GCGameServerReady, new GCGameServerReady { gameType = GameType.Pvp });
        Receive(MessageType.GCGameStart, new GCGameStart { gameType = GameType.Pvp, gameConfigId = 2001 });
        Receive(MessageType.GCAttributeSync, new GCAttributeSync { seatIndex = 0, key = PlayerAttributeKey.Energy, value = 5 });
    }

    public void Dispose()
    {
        foreach (string view in new[] { ViewModuleName.GamePanelViewModule, ViewModuleName.GameControlPanelViewModule,
            ViewModuleName.SelectActionPanelViewModule, ViewModuleName.ReportPanelViewModule, ViewModuleName.HallPanelViewModule })
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(view);
        }
        GameUtil.ClearGameTableInScene();
        GameUtil.setSocketClientBlockReciveDispatch(false);
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(1f / 30f);
    }

    static void Receive(MessageType type, object msg)
    {
        GameUtil.DispatchEvent(type, msg);
        Frames(1);
    }

    static CommonCardInfo Card(int templateId, int transferId, int atk, ActionType actions = ActionType.Attack | ActionType.Strategy)
    {
        return new CommonCardInfo { cardTemplateId = templateId, cardTransferId = transferId, ATK = atk, canActiveTypes = (int)actions };
    }

    static void Move(int seat, CardPositionType from, CardPositionType to, params CommonCardInfo[] cards)
    {
        GCMoveCards msg = new GCMoveCards { seatIndex = seat, positionFrom = from, positionTo = to };
        msg.cardInfoList.AddRange(cards);
        Receive(MessageType.GCMoveCards, msg);
    }

    static void AllowSelect(ActionType actions)
    {
        Receive(MessageType.GCAllowActionsForSelectCards, new GCAllowActionsForSelectCards { cardPositionType = CardPositionType.InHand,
            actionTypes = (int)actions, campTypes = -1, classTypes = -1, ATK_min = 0, ATK_max = 10 });
    }

    static bool ReceiveBlocked()
    {
        return (bool)typeof(SocketClient).GetField("m_blockReciveDispatch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameUtil.GetSocketClient());
    }

    [Fact]
    public void Game_DealsCards_SelectsACardForAnAction_AndPlaysTheNormalAttackBeforeTheReport()
    {
        ViewModuleManager views = Singleton<ViewModuleManager>.getSingleton();
        Assert.True(views.isOpened(ViewModuleName.GamePanelViewModule));
        Assert.True(views.isOpened(ViewModuleName.GameControlPanelViewModule));

        // Dealing: the pile fills at once, then cards fly to the hands (own face up, others' face down).
        GCGameDealerComplete dealt = new GCGameDealerComplete();
        for (int i = 0; i < 4; i++) dealt.dealerCardList.Add(Card(-1, 100 + i, 0));
        Receive(MessageType.GCGameDealerComplete, dealt);
        Move(0, CardPositionType.Dealer, CardPositionType.InHand, Card(10001, 100, 5), Card(10003, 101, 2));
        Move(1, CardPositionType.Dealer, CardPositionType.InHand, Card(-1, 102, 0));
        Frames(15);
        GameTableInScene table = GameUtil.GetGameTableInScene();
        Assert.Single(table.DealerCardItemList.FindAll(p => p.Occupied));
        CardAvatarAsset own = table.FindCardAvatarAssetByCardTransferId(100);
        Assert.Equal("PG_Card0", own.transform.parent.name);
        Assert.Equal(0f, own.transform.localEulerAngles.z);
        Assert.Equal(180f, table.FindCardAvatarAssetByCardTransferId(102).transform.localEulerAngles.z);

        // My turn: the selected hand card asks what to do; Attack answers and closes the panel.
        Receive(MessageType.GCCurPlayer, new GCCurPlayer { curSeatIndex = 0, turnNextPlayer = true });
        AllowSelect(ActionType.Attack | ActionType.Strategy);
        GameUtil.DispatchEvent(EventId.SelectCard, 100);
        Transform panel = GameObject.Find("SelectActionPanel(Clone)").transform;
        Assert.Equal("What should <color=#3b6fd6>Wei Lord</color> do?", panel.Find("PG_Text").GetComponent<Text>().text);
        Assert.False(panel.Find("PG_DiscardButton").gameObject.activeSelf);
        panel.Find("PG_AttackButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(views.isOpened(ViewModuleName.SelectActionPanelViewModule));

        // The attack: the attacker lies face down, then the clips run while messages wait; 5 beats 3.
        Receive(MessageType.GCNormalAttackStart, new GCNormalAttackStart { seatIndex = 0, cardTransferId = 100 });
        Move(0, CardPositionType.InHand, CardPositionType.BattleFieldAttacker, Card(10001, 100, 5));
        Move(1, CardPositionType.InHand, CardPositionType.BattleFieldOpponent, Card(10002, 102, 3));
        Frames(15);
        Assert.Equal(180f, own.transform.localEulerAngles.z);
        Receive(MessageType.GCAttackSkillId, new GCAttackSkillId { cardTransferId = -1, captureCardTransferId = -1 });
        GameUtil.DispatchEvent(MessageType.GCNormalAttackEnd, new GCNormalAttackEnd { seatIndex = 0, hasCompleted = true });
        Assert.True(ReceiveBlocked());
        Frames(3);
        Assert.False(ReceiveBlocked());
        Assert.Equal(0f, own.transform.localEulerAngles.z);
        Assert.Equal(1, table.NormalAttackResultInfo.normalFightResult);
        Assert.Same(own, table.NormalAttackResultInfo.cardAvatarAssetAttacker);

        // The end: the game views close and the report shows a draw.
        Receive(MessageType.GCGameEnd, new GCGameEnd { winnerSeatIndex = -1, showReport = true, otherPlayer1SeatIndex = 1, otherPlayer2SeatIndex = 2 });
        Assert.False(views.isOpened(ViewModuleName.GamePanelViewModule));
        Assert.True(views.isOpened(ViewModuleName.ReportPanelViewModule));
        Assert.True(GameObject.Find("PG_draw_title").activeInHierarchy);
    }

    // CanSelectCard: 0 refused (trusted to the AI, selection not allowed, or no allowed action of the
    // card), 1 only Selected, 2 an action to ask for, 3 an opponent's capture.
    [Theory]
    [InlineData(false, ActionType.Attack, ActionType.Attack, 100, 2, null)]
    [InlineData(false, ActionType.Selected, ActionType.Selected, 100, 1, null)]
    [InlineData(false, ActionType.Attack, ActionType.Strategy, 100, 0, "SelectCardFailReasonUnknown")]
    [InlineData(false, ActionType.NotGiven, ActionType.Attack, 100, 0, "SelectCardFailReasonNotAllowSelectCards")]
    [InlineData(true, ActionType.Attack, ActionType.Attack, 100, 0, "SelectCardFailReasonCanNotSelectCardWhenTrust")]
    [InlineData(false, ActionType.NotGiven, ActionType.Attack, 200, 3, null)]
    public void CanSelectCard_AnswersByOwnerPermissionsAndTheCardsActions(bool trusted, ActionType allowed, ActionType cardActions, int card, int expected, string reason)
    {
        Move(0, CardPositionType.Dealer, CardPositionType.InHand, Card(10001, 100, 5, cardActions));
        Move(1, CardPositionType.Dealer, CardPositionType.Capture, Card(10004, 200, 5));
        if (allowed != ActionType.NotGiven) AllowSelect(allowed);
        Receive(MessageType.GCAllowSelectOpponentCaptures, new GCAllowSelectOpponentCaptures { isAllow = true });
        Receive(MessageType.GCTrustAi, new GCTrustAi { seatIndex = 0, trust = trusted });

        int actionTypes;
        Dictionary<ActionType, string> failReasons;
        Assert.Equal(expected, GameUtil.getGameDataModule().CanSelectCard(card, out actionTypes, out failReasons));
        if (reason != null) Assert.Equal(reason, failReasons[ActionType.NotGiven]);
    }

    // A countdown that runs out on my seat hides my buttons and hands my turn to the AI; another seat's does neither.
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void Countdown_RunningOutOnMySeat_TrustsTheAi(int seat, bool trusted)
    {
        Receive(MessageType.GCShowButton, new GCShowButton { type = ButtonType.BtnEndTurn, show = true });
        Receive(MessageType.GCSyncCountdownTime, new GCSyncCountdownTime { seatIndex = seat, isRunning = true, remainTime = 0.05, timeSetting = 30 });
        Frames(3);
        GameDataModule game = GameUtil.getGameDataModule();
        Assert.Equal(trusted, game.getSelf().TrustAiRunning);
        Assert.Equal(!trusted, game.IsShowButton[(int)ButtonType.BtnEndTurn]);
    }
}
