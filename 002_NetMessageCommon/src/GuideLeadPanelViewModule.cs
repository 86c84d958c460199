using System.Collections.Generic;
using NetMessageCommon;
using UnityEngine;

internal class GuideLeadPanelViewModule : ViewModule
{
    Dictionary<string, GameObject> allGameObjects;

    private GameObject m_ThreePeopleLead;
    private GameObject m_GameRuleShow;
    private GameObject m_BeforeGuideMsg;
    private GameObject m_BeforeGuideBook;
    private GameObject m_CloseButton;
    private GameObject m_BeforeGuideCloseButton;

    private int m_curSelectedGameConfigId;


    public GuideLeadPanelViewModule()
    {
    }


    public int CurSelectedGameConfigId
    {
        get
        {
            return m_curSelectedGameConfigId;
        }
    }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideLeadPanelViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int) GameEventType.GameMatch_GameCountDown, this);
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != (int) GameEventType.GameMatch_GameCountDown)
        {
            return;
        }

        Refresh();
    }


    public override GameObject OnCreate()
    {
        var prefab = ResourcesManager.Load("UI/GuideLeadPanel", typeof (GameObject)) as GameObject;
        var inst =
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            Object.Instantiate(prefab) as GameObject;
        #else
            Object.Instantiate( prefab ) as GameObject;
        #endif

        allGameObjects = ViewTools.collectAllGameObjects(inst);

        m_ThreePeopleLead = allGameObjects["PG_ThreePeopleLead"];
        m_GameRuleShow = allGameObjects["PG_GameRuleShow"];
        m_CloseButton = allGameObjects["PG_CloseButton"];
        m_BeforeGuideMsg = allGameObjects["PG_BeforeGuideMsg"];
        m_BeforeGuideBook = allGameObjects["PG_BeforeGuideBook"];
        m_BeforeGuideCloseButton = allGameObjects["PG_BeforeGuideCloseButton"];

        ViewTools.subscribeButtonEvent(m_CloseButton, onButtonClose, true);
        ViewTools.subscribeButtonEvent(m_BeforeGuideCloseButton, onBeforeGuidMaskBtnClick, true);

        return inst;
    }


    public override void OnOpen()
    {
        m_ThreePeopleLead.SetActive(false);
        m_GameRuleShow.SetActive(false);
        m_BeforeGuideMsg.SetActive(true);
        m_BeforeGuideCloseButton.SetActive(false);

        Invoke("showBeforeGuidMaskBtn", 3f);

        AnimationClip clip = m_BeforeGuideBook.GetComponent<Animation>().GetClip("beforeGuideTextShow");
        m_BeforeGuideBook.GetComponent<Animation>().Play(clip.name);
    }


    public override void OnClose()
    {
    }


    public override void OnRefresh()
    {
    }


    public override void ClearAll()
    {
    }


    void showBeforeGuidMaskBtn()
    {
        m_BeforeGuideCloseButton.SetActive(true);
    }


    void onBeforeGuidMaskBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        AnimationClip clip = m_BeforeGuideBook.GetComponent<Animation>().GetClip("beforeGuideTextClose");
        m_BeforeGuideBook.GetComponent<Animation>().Play(clip.name);

        Invoke("onButtonClose", 0.5f);
    }


    void showCloseBtn()
    {
        m_CloseButton.SetActive(true);
        AnimationClip clip = m_CloseButton.GetComponent<Animation>().GetClip("closebtnfadein");
        m_CloseButton.GetComponent<Animation>().Play(clip.name);
    }


    void closeThisUI()
    {
        CloseThisViewModule();

        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        GameUtil.DispatchEvent((int) NetMessageCommon.SubPacketID.PACKET_CG_LEAVE_GAME);
    }


    public void onButtonClose()
    {
        m_ThreePeopleLead.SetActive(true);
        m_BeforeGuideMsg.SetActive(false);

        GameUtil.PlaySound("GuideLeadStart02");
        Invoke("closeThisUI", 4f);
    }


    public void EnterGameGuideRoom()
    {
        m_curSelectedGameConfigId = FindGameConfigId(GameType.Guidemode, 0, 0);
        SendMatchGame(m_curSelectedGameConfigId);
    }


    int FindGameConfigId(GameType gameType, int entryConditionGold, int entryConditionDiamond)
    {
        return GameUtil.getHallDataModule().GameConfigRunTimeInfos.Find(p => GameUtil.GetGameConfigTemplate(p.gameConfigId).GameType == (int) gameType && GameUtil.GetGameConfigTemplate(p.gameConfigId).EntryConditionDiamond == entryConditionDiamond && GameUtil.GetGameConfigTemplate(p.gameConfigId).EntryConditionGold == entryConditionGold).gameConfigId;
    }

    void SendMatchGame(int gameConfigId)
    {
        var msgMatchGame = new CGMatchGame();
        msgMatchGame.userName = GameUtil.getAccountDataModule().UserName;
        msgMatchGame.gameConfigId = gameConfigId;

        GameUtil.getHallDataModule().CurSelectedGameConfigId = gameConfigId;
        GameUtil.sendMessage(msgMatchGame);

        GameUtil.DispatchEvent((int) GameEventType.MatchPanel_BroadCastMatching, true);
    }
}
