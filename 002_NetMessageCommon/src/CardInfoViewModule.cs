/*
 * Builds the card reference screen. OnCreate instantiates the panel prefab, looks up its named
 * children and binds every button. It also fills m_allCards with one Card per template from the
 * local card model, sorted by attack. OnRefresh filters that list by the selected camp, skips
 * private cards, works out the page count and creates up to twelve CardInHandPanel items for the
 * current page. Camp and paging buttons change m_selectCampType or m_curPage and call Refresh, and
 * toggleViewMode switches between the card list, the card-type panel and the win-condition panel.
 * Clicking a card shows its detail image until either detail object is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameLogic;
using System;
using UnityEngine.Events;
using ViewModules.ViewCommon;

/// <summary>
/// 卡牌资料页
/// </summary>
internal class CardInfoViewModule : ViewModule
{

    /// <summary>
    /// Page size, used both by CalucateMaxPage and by the slice OnRefresh takes from the filtered
    /// list.
    /// </summary>
    private readonly int MAX_CARD_PER_PAGE = 12;

    /// <summary>
    /// 所有卡牌
    /// </summary>
    private List<Card> m_allCards = new List<Card>();

    /// <summary>
    /// 最大页
    /// </summary>
    private int m_maxPage;

    /// <summary>
    /// 卡牌列表
    /// </summary>
    private GameObject m_objCardGroup;

    /// <summary>
    /// 胜利条件卡牌资料页
    /// </summary>
    private GameObject m_WinConditionPanel;

    /// <summary>
    /// 卡牌类型页
    /// </summary>
    private GameObject m_CardStructInfoPanel;

    /// <summary>
    /// 下一页
    /// </summary>
    private GameObject m_objNextButton;

    /// <summary>
    /// 前一页
    /// </summary>
    private GameObject m_objPreviousButton;

    /// <summary>
    /// 魏阵营
    /// </summary>
    private GameObject m_objWeiCampButton;

    /// <summary>
    /// 蜀阵营
    /// </summary>
    private GameObject m_objShuCampButton;

    /// <summary>
    /// 吴阵营
    /// </summary>
    private GameObject m_objWuCampButton;

    /// <summary>
    /// 汉阵营
    /// </summary>
    private GameObject m_objHanCampButton;

    /// <summary>
    /// 卡牌详情面板
    /// </summary>
    private GameObject m_objDetailCardPanel;

    /// <summary>
    /// 卡牌详情
    /// </summary>
    private GameObject m_objDetailCard;

    /// <summary>
    /// 当前页
    /// </summary>
    private int m_curPage = 1;

    /// <summary>
    /// 显示卡牌列表
    /// </summary>
    private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();

    /// <summary>
    /// 当前阵营
    /// </summary>
    private int m_selectCampType = 1;

    /// <summary>
    /// Filled in OnRefresh from the account's Diamond and Gold attributes; m_textGold is the Text
    /// on the PG_FoodCount object.
    /// </summary>
    private UnityEngine.UI.Text m_textGold;
    private UnityEngine.UI.Text m_textDiamond;

    /// <summary>
    /// Card last shown in the detail panel. onCloseDetailPanel reads its template path to unload
    /// the sprite, so it must be set whenever the detail image holds a sprite.
    /// </summary>
    private Card m_clickedCard = null;

    public CardInfoViewModule() : base()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.CardInfoViewModule;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {

    }

    /// <summary>
    /// No events are subscribed, so this screen redraws only when OnOpen or its own buttons call
    /// Refresh.
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {

    }

    /// <summary>
    /// 创建卡牌资料页
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////	
    public override GameObject OnCreate()
    {
        // 初始化面板
        UnityEngine.Object uiPrefab = ResourcesManager.Load("UI/CardInfoPanel", typeof(GameObject), true);
        // collectAllGameObjects maps child names to objects, and every field below is fetched by
        // its PG_ name from that map.
        GameObject uiPanel = UnityEngine.Object.Instantiate(uiPrefab) as GameObject;
        var panelGoDict = ViewTools.collectAllGameObjects(uiPanel);

        m_objCardGroup = panelGoDict["PG_CardGroup"];
        m_WinConditionPanel = panelGoDict["PG_WinConditionPanel"];
        m_CardStructInfoPanel = panelGoDict["PG_CardStructInfoPanel"];
        m_objPreviousButton = panelGoDict["PG_PreviousPage"];
        m_objNextButton = panelGoDict["PG_NextPage"];
        m_objWeiCampButton = panelGoDict["PG_WeiCampBtn"];
        m_objShuCampButton = panelGoDict["PG_ShuCampBtn"];
        m_objWuCampButton = panelGoDict["PG_WuCampBtn"];
        m_objHanCampButton = panelGoDict["PG_HanCampBtn"];
        m_objDetailCardPanel = panelGoDict["PG_DetailCardPanel"];
        m_objDetailCard = panelGoDict["PG_DetailCardImg"];

        // These two texts are written on every OnRefresh, so the balances shown follow the account
        // data at the last redraw.
        m_textDiamond = panelGoDict["PG_DiamondCount"].GetComponent<UnityEngine.UI.Text>();
        m_textGold = panelGoDict["PG_FoodCount"].GetComponent<UnityEngine.UI.Text>();

        // 购买粮食
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ChargeFoodBtn"], OnChargeFoodBtnClick);
        // The money button dispatches LC_SHOW_SHOP_VIEW with argument 2 and the food button with
        // 1; the handlers pass these values on unchanged.
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ChargeMoneyBtn"], OnChargeGoldBtnClick);

        // 上一页
        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);

        // 下一页
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);

        // 返回
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ReturnBtn"], onButtonClose);

        // 魏阵营
        ViewTools.subscribeButtonEvent(panelGoDict["PG_WeiCampBtn"], onWeiCampClick);

        // 蜀阵营
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ShuCampBtn"], onShuCampClick);

        // 吴阵营
        ViewTools.subscribeButtonEvent(panelGoDict["PG_WuCampBtn"], onWuCampClick);

        // 汉阵营
        ViewTools.subscribeButtonEvent(panelGoDict["PG_HanCampBtn"], onHanCampClick);

        // 胜利条件
        ViewTools.subscribeButtonEvent(panelGoDict["PG_WinConditionBtn"], onWinConditionBtnClick);

        // 卡牌类型
        ViewTools.subscribeButtonEvent(panelGoDict["PG_CardStructBtn"], onCardStructBtnClick);

        // Clicking either the dimmed detail panel or the enlarged card image closes the detail
        // view.
        ViewTools.subscribeButtonEvent(m_objDetailCardPanel, onCloseDetailPanel);
        ViewTools.subscribeButtonEvent(m_objDetailCard, onCloseDetailPanel);

        // Each Card built here carries only TemplateId; its Template is read later by the sort and
        // by the camp filter in OnRefresh.
        List<LocalModels.Bean.Card_Card> cards = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();
        foreach (LocalModels.Bean.Card_Card c in cards)
        {
            Card newCard = new Card();
            newCard.TemplateId = c.Id;
            m_allCards.Add(newCard);
        }

        // Sorts by ascending attack: comparing ATK 3 with ATK 5 returns -2, so the 3-attack card
        // comes first. List.Sort is not stable, so cards with equal attack have no fixed order.
        m_allCards.Sort(delegate (Card p, Card q)
        {
            return p.Template.ATK - q.Template.ATK;
        });

        return uiPanel;
    }

    public override void OnOpen()
    {
        // Opening always returns to list mode but keeps the last camp and page, since neither is
        // reset here.
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);

        Refresh();
    }

    public override void OnClose()
    {
        // Empties the card list built in OnCreate and destroys the items on screen before the card
        // group reference is dropped.
        m_allCards.Clear();

        ClearAll();

        m_objCardGroup = null;
    }

    public override void OnRefresh()
    {
        // Destroys the previous page's items first, so each redraw shows only the current slice.
        ClearAll();

        m_textDiamond.text = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Diamond].ToString();
        m_textGold.text = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Gold].ToString();

        // Only non-private cards of the selected camp are listed, and the page count comes from
        // this filtered count, not from m_allCards.
        List<Card> displayCards = m_allCards.FindAll(p => p.Template.Camp == m_selectCampType && p.Template.PrivateCard == false);
        CalucateMaxPage(displayCards.Count);

        var cardObj = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), true);
        // For page 3 with 25 matching cards, startIndex is 24 and the loop stops at Math.Min(36,
        // 25) = 25, so one card is shown. i indexes displayCards and is also passed to the item as
        // its index.
        int startIndex = (m_curPage - 1) * MAX_CARD_PER_PAGE;
        for (int i = startIndex; i < Math.Min(startIndex + MAX_CARD_PER_PAGE, displayCards.Count); i++)
        {
            var cardItem = new CardInHandPanel();
            // The card is passed as the item's click data, which onCardItemClicked casts back to
            // Card.
            cardItem.Create(m_objCardGroup, cardObj, i, onCardItemClicked, displayCards[i]);
            cardItem.SetData(displayCards[i]);
            m_cardItemList.Add(cardItem);
        }
    }

    /// <summary>
    /// 计算最大页数
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////
    private void CalucateMaxPage(int cardCount)
    {
        // 25 cards give ceil(25 / 12) = 3 pages. 0 cards give 0, which is raised to 1 so paging
        // always has a valid page.
        m_maxPage = (int)Math.Ceiling((float)cardCount / (float)MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    public override void ClearAll()
    {
        foreach (var item in m_cardItemList)
        {
            // Each item destroys its own objects before the list itself is cleared.
            item.Destory();
        }
        m_cardItemList.Clear();
    }

    /// <summary>
    /// 卡牌点击
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////
    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan", false);

        LogUtil.Info("click CardInHandPanel. index = " + index);

        // The sprite shown is an Instantiate copy of the loaded asset; onCloseDetailPanel later
        // destroys that copy and unloads the asset.
        m_clickedCard = (Card)data;
        Sprite uiSprite = (Sprite)ResourcesManager.Load(m_clickedCard.Template.CardDetailInHandFaceResPathForUI, typeof(Sprite), true);
        m_objDetailCard.GetComponent<Image>().sprite = UnityEngine.Object.Instantiate<Sprite>(uiSprite);
        Animation anim = m_objDetailCard.GetComponent<Animation>();
        // Replays the Animation component's default clip each time a card is opened.
        anim.Play(anim.clip.name);
        m_objDetailCardPanel.SetActive(true);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////   
    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // On page 1 the decrement reaches 0, is clamped back to 1 and no refresh happens;
        // otherwise the previous page is drawn.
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

    /// <summary>
    /// 下一页
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Mirrors onButtonPrevious: going past m_maxPage is clamped back without a refresh.
        // m_maxPage is the value from the latest OnRefresh.
        m_curPage++;
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
        }
        else
        {
            Refresh();
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////
    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Closes this screen and then opens the hall view in its place.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }

    /// <summary>
    /// 魏阵营
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onWeiCampClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Each camp handler forces list mode, switches camp and restarts at page 1 before
        // refreshing; the Shu, Wu and Han handlers repeat these steps.
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);

        m_selectCampType = (int)NetMessageCommon.CampType.Wei;

        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// 蜀阵营
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onShuCampClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        toggleViewMode(CardInfoPanelShowMode.ShowCardList);

        m_selectCampType = (int)NetMessageCommon.CampType.Shu;

        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// 吴阵营
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onWuCampClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        toggleViewMode(CardInfoPanelShowMode.ShowCardList);

        m_selectCampType = (int)NetMessageCommon.CampType.Wu;

        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// 汉阵营
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onHanCampClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        toggleViewMode(CardInfoPanelShowMode.ShowCardList);

        m_selectCampType = (int)NetMessageCommon.CampType.Han;

        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// 卡牌类型
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onCardStructBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Only swaps panels; the card items stay in place under the now hidden card group.
        toggleViewMode(CardInfoPanelShowMode.ShowCardStruct);
    }

    /// <summary>
    /// 胜利条件
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////    
    public void onWinConditionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        toggleViewMode(CardInfoPanelShowMode.ShowWinCondition);
    }

    public void onCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        Image image = m_objDetailCard.GetComponent<Image>();
        // Runs only when a sprite is shown, so a second close does not unload again. The unload
        // key is built from the template path, "_typeof_" and the Sprite type name. The copied
        // sprite is then destroyed and unused assets are released.
        if (image.sprite != null)
        {
            ResourcesManager.Unload(m_clickedCard.Template.CardDetailInHandFaceResPathForUI + "_typeof_" + typeof(Sprite).ToString());
            GameObject.Destroy(image.sprite);
            image.sprite = null;
            Resources.UnloadUnusedAssets();
        }

        // The panel is hidden even when no sprite was set.
        m_objDetailCardPanel.SetActive(false);
    }

    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        GameUtil.DispatchEvent(
                    EventId.LC_SHOW_SHOP_VIEW,
                    2
                );
    }

    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        GameUtil.DispatchEvent(
                    EventId.LC_SHOW_SHOP_VIEW,
                    1
                );
    }

    /// <summary>
    /// 显示模式
    /// </summary>
    private void toggleViewMode(CardInfoPanelShowMode mode)
    {
        // All five objects are hidden first so that only the chosen mode's objects end up visible.
        // The paging buttons appear only in list mode, and a mode not matched below leaves
        // everything hidden.
        m_objCardGroup.SetActive(false);
        m_WinConditionPanel.SetActive(false);
        m_CardStructInfoPanel.SetActive(false);
        m_objNextButton.SetActive(false);
        m_objPreviousButton.SetActive(false);

        switch (mode)
        {
            case CardInfoPanelShowMode.ShowCardList:
                m_objCardGroup.SetActive(true);
                m_objNextButton.SetActive(true);
                m_objPreviousButton.SetActive(true);
                break;
            case CardInfoPanelShowMode.ShowCardStruct:
                m_CardStructInfoPanel.SetActive(true);
                break;
            case CardInfoPanelShowMode.ShowWinCondition:
                m_WinConditionPanel.SetActive(true);
                break;
        }
    }
}
