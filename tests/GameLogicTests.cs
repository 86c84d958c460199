using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameLogic;
using LocalModels;
using NetMessageCommon;
using Xunit;

// The client's game state (GameLogic): selection rules, piles, countdown, transfer ids and the resync message.
public class GameLogicTests
{
    // Card rows of Resources/Tables/Card_Card.txt used here: 10002 Wei Finance ATK 3 attack cost 1,
    // 10003 Wei Finance ATK 2 strategy 1 (ShiPo, cost 1), 10005 Shu Finance ATK 4 attack cost 2, 10004 Shu Champion ATK 5,
    // 10008 Wu Finance ATK 3.
    static GameLogicTests()
    {
        var model = LocalModelManager.Instance.GetCard_CardModelInstance();
        if (model.GetAllElements().Count == 0)
        {
            model.LoadText("Card_Card", File.ReadAllText(Path.Combine(Tables(), "Card_Card.txt")));
        }
        var strategies = LocalModelManager.Instance.GetStrategy_StrategyModelInstance();
        if (strategies.GetAllElements().Count == 0)
        {
            strategies.LoadText("Strategy_Strategy", File.ReadAllText(Path.Combine(Tables(), "Strategy_Strategy.txt")));
        }
    }

    static string Tables()
    {
        DirectoryInfo dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources", "Tables");
    }

    static Game NewGame()
    {
        Game game = new Game();
        game.Init(new GameLogicBridge(), 1, 0, 1, -1);
        return game;
    }

    static Card NewCard(int templateId, int transferId, int canActionTypes = (int)(ActionType.Selected | ActionType.Attack | ActionType.Strategy))
    {
        Card card = new Card();
        card.TemplateId = templateId;
        card.TransferId = transferId;
        card.CanActionTypes = canActionTypes;
        return card;
    }

    [Theory]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Wei, 1 << (int)CardClass.Finance, 1, 5, false, 5, null)]
    [InlineData(ActionType.Discard, 1 << (int)CampType.Wei, 1 << (int)CardClass.Finance, 1, 5, false, 5, "SelectCardFailReasonActionNotAllowed")]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Shu, 1 << (int)CardClass.Finance, 1, 5, false, 5, "SelectCardFailReasonCampNotAllowed")]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Wei, 1 << (int)CardClass.Champion, 1, 5, false, 5, "SelectCardFailReasonClassNotAllowed")]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Wei, 1 << (int)CardClass.Finance, 4, 5, false, 5, "SelectCardFailReasonATKOutOfRange")]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Wei, 1 << (int)CardClass.Finance, 1, 5, true, 5, "SelectCardFailReasonStrategyTypeNotAllowed")]
    [InlineData(ActionType.Attack, 1 << (int)CampType.Wei, 1 << (int)CardClass.Finance, 1, 5, false, 0, "DisableButtonPromptNoNeedEnergyForAttack")]
    public void SelectionAllowedByTheServer_FirstBrokenRuleIsTheReason(ActionType action, int camps, int classes, int atkMin, int atkMax, bool strategyOnly, long energy, string reason)
    {
        Game game = NewGame();
        Player self = game.PlayerList[0];
        self.CardsInHand.Add(NewCard(10002, 7));
        self.CardsInHand.Add(NewCard(10003, 8));
        self.AllowCardPositionType = CardPositionType.InHand;
        self.AllowSelectCardsActionTypes = (int)(ActionType.Attack | ActionType.Strategy);
        self.AllowCampsForSelectCards = camps;
        self.AllowClass = classes;
        self.AllowATK_min = atkMin;
        self.AllowATK_max = atkMax;
        self.AllowStrategyTypeEnableForSelectCards = strategyOnly;
        self.AllowStrategyTypeForSelectCards = StrategyType.ShiPo;
        self.PlayerAttribute[PlayerAttributeKey.Energy] = energy;

        string got;
        Assert.Equal(reason == null, self.CardCanSelectedByAllow(7, action, out got));
        Assert.Equal(reason, got);
        // The strategy filter lets the ShiPo card through; a card outside the allowed pile never is.
        Assert.Equal(camps == 1 << (int)CampType.Wei && classes == 1 << (int)CardClass.Finance && atkMin <= 2 && action != ActionType.Discard && energy > 0,
            self.CardCanSelectedByAllow(8, action, out got));
        game.PlayerList[1].CardsInHand.Add(NewCard(10002, 9));
        Assert.False(self.CardCanSelectedByAllow(9, action, out got));
    }

    [Theory]
    [InlineData(ActionType.Attack, 0, 0)]
    [InlineData(ActionType.Attack, 1, 1)]
    [InlineData(ActionType.Attack, 2, 2)]
    [InlineData(ActionType.Strategy, 1, 1)]
    [InlineData(ActionType.Strategy, 0, 0)]
    public void CardsAvailableForEnergy_CountOnlyAffordableUndoneCardsThatAllowTheAction(ActionType action, long energy, int expected)
    {
        Game game = NewGame();
        Player self = game.PlayerList[0];
        self.PlayerAttribute[PlayerAttributeKey.Energy] = energy;
        self.CardsInHand.Add(NewCard(10002, 1));
        self.CardsInHand.Add(NewCard(10005, 2));
        self.CardsInHand.Add(NewCard(10003, 3, (int)ActionType.Strategy));
        Card done = NewCard(10002, 4);
        done.Done = true;
        self.CardsInHand.Add(done);

        Assert.Equal(expected, self.CountOfCardsAvailableForEnergy(action));
    }

    [Fact]
    public void Piles_MovesGoOnTopAndTheSharedPilesAreTheGames()
    {
        Game game = NewGame();
        Player a = game.PlayerList[0], b = game.PlayerList[1];
        game.CardDealer.CardList.AddRange(new[] { NewCard(10002, 1), NewCard(10003, 2), NewCard(10005, 3) });

        a.MoveCards(CardPositionType.Dealer, CardPositionType.InHand, 2);
        Assert.Equal(new[] { 1, 2 }, a.CardsInHand.Select(c => c.TransferId));
        Assert.Equal(1, game.CardDealer.remainCount());

        Assert.Same(a.CardsInHand[1], a.MoveOneCard(CardPositionType.InHand, CardPositionType.Rubbish, 2));
        Assert.Null(a.MoveOneCard(CardPositionType.InHand, CardPositionType.Rubbish, 3));
        Assert.Equal(new[] { 2 }, b.GetCardsList(CardPositionType.Rubbish).Select(c => c.TransferId));
        Assert.Same(game.CardsRubbish, b.GetCardsList(CardPositionType.Rubbish));
        Assert.Same(game.AttackerCard, b.GetCardsList(CardPositionType.BattleFieldAttacker));
        Assert.Empty(b.CardsInHand);
    }

    [Theory]
    [InlineData(true, 0.5, 0.2, false)]
    [InlineData(true, 0.01, 0.02, true)]
    [InlineData(false, 0.01, 0.02, false)]
    public void Countdown_ExpiresOnlyWhileRunningAndKeepsTheServerCounter(bool running, double remain, float delta, bool expired)
    {
        CountdownTimer timer = new CountdownTimer();
        timer.SyncFromServer(new GCSyncCountdownTime { seatIndex = 1, timeSetting = 30, remainTime = remain, isRunning = running, playCounter = 12 });

        timer.Update(delta);

        Assert.Equal(expired, timer.RemainTime <= 0);
        Assert.Equal(running ? remain - delta : remain, timer.RemainTime, 5);
        Assert.Equal(12, timer.PlayCounter);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Dealer_RandomOrderHoldsTheSameCardsAndAddsThemOnTopUnlessOnlyTheOrderIsAsked(bool onlyGetOrder)
    {
        CardDealer dealer = new CardDealer();
        dealer.CardList.Add(NewCard(10004, 100));
        List<Card> cards = Enumerable.Range(1, 20).Select(i => NewCard(10002, i)).ToList();

        List<Card> ordered = dealer.AddByRandomOrder(cards, onlyGetOrder);

        Assert.Equal(cards.Select(c => c.TransferId).OrderBy(i => i), ordered.Select(c => c.TransferId).OrderBy(i => i));
        Assert.Equal(20, cards.Count);
        Assert.Equal(onlyGetOrder ? new[] { 100 } : ordered.Select(c => c.TransferId).Concat(new[] { 100 }), dealer.CardList.Select(c => c.TransferId));
    }

    [Fact]
    public void Transfer_OneCardPerTransferId()
    {
        CardTransfer transfer = new CardTransfer();
        Card card = transfer.TransferId2Card(5);
        Assert.Equal(5, card.TransferId);
        Assert.Same(card, transfer.TransferId2Card(5));
        Assert.NotSame(card, transfer.TransferId2Card(6));
    }

    [Fact]
    public void Resync_MasksOtherHandsAndHiddenFacesAndCarriesEachSeatsState()
    {
        Game game = NewGame();
        game.QuitGameAllow = new GCQuitGameAllow { allow = true };
        game.CardDealer.CardList.Add(NewCard(10008, 30));
        game.PlayerList[0].CardsInHand.Add(NewCard(10002, 1));
        game.PlayerList[1].CardsInHand.Add(NewCard(10003, 2));
        game.PlayerList[1].CardsCapture.Add(NewCard(10004, 3));
        game.AttackerCard.Add(NewCard(10005, 4));
        game.AddHideFaceCard(game.AttackerCard[0]);
        game.PlayerList[2].CountdownTimer.SyncFromServer(new GCSyncCountdownTime { seatIndex = 2, remainTime = 9, isRunning = true, playCounter = 3 });

        GCSyncAllGameInfo msg = game.GetGCSyncAllGameInfo(0);

        int Template(int seat, CardPositionType pos) => msg.allCardsInfoList.Single(i => i.seatIndex == seat && i.position == pos).cardList.Single().cardTemplateId;
        Assert.Equal(10002, Template(0, CardPositionType.InHand));
        Assert.Equal(-1, Template(1, CardPositionType.InHand));
        Assert.Equal(10004, Template(1, CardPositionType.Capture));
        Assert.Equal(-1, Template(0, CardPositionType.BattleFieldAttacker));
        Assert.DoesNotContain(msg.allCardsInfoList, i => i.seatIndex != 0 && i.position == CardPositionType.BattleFieldAttacker);
        Assert.Equal(10008, msg.gcGameDealerComplete.dealerCardList.Single().cardTemplateId);
        Assert.Equal(1, msg.remainInDealer);
        var countdown = msg.gcSyncCountdownTimeList.Single(c => c.seatIndex == 2);
        Assert.True(countdown.isRunning);
        Assert.Equal(3, countdown.playCounter);

        // The resync goes through the same conversion the client reads it back with.
        Card back = game.ConvertCommonCardInfo2Card(msg.gcGameDealerComplete.dealerCardList.Single());
        Assert.Equal(3, back.Template.ATK);
        Assert.Equal((int)CampType.Wu, back.Template.Camp);
    }

    [Theory]
    [InlineData(0, 1, 2)]
    [InlineData(1, 2, 0)]
    [InlineData(2, 0, 1)]
    public void Seats_WrapRound(int seat, int next, int previous)
    {
        Game game = NewGame();
        Assert.Equal(next, game.nextPlayer(game.PlayerList[seat]).SeatIndex);
        Assert.Equal(previous, game.previousPlayer(game.PlayerList[seat]).SeatIndex);
    }
}
