/*
 * Shows the current game's discarded cards as pages of ten card panels, with previous/next paging,
 * close controls and an enlarged view of a clicked card. OnCreate instantiates the panel and wires
 * its buttons once. OnOpen and each page change call Refresh, and OnRefresh destroys the current
 * panels and rebuilds the current page from the game data. The clicked card is kept between
 * onCardItemClicked and onCloseDetailPanel so its sprite can be released when the detail view is
 * dismissed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic;
using LocalModels.LocalModel;
using NetMessageCommon;
using UnityEngine;
using ViewModules;
using UnityEngine.UI;
using ViewModules.ViewCommon;
using CommonDll;

public class RubbishCardPanelViewModule : ViewModule
{
    /// <summary>
    /// Card panels of the page on screen; ClearAll destroys and empties them before each rebuild.
    /// </summary>
    private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();

    /// <summary>
    /// One-based page index; reset to 1 on close so the view reopens at the first page.
    /// </summary>
    private int m_curPage = 1;
    private int m_maxPage;
    private GameObject m_objCardGroup;
    private GameObject m_objNextButton;
    private GameObject m_objPreviousButton;

    private GameObject m_objDetailCard;
    private GameObject m_objDetailCardPanel;
    
    private GameObject m_Mask;

    /// <summary>
    /// Card in the detail view; onCloseDetailPanel uses its template path to unload the sprite
    /// loaded on click.
    /// </summary>
    private Card m_clickedCard;

    readonly int MAX_CARD_PER_PAGE = 10;

    public override string OnGetModuleName()
    {
        return ViewModuleName.RubbishCardPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        var gameObject = ResourcesManager.Load("UI/RubbishCardPanel", typeof(GameObject)) as GameObject;
        var obj = GameObject.Instantiate(gameObject) as GameObject;

        var allGameObjects = ViewTools.collectAllGameObjects(obj);
        m_objCardGroup = allGameObjects["PG_CardGroup"];
        m_objPreviousButton = allGameObjects["PG_PreviousPage"];
        m_objNextButton = allGameObjects["PG_NextPage"];

        m_objDetailCard = allGameObjects["PG_DetailCardImg"];
        m_objDetailCardPanel = allGameObjects["PG_DetailCardPanel"];
        
        m_Mask = allGameObjects["PG_Mask"];

        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], onButtonClose);
        
        ViewTools.subscribeButtonEvent(m_objDetailCardPanel, onCloseDetailPanel);
        ViewTools.subscribeButtonEvent(m_objDetailCard, onCloseDetailPanel);
        ViewTools.subscribeButtonEvent(m_Mask,onButtonClose);

        return obj;
    }

    public override void OnOpen()
    {
        this.Refresh();
    }

    public override void OnClose()
    {
        m_objCardGroup = null;
        m_objPreviousButton = null;
        m_objNextButton = null;
        this.m_curPage = 1;
        this.ClearAll();
    }

    public override void OnRefresh()
    {
        this.ClearAll();
        var game = GameUtil.getGameDataModule().Game;
        var rubbishCardList = game.CardsRubbish;

        // The page count is recomputed on every rebuild, and onButtonNext clamps against it.
        CalucateMaxPage(rubbishCardList.Count);

        var cardTemplate = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof (GameObject)) as GameObject;

        // Example: 23 cards on page 3 give start 20, and the loop stops at min(30, 23) = 23, so
        // three cards show.
        var startIndex = (m_curPage - 1)*MAX_CARD_PER_PAGE;
        for (int i = startIndex; i < Math.Min(startIndex + MAX_CARD_PER_PAGE, rubbishCardList.Count); i++) // 创建卡牌
        {
            var cardObject = new CardInHandPanel();
            cardObject.Create(m_objCardGroup, cardTemplate, i, onCardItemClicked, rubbishCardList[i]);
            cardObject.SetData(rubbishCardList[i]);
            m_cardItemList.Add(cardObject);
        }
    }

    private void CalucateMaxPage(int cardCount)
    {
        // Ceiling division by the page size: 23 cards give 2.3, rounded up to 3 pages; 0 cards
        // give 0, raised to 1 below so an empty pile still has a page.
        m_maxPage = (int)Math.Ceiling((float)cardCount / MAX_CARD_PER_PAGE);

        if(m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }
    
    public override void ClearAll()
    {
        foreach (var cardInHandPanel in m_cardItemList)
        {
            cardInHandPanel.Destory();
        }
        m_cardItemList.Clear();
    }

    public void onCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        var image = m_objDetailCard.GetComponent<Image>();

        if (image.sprite != null)
        {
            // Releases the resource loaded in onCardItemClicked by its path-and-type key, destroys
            // the copy assigned to the image, then asks Unity to free assets no longer referenced.
            ResourcesManager.Unload(m_clickedCard.Template.CardDetailInHandFaceResPathForUI + "_typeof_" + typeof (Sprite));
            UnityEngine.Object.Destroy(image.sprite);
            image.sprite = null;

            Resources.UnloadUnusedAssets();
        }
        
        m_objDetailCardPanel.SetActive(false);
    }

    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan");

        LogUtil.Info("click CardInHandPanel. index = " + index);

        m_clickedCard = (Card) data;

        var cardImgSprite = ResourcesManager.Load(m_clickedCard.Template.CardDetailInHandFaceResPathForUI, typeof (Sprite)) as Sprite;
        // The image gets its own instantiated copy, which onCloseDetailPanel destroys separately
        // from unloading the resource.
        m_objDetailCard.GetComponent<Image>().sprite = (Sprite)GameObject.Instantiate(cardImgSprite);

        var anim = m_objDetailCard.GetComponent<Animation>();
        anim.Play(anim.clip.name);

        m_objDetailCardPanel.SetActive(true);
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // From page 1 the page drops to 0, is reset to 1 and nothing is rebuilt; otherwise the
        // previous page is shown.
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
        GameUtil.PlaySound("UI/U02_anniu");
        // On page 3 of 3 the page goes to 4, is set back to 3 and nothing is rebuilt.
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

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/A14_shezhi2");
        CloseThisViewModule();
    }
}
