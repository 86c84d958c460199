/*
 * Shows the player's account page: profile and currency text, win statistics, the attack cards the
 * player owns three per page, and the card set as the default to play. OnCreate instantiates the
 * prefab and caches its named children. OnOpen, the server answers and the page arrows all redraw
 * through Refresh, and OnRefresh rebuilds every field from the account data module. Clicking a
 * card stores it in m_clickedCard and opens a detail panel whose set and cancel buttons send
 * CGUsePrivateCard. m_PrivateCards changes only when the server's answer arrives, after which the
 * page redraws.
 */
using UnityEngine;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using System.Collections.Generic;
using GameLogic;
using System;

internal class AccountInfoPanel : ViewModule
{
    private Text m_txtUserName;
    private Text m_txtID;
    private Text m_txtPlayerName;
    private Text m_txtPositionName;
    private Text m_txtLevel;
    private Text m_txtScore;
    private Text m_txtFood;
    private Text m_txtCoin;
    private Text m_txtHuDou;
    private Text m_txtWinStat;
    private Text m_txtRecord;
    private Text m_txtWinStreak;
    private Text m_textGold;
    private Text m_textDiamond;

    private GameObject m_objHeadIcon;
    private GameObject m_NoCardMsg;
    private GameObject m_CardGroup;

    private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();

    private GameObject m_CardDetailPanel;
    private GameObject m_DetailCard;
    private GameObject m_CancelUseCardBtn;
    private GameObject m_SetUseCardBtn;
    private GameObject m_CardLeftArrawBtn;
    private GameObject m_CardRightArrawBtn;
    private GameObject m_DefaultCardMsg;

    /// <summary>
    /// Template ids of the chosen cards; each server answer overwrites this list, and only index 0
    /// is shown as the default card.
    /// </summary>
    private List<int> m_PrivateCards = new List<int>(); // 设置出战卡牌

    /// <summary>
    /// Page count from the last card rebuild; m_curPage is 1-based, so page 1 shows item indexes 0
    /// to 2.
    /// </summary>
    private int m_maxPage = 0;
    private int m_curPage = 1;

    readonly int MAX_CARD_PER_PAGE = 3;

    /// <summary>
    /// Card behind the open detail panel; it is set on card click and read by the set, cancel and
    /// close handlers.
    /// </summary>
    private Card m_clickedCard;

    public override string OnGetModuleName()
    {
        return ViewModuleName.AccountInfoPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Both server messages rewrite m_PrivateCards and then redraw the page.
        eventSystem.subscribeEvent(netMessageCommon.SC_ANSWER_USE_PRIVATE_CARD, this);
        eventSystem.subscribeEvent(netMessageCommon.SC_RESPONSE_ACCOUNTINFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            // The answer replaces the whole list with the single returned id, or empties it for a
            // removal.
            case netMessageCommon.SC_ANSWER_USE_PRIVATE_CARD:
                GCUsePrivateCard answerMsg = eventObject.m_eventData as GCUsePrivateCard;
                m_PrivateCards.Clear();
                if (!answerMsg.isRemove)
                {
                    m_PrivateCards.Add(answerMsg.privateCardId);
                }
                {
                    Refresh();
                }
                break;

            case netMessageCommon.SC_RESPONSE_ACCOUNTINFO:
                GCAccountInfo accountInfo = eventObject.m_eventData as GCAccountInfo;
                // Clearing first makes the server's list replace the local one rather than add to
                // it.
                m_PrivateCards.Clear();
                m_PrivateCards.AddRange(accountInfo.usePrivateCardTemplateIds);
                {
                    Refresh();
                }
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object prefab = ResourcesManager.Load("UI/AccountInfoPanel", typeof(GameObject));
        GameObject go = (GameObject)GameObject.Instantiate(prefab);

        // Every child name looked up below has to exist in the prefab.
        var allGameObjects = ViewTools.collectAllGameObjects(go);

        m_txtUserName = allGameObjects["PG_UserName"].GetComponent<Text>();
        m_txtID = allGameObjects["PG_ID"].GetComponent<Text>();
        m_txtPlayerName = allGameObjects["PG_PlayerName"].GetComponent<Text>();
        m_txtPositionName = allGameObjects["PG_PositionName"].GetComponent<Text>();
        m_txtLevel = allGameObjects["PG_Level"].GetComponent<Text>();
        m_txtScore = allGameObjects["PG_Score"].GetComponent<Text>();
        m_txtFood = allGameObjects["PG_Food"].GetComponent<Text>();
        m_txtCoin = allGameObjects["PG_Coin"].GetComponent<Text>();
        m_txtHuDou = allGameObjects["PG_HuDou"].GetComponent<Text>();
        m_txtWinStat = allGameObjects["PG_WinStat"].GetComponent<Text>();
        m_txtRecord = allGameObjects["PG_Record"].GetComponent<Text>();
        m_txtWinStreak = allGameObjects["PG_WinStreak"].GetComponent<Text>();

        m_CardDetailPanel = allGameObjects["PG_CardDetailPanel"];
        m_DetailCard = allGameObjects["PG_DetailCard"];
        m_CancelUseCardBtn = allGameObjects["PG_CancelUseCard"];
        m_SetUseCardBtn = allGameObjects["PG_SetlUseCard"];
        m_DefaultCardMsg = allGameObjects["PG_DefaultCardMsg"];
        m_CardLeftArrawBtn = allGameObjects["PG_CardLeftArrawBtn"];
        m_CardRightArrawBtn = allGameObjects["PG_CardRightArrawBtn"];


        m_textDiamond = allGameObjects["PG_DiamondCount"].GetComponent<Text>();
        // m_textGold is bound to PG_FoodCount and, in OnRefresh, shows the Gold attribute, while
        // m_textDiamond shows Diamond.
        m_textGold = allGameObjects["PG_FoodCount"].GetComponent<Text>();
        m_objHeadIcon = allGameObjects["PG_HeadIcon"];
        m_NoCardMsg = allGameObjects["PG_NoCardMsg"];
        m_CardGroup = allGameObjects["PG_CardGroup"];

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ReturnBtn"], onButtonClose);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_RankingBtn"], onShowRanking);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ChargeFoodBtn"], OnChargeFoodBtnClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ChargeMoneyBtn"], OnChargeGoldBtnClick);

        ViewTools.subscribeButtonEvent(m_CancelUseCardBtn, onButtonCancelUseCard);
        ViewTools.subscribeButtonEvent(m_SetUseCardBtn, onButtonSetUseCard);
        ViewTools.subscribeButtonEvent(m_CardDetailPanel, onCloseDetailPanel);
        ViewTools.subscribeButtonEvent(m_DetailCard, onCloseDetailPanel);

        ViewTools.subscribeButtonEvent(m_CardLeftArrawBtn, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_CardRightArrawBtn, onButtonNext);

        return go;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        // Destroys the spawned card items, so a later open starts from an empty row.
        ClearAll();
    }

    public override void OnRefresh()
    {
        AccountDataModule accountModule = GameUtil.getAccountDataModule();
        SetHeadIcon(accountModule.HeadIconId);
        m_txtUserName.text = accountModule.UserName;
        m_txtID.text = accountModule.UserId.ToString();
        m_txtPlayerName.text = GameUtil.getAccountDataModule().NickName;
        m_txtPositionName.text = accountModule.CurGradeTemplate.Title;
        m_txtLevel.text = accountModule.CurGradeTemplate.Grade.ToString();
        m_txtScore.text = accountModule.PlayerAttribute[PlayerAttributeKey.Experience].ToString();
        m_txtFood.text = accountModule.PlayerAttribute[PlayerAttributeKey.Diamond].ToString();
        m_txtCoin.text = accountModule.PlayerAttribute[PlayerAttributeKey.Gold].ToString();
        m_txtHuDou.text = accountModule.PlayerAttribute[PlayerAttributeKey.HUDOU].ToString();

        // Games played is wins plus losses plus draws; with zero games the rate is set to 0
        // instead of dividing.
        long gameCount = accountModule.PlayerAttribute[PlayerAttributeKey.WINCOUNT] + accountModule.PlayerAttribute[PlayerAttributeKey.FAILCOUNT] + accountModule.PlayerAttribute[PlayerAttributeKey.DRAWCOUNT];
        float winRate = gameCount != 0 ? ((float)accountModule.PlayerAttribute[PlayerAttributeKey.WINCOUNT]) / gameCount : 0;
        // Floor drops the fraction: 3 wins in 4 games gives 0.75 and "75% ", while 1 win in 3
        // games gives 33.33 and "33% ".
        m_txtWinStat.text = (UnityEngine.Mathf.Floor(winRate * 100)).ToString() + "% ";
        m_txtRecord.text = "胜" + accountModule.PlayerAttribute[PlayerAttributeKey.WINCOUNT]
                            + " 负" + accountModule.PlayerAttribute[PlayerAttributeKey.FAILCOUNT]
                            + " 平" + accountModule.PlayerAttribute[PlayerAttributeKey.DRAWCOUNT];
        m_txtWinStreak.text = "单机赛" + accountModule.GameTypeWinStreakCount[GameType.SingleGame] +
            "   玩家赛" + accountModule.GameTypeWinStreakCount[GameType.Pvp];

        m_textDiamond.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond].ToString();
        m_textGold.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold].ToString();

        // Collects one item template per owned item whose template type is AttackCard, so two
        // ItemInfo entries with the same template give two cards.
        List<Item_Item> itemList = new List<Item_Item>();
        List<ItemInfo> mList = GameUtil.getAccountDataModule().ItemInfos;
        foreach (ItemInfo info in mList)
        {
            var templateInfo = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(info.ItemTemplateId);
            if (templateInfo.ItemType == (int)ItemType.AttackCard)
            {
                itemList.Add(templateInfo);
            }
        }

        if (itemList.Count > 0)
        {
            m_NoCardMsg.SetActive(false);
            // Old card items are destroyed before the current page is built, so pages do not stack
            // up.
            ClearAll();

            CalucateMaxPage(itemList.Count);

            UnityEngine.Object cardPanelPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject));

            // Start index of the page: on page 2 it is 3, and with 5 cards the loop shows indexes
            // 3 and 4.
            int fromCount = (m_curPage - 1) * MAX_CARD_PER_PAGE;
            for (int i = fromCount; i < System.Math.Min(fromCount + MAX_CARD_PER_PAGE, itemList.Count); i++)
            {
                CardInHandPanel cardItem = new CardInHandPanel();
                Card card = new Card();
                // The card's template id comes from the first effect parameter of the item
                // template, not from the item template id itself.
                card.TemplateId = itemList[i].EffectParams[0];
                // The click callback receives the absolute index i, not the position on the page.
                cardItem.Create(m_CardGroup, cardPanelPrefab, i, onCardItemClicked, card);
                cardItem.SetData(card);

                m_cardItemList.Add(cardItem);
            }
        }
        else
        {
            m_NoCardMsg.SetActive(true);
        }

        {
            // Only the first chosen card is named, and the text is hidden when no card is chosen.
            if (m_PrivateCards.Count > 0)
            {
                m_DefaultCardMsg.SetActive(true);
                Card card = new Card();
                card.TemplateId = m_PrivateCards[0];
                m_DefaultCardMsg.GetComponent<Text>().text = "默认出场：" + card.Template.Name;
            }
            else
            {
                m_DefaultCardMsg.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rounds up to whole pages with a minimum of one: 7 cards give ceiling(7/3) = 3 pages, and 0
    /// cards give 1.
    /// </summary>
    private void CalucateMaxPage(int cardCount)
    {
        m_maxPage = (int)Math.Ceiling(cardCount * 1.0f / MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    // callbacks -->
    public void onCardItemClicked(int index, System.Object data)
    {
        // data is the Card that OnRefresh passed to CardInHandPanel.Create.
        GameUtil.PlaySound("UI/xuanpaikan", false);
        m_clickedCard = (Card)data;

        Sprite skin = (Sprite)ResourcesManager.Load(m_clickedCard.Template.CardDetailInHandFaceResPathForUI, typeof(Sprite));
        // An instantiated copy of the loaded sprite is shown, and onCloseDetailPanel destroys that
        // copy when the panel closes.
        m_DetailCard.GetComponent<Image>().sprite = GameObject.Instantiate(skin);

        List<int> tList = m_PrivateCards.FindAll((p) =>
        {
            return p == m_clickedCard.TemplateId;
        });
        // Shows Cancel when the card is already chosen and Set otherwise, so only one of the two
        // buttons is active.
        if (tList.Count > 0)
        {
            m_CancelUseCardBtn.SetActive(true);
            m_SetUseCardBtn.SetActive(false);
        }
        else
        {
            m_CancelUseCardBtn.SetActive(false);
            m_SetUseCardBtn.SetActive(true);
        }

        m_CardDetailPanel.SetActive(true);
    }
    // <-- callbacks

    // handlers -->
    public override void ClearAll()
    {
        // Each panel is destroyed before the list is emptied, so no spawned object is left without
        // a reference here.
        foreach (var item in m_cardItemList)
        {
            item.Destory();
        }
        m_cardItemList.Clear();
    }
    // <-- handlers

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
        // Leaving this page opens the hall view right after this one closes.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }
    public void onShowRanking()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RankingPanelViewModule);
    }
    public void onButtonCancelUseCard()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Only sends the removal request; the local list and the default text change when
        // SC_ANSWER_USE_PRIVATE_CARD comes back.
        CGUsePrivateCard msg = new CGUsePrivateCard();
        msg.isRemove = true;
        msg.privateCardId = m_clickedCard.TemplateId;
        msg.userName = GameUtil.getAccountDataModule().UserName;
        GameUtil.sendMessage(msg);
        onCloseDetailPanel();
    }

    public void onButtonSetUseCard()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Same request as cancel but with isRemove false; the answer then replaces the chosen list
        // with the single id it returns.
        CGUsePrivateCard msg = new CGUsePrivateCard();
        msg.isRemove = false;
        msg.privateCardId = m_clickedCard.TemplateId;
        msg.userName = GameUtil.getAccountDataModule().UserName;
        GameUtil.sendMessage(msg);
        onCloseDetailPanel();
    }

    public void SetHeadIcon(int index)
    {
        // Loads the sprite at "UI/HeadIcon/" plus the index, so icon id 3 reads "UI/HeadIcon/3",
        // through Resources directly rather than ResourcesManager.
        var iconSprite = (Sprite)Resources.Load(string.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        m_objHeadIcon.GetComponent<Image>().sprite = iconSprite;
    }

    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Both charge buttons raise SHOW_SHOP_VIEW and differ only in the argument passed with it.
        GameUtil.DispatchEvent(netMessageCommon.SHOW_SHOP_VIEW, 2);
    }

    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        GameUtil.DispatchEvent(netMessageCommon.SHOW_SHOP_VIEW, 1);
    }

    public void onCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Image skin = m_DetailCard.GetComponent<Image>();
        // Release runs only when a sprite is shown: the manager entry is unloaded under the key
        // path + "_typeof_" + the Sprite type name, the displayed copy is destroyed, and unused
        // assets are unloaded.
        if (skin.sprite != null)
        {
            ResourcesManager.Unload(m_clickedCard.Template.CardDetailInHandFaceResPathForUI + "_typeof_" + typeof(Sprite));
            UnityEngine.Object.Destroy(skin.sprite);
            skin.sprite = null;
            Resources.UnloadUnusedAssets();
        }

        m_CardDetailPanel.SetActive(false);
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // On page 1 the decrement is undone and nothing redraws; otherwise the previous page is
        // rebuilt.
        m_curPage--;
        if (m_curPage < 1)
        {
            m_curPage = 1;
        }
        else
        {
            Refresh();
        }
    }

    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Past the last page the counter goes back to m_maxPage, and never below 1, without a
        // redraw; with 3 pages, Next on page 3 stays on page 3.
        m_curPage++;
        if (m_curPage > m_maxPage)
        {
            m_curPage = Math.Max(m_maxPage, 1);
        }
        else
        {
            Refresh();
        }
    }
}
