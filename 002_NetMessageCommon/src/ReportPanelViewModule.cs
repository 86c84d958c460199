/*
 * Shows the end-of-game report and then decides which panel follows it. A Notify_GameEnd message
 * is stored, its bonus entries are indexed by key and the table state is cleared. The report opens
 * only when the message asks for it; otherwise the player goes straight to the hall. OnOpen plays
 * a result sound and calls Refresh, whose OnRefresh rebuilds the card panels in one of two ways. A
 * draw shows both other players' hands, and a win shows the winner's king, three hand cards and
 * two captured cards. A Notify_CompetitionResult that arrives after the report opens makes the
 * close button follow the competition flow instead of the game-type branches.
 */
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using System.Collections.Generic;
using GameLogic;
using ViewModules.ViewCommon;

/// <summary>
/// 战报界面
/// </summary>
public class ReportPanelViewModule : ViewModule
{
    /// <summary>
    /// This holds the last game-end message. playReportMusic and OnRefresh read it, so
    /// Notify_GameEnd must set it before the panel opens.
    /// </summary>
    private GCGameEnd m_msgGameEnd = null;

    /// <summary>
    /// These are the panel's named children, collected in OnCreate and used for the lookups in
    /// OnRefresh.
    /// </summary>
    Dictionary<string, GameObject> allGameObjects = null;

    private List<Card> m_InHandList = new List<Card>();
    private List<Card> m_InCaptureList = new List<Card>();
    private GameObject m_objCardInHandGroup;
    private GameObject m_objCardCaptureGroup;
    private GameObject m_objCardKingGroup;
    private GameObject m_win_Title;
    private GameObject m_fail_Title;
    private Text m_textWinner;
    /// <summary>
    /// GameLogicUtil.CalculateWinCardCompose fills these from the captured and hand cards.
    /// OnRefresh reads the first king and the first three hand cards from them.
    /// </summary>
    private List<Card> m_SortKings = new List<Card>();
    private List<Card> m_SortInHandCards = new List<Card>();
    /// <summary>
    /// These are the card panels created by the last refresh; ClearAll destroys each one and
    /// empties the lists before the next build.
    /// </summary>
    private List<CardInHandPanel> m_cardItemInHandList = new List<CardInHandPanel>();
    private List<CardInHandPanel> m_cardItemKingList = new List<CardInHandPanel>();
    private List<CardInCapturePanel> m_cardItemCaptureList = new List<CardInCapturePanel>();
    /// <summary>
    /// This holds the bonus entries of the last game keyed by attribute; onButtonClose looks up
    /// GuideIsFirstTimeFinished here.
    /// </summary>
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    UIEffect m_uiEffect;
    GameObject m_effectUIPanel;
    /// <summary>
    /// Notify_CompetitionResult sets these, and onButtonClose reads them.
    /// </summary>
    bool isEndFromCompetitionGame;
    GCCompetitionResult competitionResult;

    public override string OnGetModuleName()
    {
        return ViewModuleName.ReportPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_GameEnd, this);
        eventSystem.subscribeEvent(UIEvent.ViewEvent.Notify_CompetitionResult, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameLogic.UIEvent.ViewEvent.Notify_GameEnd:
                {
                    this.m_msgGameEnd = eventObject.m_eventData as GCGameEnd;

                    // The dictionary is cleared first so keys from the previous game are gone
                    // before Add, which throws on a key that is already present.
                    dicBounds.Clear();
                    foreach (PlayerAttributeKeyValue item in m_msgGameEnd.bounds)
                    {
                        dicBounds.Add(item.key, item);
                    }

                    Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule);
                    // The table and seat indices are reset to -1 and the table is cleared from the
                    // scene whether or not the report is shown.
                    GameUtil.getAccountDataModule().CurTableIndex = -1;
                    GameUtil.getAccountDataModule().CurSeatIndex = -1;
                    GameUtil.ClearGameTableInScene();
                    GameUtil.DispatchEvent(UIEvent.ViewEvent.Notify_ResetBakcGround, null);

                    // When showReport is false, the in-game flag is turned off and the hall opens
                    // directly, and this handler returns without opening the report.
                    if (!m_msgGameEnd.showReport)
                    {
                        GameUtil.DispatchEvent(UIEvent.ViewEvent.Notify_IsInGame, false);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
                        return;
                    }
                    this.OpenThisViewModule();
                    break;
                }
            case UIEvent.ViewEvent.Notify_CompetitionResult:
                {
                    // The result is only stored here for onButtonClose; nothing is redrawn.
                    isEndFromCompetitionGame = true;
                    GCCompetitionResult result = eventObject.m_eventData as GCCompetitionResult;
                    competitionResult = result;
                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object prefab = ResourcesManager.Load("UI/ReportPanel", typeof(GameObject),true);
        GameObject panel = (GameObject)GameObject.Instantiate(prefab);
        allGameObjects = ViewTools.collectAllGameObjects(panel);

        this.m_objCardInHandGroup = allGameObjects["PG_HandCardGroup"];
        this.m_objCardCaptureGroup = allGameObjects["PG_CaptureCardGroup"];
        this.m_objCardKingGroup = allGameObjects["PG_KingCardGroup"];
        this.m_textWinner = allGameObjects["PG_WinnerText"].GetComponent<Text>();
        this.m_win_Title = allGameObjects["PG_win_title"];
        this.m_fail_Title = allGameObjects["PG_fail_title"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], new UnityEngine.Events.UnityAction(this.onButtonClose));

        // The win effect child is optional in the prefab, so it is created only when the key
        // exists.
        if (allGameObjects.ContainsKey("PG_WinUIEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = allGameObjects["PG_WinUIEffect"];
            m_uiEffect.Create(m_effectUIPanel);
        }
        return panel;
    }

    public override void OnOpen()
    {
        // Background music is stopped before the result sound is played.
        Singleton<AudioEffectManager>.getSingleton().StopBackgroundMusic();

        // Resetting the flag here drops a competition result left from an earlier report. Only a
        // Notify_CompetitionResult handled after this point changes what the close button does.
        isEndFromCompetitionGame = false;

        playReportMusic();
        this.Refresh();
    }

    public override void OnClose()
    {
        this.m_objCardInHandGroup = null;
        this.m_objCardCaptureGroup = null;
        this.m_textWinner = null;
        this.m_effectUIPanel = null;
        if (m_uiEffect != null)
        {
            m_uiEffect.Destory();
        }
    }

    private void playReportMusic()
    {
        // A winner seat of -1 is the draw case and gets its own sound. Otherwise the sound depends
        // on whether the winning seat equals the local player's SeatIndex.
        if (m_msgGameEnd.winnerSeatIndex == -1)
        {
            GameUtil.PlaySound("A15_pingju");
            return;
        }

        Player self = GameUtil.getGameDataModule().getSelf();
        if (m_msgGameEnd.winnerSeatIndex == self.SeatIndex)
        {
            GameUtil.PlaySound("A09_shengli");
        }
        else
        {
            GameUtil.PlaySound("A10_shibai");
        }
    }

    public override void OnRefresh()
    {
        // Panels from the previous build are destroyed first, so refreshing again does not stack a
        // second set of cards.
        ClearAll();

        if (m_msgGameEnd == null)
        {
            return;
        }

        // A winner seat of -1 selects the draw layout, which shows both other players' hands
        // instead of a winning combination.
        if (m_msgGameEnd.winnerSeatIndex == -1)
        {
            allGameObjects["PG_Draw_Group"].SetActive(true);
            allGameObjects["PG_Win_Group"].SetActive(false);

            List<Card> otherPlayer1HandCards = new List<Card>();
            // Each player's card info from the message is converted to Card objects through the
            // current game before any panel is built.
            for (int i = 0; i < m_msgGameEnd.otherPlayer1HandCards.Count; i++)
            {
                Card card = GameUtil.getGameDataModule().Game.ConvertCommonCardInfo2Card(m_msgGameEnd.otherPlayer1HandCards[i]);
                otherPlayer1HandCards.Add(card);
            }

            List<Card> otherPlayer2HandCards = new List<Card>();
            for (int i = 0; i < m_msgGameEnd.otherPlayer2HandCards.Count; i++)
            {
                Card card = GameUtil.getGameDataModule().Game.ConvertCommonCardInfo2Card(m_msgGameEnd.otherPlayer2HandCards[i]);
                otherPlayer2HandCards.Add(card);
            }


            for (int i = 0; i < otherPlayer1HandCards.Count; i++)
            {
                Card card = otherPlayer1HandCards[i];
                CardInHandPanel cardItemInHand = new CardInHandPanel();
                UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject),true);
                // Each card gets its own panel under that player's group, with position i and the
                // card itself as click data.
                cardItemInHand.Create(allGameObjects["PG_OtherPlayer1_CardGroup"], prefab, i, this.onCardItemInHandClicked, card);
                cardItemInHand.SetData(card);
                m_cardItemInHandList.Add(cardItemInHand);
            }

            for (int i = 0; i < otherPlayer2HandCards.Count; i++)
            {
                Card card = otherPlayer2HandCards[i];
                CardInHandPanel cardItemInHand = new CardInHandPanel();
                UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject),true);
                cardItemInHand.Create(allGameObjects["PG_OtherPlayer2_CardGroup"], prefab, i, this.onCardItemInHandClicked, card);
                cardItemInHand.SetData(card);
                // Both players' panels go into m_cardItemInHandList so that ClearAll removes them
                // together.
                this.m_cardItemInHandList.Add(cardItemInHand);
            }

            // Each title uses the nickname at the seat index given in the message, followed by a
            // fixed suffix.
            string other1_nick = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.otherPlayer1SeatIndex].NickName;
            allGameObjects["PG_OtherPlayer1_Title"].GetComponent<Text>().text = other1_nick + "的手牌";
            string other2_nick = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.otherPlayer2SeatIndex].NickName;
            allGameObjects["PG_OtherPlayer2_Title"].GetComponent<Text>().text = other2_nick + "的手牌";

            // In a draw only PG_draw_title is shown; the win and fail titles are hidden.
            m_win_Title.SetActive(false);
            m_fail_Title.SetActive(false);
            allGameObjects["PG_draw_title"].SetActive(true);
        }

        else
        {
            allGameObjects["PG_Draw_Group"].SetActive(false);
            allGameObjects["PG_Win_Group"].SetActive(true);

            for (int i = 0; i < m_msgGameEnd.winCardInHandList.Count; i++)
            {
                Card card = GameUtil.getGameDataModule().Game.ConvertCommonCardInfo2Card(m_msgGameEnd.winCardInHandList[i]);
                this.m_InHandList.Add(card);
            }
            for (int i = 0; i < m_msgGameEnd.winCardCaptureList.Count; i++)
            {
                Card card = GameUtil.getGameDataModule().Game.ConvertCommonCardInfo2Card(m_msgGameEnd.winCardCaptureList[i]);
                this.m_InCaptureList.Add(card);
            }

            // The code below reads m_SortKings[0], the first three entries of m_SortInHandCards
            // and the first two captured cards. The winner's report therefore needs at least one
            // king, three sorted hand cards and two captured cards.
            GameLogicUtil.CalculateWinCardCompose(m_InCaptureList, m_InHandList, m_SortKings, m_SortInHandCards);

            UnityEngine.Object prefab_CardInHandPanel = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject),true);

            // 将王显示在手牌区(原需求：王显示在吃牌区)
            CardInHandPanel cardItem3 = new CardInHandPanel();
            cardItem3.Create(m_objCardKingGroup, prefab_CardInHandPanel, 0, this.onCardItemInHandClicked, m_SortKings[0]);
            cardItem3.SetData(m_SortKings[0]);
            m_cardItemKingList.Add(cardItem3);

            for (int i = 0; i < 3; i++)
            {
                Card card = m_SortInHandCards[i];
                CardInHandPanel cardItem = new CardInHandPanel();
                cardItem.Create(m_objCardInHandGroup, prefab_CardInHandPanel, i, this.onCardItemInHandClicked, card);
                cardItem.SetData(card);
                m_cardItemInHandList.Add(cardItem);
            }

            // Captured cards use the CardInCapturePanel prefab, while the king and hand cards use
            // CardInHandPanel.
            UnityEngine.Object prefab_CardInCapturePanel = ResourcesManager.Load("UI/Component/CardInCapturePanel", typeof(GameObject),true);

            // 吃牌只有两张
            for (int i = 0; i < 2; i++)
            {
                // Captured cards are taken from m_InCaptureList in the order the message listed
                // them, not from the sorted lists.
                Card card = m_InCaptureList[i];
                CardInCapturePanel cardItem = new CardInCapturePanel();
                cardItem.Create(m_objCardCaptureGroup, prefab_CardInCapturePanel, i, this.onCardItemCaptureClicked, card);
                cardItem.SetData(card);
                m_cardItemCaptureList.Add(cardItem);
            }

            Player self = GameUtil.getGameDataModule().getSelf();
            // The local player winning shows the win title. For any other winner, the fail title
            // is shown and the winner's nickname is looked up by seat index in PlayerList.
            if (m_msgGameEnd.winnerSeatIndex == self.SeatIndex)
            {
                m_textWinner.text = "你的获胜牌型";
                m_win_Title.SetActive(true);
                m_fail_Title.SetActive(false);
                allGameObjects["PG_draw_title"].SetActive(false);
            }
            else
            {
                string winner = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.winnerSeatIndex].NickName;
                m_textWinner.text = winner + "的获胜牌型";
                m_win_Title.SetActive(false);
                m_fail_Title.SetActive(true);
                allGameObjects["PG_draw_title"].SetActive(false);
            }

        }
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The report closes before the next panel is chosen, so every branch below opens its panel
        // after this one is gone.
        this.CloseThisViewModule();

        // After a competition game, being weeded out or having no next round opens the competition
        // report, and otherwise a next-round event is dispatched. If no result object arrived,
        // nothing further opens.
        if (isEndFromCompetitionGame)
        {
            if (competitionResult != null)
            {
                if (competitionResult.isWeedOut)
                {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CompetitionReportPanelViewModule);
                }
                else if (competitionResult.hasNextRound)
                {
                    GameUtil.DispatchEvent(UIEvent.ViewEvent.Notify_CompetitionNextRound, null);
                }
                else
                {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CompetitionReportPanelViewModule);
                }
            }
            return;
        }

        // Otherwise the game type picks the next panel. Guide mode opens the guide award only when
        // the GuideIsFirstTimeFinished bonus value is above 0; otherwise it opens the hall and
        // dispatches Notify_GuideAwardClosed. Single game opens the settle panel, happy gold mode
        // opens its award panel, and free competition or any other type opens the hall.
        if (GameUtil.getGameDataModule().GameType == GameType.Guidemode)
        {
            if (dicBounds.ContainsKey(PlayerAttributeKey.GuideIsFirstTimeFinished)
                && dicBounds[PlayerAttributeKey.GuideIsFirstTimeFinished].value > 0
               )
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GuideAwardViewModule);
            }
            else
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);

                GameUtil.DispatchEvent(GameLogic.UIEvent.ViewEvent.Notify_GuideAwardClosed,null);
            }
        }
        else if (GameUtil.getGameDataModule().GameType == GameType.GameType_FreeCompetition)
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        }
        else if (GameUtil.getGameDataModule().GameType == GameType.SingleGame)
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SettlePanelViewModule);
        }
        else if (GameUtil.getGameDataModule().GameType == GameType.Goldmode_Happy)
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HappyGameAwardPanelViewModule);
        }
        else
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        }
    }

   

    /// <summary>
    /// Every created card panel is destroyed and the source card lists are emptied, so OnRefresh
    /// always builds from an empty state.
    /// </summary>
    public override void ClearAll()
    {
        m_InHandList.Clear();
        m_InCaptureList.Clear();
        foreach (CardInHandPanel item in m_cardItemKingList)
        {
            item.Destory();
        }
        m_cardItemKingList.Clear();
        foreach (CardInHandPanel item in m_cardItemInHandList)
        {
            item.Destory();
        }
        m_cardItemInHandList.Clear();
        foreach (CardInCapturePanel item in m_cardItemCaptureList)
        {
            item.Destory();
        }
        m_cardItemCaptureList.Clear();
    }

    public void onCardItemInHandClicked(int index, System.Object data)
    {
    }

    public void onCardItemCaptureClicked(int index, System.Object data)
    {
    }
}
