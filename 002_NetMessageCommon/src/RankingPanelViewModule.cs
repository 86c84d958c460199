/*
 * Shows a paged leaderboard with score, gold and winning-rate tabs. Opening the panel or switching
 * tab sets currentMode, resets to page 1 and requests up to MAX_COUNT entries.
 * serverDataRetrieving stays true until the list-data event clears it, and until then no rows are
 * drawn. OnRefresh sets the tab highlight and column headers, then rebuilds at most six rows for
 * the current page from a copy of the sorted account list. That copy always holds the local
 * player, added when the server list leaves them out. The prev and next buttons change pages and
 * are hidden at the first and last page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetMessageCommon;
using ViewModules.ViewCommon;

/// <summary>
/// 排行榜界面
/// </summary>
public class RankingPanelViewModule : ViewModule
{
    //每页最大显示记录数：这个值是 UI接口设计参数，UI固定格式
    readonly int MAX_CARD_PER_PAGE = 6;

    //最大显示排行数：服务端接口设计参数，决定了最大显示多少条排行信息
    const int MAX_COUNT = 30;

    /// <summary>
    /// One-based page number, reset to 1 on every new request.
    /// </summary>
    private int m_curPage = 1;
    /// <summary>
    /// Set by CalucateMaxPage from the list size and never below 1.
    /// </summary>
    private int m_maxPage;

    /// <summary>
    /// True from the request until the list-data event; while true, showRankingList draws no rows.
    /// </summary>
    private bool serverDataRetrieving = false;
    /// <summary>
    /// Tells each row whether the local user came from the server list or was added locally.
    /// </summary>
    private bool selfInRange = false;

    #region 界面组件

    private GameObject m_Close_Mask;
    private GameObject m_CloseBtn;

    private GameObject m_Tab_Score_BackImg;
    private GameObject m_Tab_Score_Btn;

    private GameObject m_Tab_Gold_BackImg;
    private GameObject m_Tab_Gold_Btn;

    private GameObject m_Tab_Exp_BackImg;
    private GameObject m_Tab_Exp_Btn;

    private GameObject m_ColumnNameArea;

    private GameObject m_ListContainer;
    private GameObject m_PrevButton;
    private GameObject m_NextButton;

    private List<RankingRowPanel> m_RankingRowList = new List<RankingRowPanel>();

    /// <summary>
    /// setColumnNames writes element i into child i of m_ColumnNameArea, so that area needs at
    /// least five children.
    /// </summary>
    private string[] ColumnNames_Score = { "名次", "用户数字ID", "昵称", "官职", "积分" };
    private string[] ColumnNames_Gold = { "名次", "用户数字ID", "昵称", "金币", "军粮" };
    private string[] ColumnNames_Exp = { "名次", "用户数字ID", "昵称", "对战局数", "胜率" };

    #endregion

    /// <summary>
    /// Chooses the tab highlight, the headers, the row type and the sort mode sent in the request.
    /// </summary>
    private NetMessageCommon.RankingSortType currentMode;

    public RankingPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.RankingPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventDef.UI_EVENT_ROOM_SELECT_LISTDATA_OK, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventDef.UI_EVENT_ROOM_SELECT_LISTDATA_OK:
                {
                    // The flag is cleared before Refresh so that showRankingList draws the data
                    // that just arrived.
                    serverDataRetrieving = false;
                    Refresh();
                }
                break;
            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object o = ResourcesManager.Load("UI/RankingPanel", typeof(GameObject), true);
        GameObject newPanel = (GameObject)GameObject.Instantiate(o);
        Dictionary<string, GameObject> components = ViewTools.collectAllGameObjects(newPanel);

        // Components are looked up by object name, and a missing name makes the dictionary indexer
        // throw.
        m_Close_Mask = components["PG_Close_Mask"];
        m_CloseBtn = components["PG_CloseBtn"];

        m_Tab_Score_BackImg = components["PG_Tab_Score_BackImg"];
        m_Tab_Score_Btn = components["PG_Tab_Score"];
        m_Tab_Gold_BackImg = components["PG_Tab_Gold_BackImg"];
        m_Tab_Gold_Btn = components["PG_Tab_Gold"];
        m_Tab_Exp_BackImg = components["PG_Tab_Exp_BackImg"];
        m_Tab_Exp_Btn = components["PG_Tab_Exp"];

        m_ColumnNameArea = components["PG_ColumnNameArea"];
        m_ListContainer = components["PG_ListContainer"];
        m_PrevButton = components["PG_PrevButton"];
        m_NextButton = components["PG_NextButton"];

        ViewTools.subscribeButtonEvent(m_Close_Mask, onButtonClose,true);
        ViewTools.subscribeButtonEvent(m_CloseBtn, onButtonClose, true);
        ViewTools.subscribeButtonEvent(m_Tab_Score_Btn, onTabBtn1Click, true);
        ViewTools.subscribeButtonEvent(m_Tab_Gold_Btn, onTabBtn2Click, true);
        ViewTools.subscribeButtonEvent(m_Tab_Exp_Btn, onTabBtn3Click, true);
        ViewTools.subscribeButtonEvent(m_PrevButton, onPrevPageBtnClick, true);
        ViewTools.subscribeButtonEvent(m_NextButton, onNextPageBtnClick, true);

        serverDataRetrieving = false;

        return newPanel;
    }

    public override void OnOpen()
    {
        currentMode = RankingSortType.SCORE;
        // The request sets serverDataRetrieving, so this Refresh shows tabs and headers but no
        // rows until the data event arrives.
        getRankingDataFromServer();
        Refresh();
    }

    public override void OnClose()
    {
        ClearAll();
    }

    private void SwitchTabMenuStatus()
    {
        // Known modes turn on one back image and turn off the other two; any other value leaves
        // all three as they are.
        switch (currentMode)
        {
            case RankingSortType.SCORE:
                m_Tab_Score_BackImg.SetActive(true);
                m_Tab_Gold_BackImg.SetActive(false);
                m_Tab_Exp_BackImg.SetActive(false);
                break;
            case RankingSortType.GOLD_TO_PAY:
                m_Tab_Score_BackImg.SetActive(false);
                m_Tab_Gold_BackImg.SetActive(true);
                m_Tab_Exp_BackImg.SetActive(false);
                break;
            case RankingSortType.WINNING_RATE:
                m_Tab_Score_BackImg.SetActive(false);
                m_Tab_Gold_BackImg.SetActive(false);
                m_Tab_Exp_BackImg.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void setColumnNames(string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            m_ColumnNameArea.transform.GetChild(i).GetComponent<UnityEngine.UI.Text>().text = names[i];
        }
    }

    private void showColumnNames()
    {
        switch (currentMode)
        {
            case RankingSortType.SCORE:
                setColumnNames(ColumnNames_Score);
                break;
            case RankingSortType.GOLD_TO_PAY:
                setColumnNames(ColumnNames_Gold);
                break;
            case RankingSortType.WINNING_RATE:
                setColumnNames(ColumnNames_Exp);
                break;
            default:
                break;
        }
    }

    void CalucateMaxPage(int accountInfos)
    {
        // 计算总页数
        m_maxPage = (int)Math.Ceiling((float)accountInfos / (float)MAX_CARD_PER_PAGE);
        // Worked numbers: 13 entries give ceil(13/6) = 3 pages and 30 give 5; an empty list gives
        // 0, which is raised to 1.
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    private void showRankingList()
    {
        // Old rows are removed first, so the list stays empty while data is being fetched.
        ClearAll();
        if (serverDataRetrieving)
            return;

        List<AccountInfoForPublish> tmp = GameUtil.getAccountDataModule().SortedAccountList;
        List<AccountInfoForPublish> res = new List<AccountInfoForPublish>();
        // Rows are built from a copy, so adding the local player never changes the account
        // module's sorted list.
        res.AddRange(tmp);
        if (tmp.FindAll(p => p.userId == GameUtil.getAccountDataModule().UserId).Count > 0)
        {
            selfInRange = true;
        }
        else
        {
            // The local player is absent from the list, so a row for them is built from their own
            // account attributes.
            var self = new AccountInfoForPublish();
            self.diamond = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Diamond];
            self.drawCount = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.DRAWCOUNT];
            self.gold = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Gold];
            self.goldVocher = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.GOLDVOCHER];
            self.lostCount = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.FAILCOUNT];
            self.nickName = GameUtil.getAccountDataModule().NickName;
            self.score = GameUtil.getAccountDataModule().Score;
            self.userId = GameUtil.getAccountDataModule().UserId;
            self.winCount = GameUtil.getAccountDataModule().PlayerAttribute[NetMessageCommon.PlayerAttributeKey.WINCOUNT];
            // A full list has its last entry replaced by the local player, so 30 entries stay 30
            // (5 pages). A shorter list gets the player appended, so 12 entries become 13 (3
            // pages).
            if (tmp.Count >= MAX_COUNT)
            {
                res.RemoveAt(res.Count - 1);
                res.Add(self);
            }
            else
            {
                res.Add(self);
            }
            selfInRange = false;
        }

        UnityEngine.Object repeatableComponent = ResourcesManager.Load("UI/Component/RankingRowPanel", typeof(GameObject),true); ;
        

        // 创建 卡片项
        // 计算总页数
        CalucateMaxPage(res.Count);
        // Page 2 gives startIdx 6 and rows 6 to 11; on page 3 of 13 entries, only index 12 is
        // shown.
        int startIdx = (m_curPage - 1) * MAX_CARD_PER_PAGE;
        {
            for (int i = startIdx; i < Math.Min(startIdx + MAX_CARD_PER_PAGE, res.Count); i++)
            {
                RankingRowPanel repeat = new RankingRowPanel();
                repeat.setType(currentMode);
                // The row index passed to Create is the position in the whole list, not within the
                // page.
                repeat.setIsSelfUserId(res[i].userId == GameUtil.getAccountDataModule().UserId,selfInRange);
                repeat.Create(m_ListContainer, repeatableComponent, i, onRankingListClicked, res[i]);

                m_RankingRowList.Add(repeat);
            }
        }
        // Button visibility uses the m_maxPage just computed for this list.
        changePageBtnStat();
    }

    public override void OnRefresh()
    {
        ClearAll();

        SwitchTabMenuStatus();
        showColumnNames();
        showRankingList();
    }

    private void changePageBtnStat()
    {
        // With a single page, both buttons are hidden.
        if (m_curPage == 1)
        {
            m_PrevButton.SetActive(false);
        }
        else
        {
            m_PrevButton.SetActive(true);
        }

        if (m_curPage == m_maxPage)
        {
            m_NextButton.SetActive(false);
        }
        else
        {
           m_NextButton.SetActive(true);
        }
    }

    public override void ClearAll()
    {
        foreach (RankingRowPanel repeat in m_RankingRowList)
        {
            repeat.Destory();
        }
        m_RankingRowList.Clear();
    }

    public void onRankingListClicked(int index, object data)
    {
    }

    private void getRankingDataFromServer()
    {
        // Setting the flag before requesting stops rows from the previous mode being drawn during
        // the wait; the sort mode, 0 and MAX_COUNT are passed on.
        serverDataRetrieving = true;
        m_curPage = 1;
        GameUtil.getAccountDataModule().RequestRankingInfos(currentMode, 0, MAX_COUNT);
    }

    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = RankingSortType.SCORE;
        getRankingDataFromServer();
        // Tab clicks follow the same flow as OnOpen: set the mode, request, then redraw headers
        // and an empty list.
        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = RankingSortType.GOLD_TO_PAY;
        getRankingDataFromServer();
        Refresh();
    }

    public void onTabBtn3Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = RankingSortType.WINNING_RATE;
        getRankingDataFromServer();
        Refresh();
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    public void onPrevPageBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // From page 1 the decrement reaches 0 and is put back to 1 with no redraw; otherwise the
        // previous page is drawn.
        m_curPage -= 1;
        if (m_curPage < 1)
        {
            m_curPage = 1;
        }
        else
        {
            Refresh();
        }
    }

    public void onNextPageBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_curPage += 1;

        // Moving past the last page is put back to m_maxPage with no redraw.
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
        }
        else
        {
            Refresh();
        }
    }
}
