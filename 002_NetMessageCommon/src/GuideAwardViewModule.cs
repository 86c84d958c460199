using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class GuideAwardViewModule : ViewModule
{
    Dictionary<string, GameObject> allGameObjects;

    private UIEffect m_uiEffect;
    private GameObject m_effectUIPanel;
    private GameObject m_Award_Content;


    public GuideAwardViewModule()
    {
    }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideAwardViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
    }


    public override GameObject OnCreate()
    {
        var prefab = ResourcesManager.Load("UI/GuideAewardPanel", typeof (GameObject)) as GameObject;
        var inst =
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            Object.Instantiate(prefab) as GameObject;
        #else
            Object.Instantiate( prefab ) as GameObject;
        #endif

        allGameObjects = ViewTools.collectAllGameObjects(inst);
        m_Award_Content = allGameObjects["PG_Award_Content"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ReturnButton"], onReturnButtonClick, true);

        if (allGameObjects.ContainsKey("PG_GiveMoneyUIEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = allGameObjects["PG_GiveMoneyUIEffect"];
            m_uiEffect.Create(m_effectUIPanel, null);
        }

        return inst;
    }


    public override void OnOpen()
    {
        GameUtil.PlaySound("UI/jiesuanyinxiao");
        this.Refresh();
    }


    public override void OnClose()
    {
        m_effectUIPanel = null;

        if (m_uiEffect != null)
        {
            m_uiEffect.Destory();
        }
    }


    public override void OnRefresh()
    {
        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
        m_Award_Content.GetComponent<Text>().text = GameUtil.GetLocalString("GuideCompleteReward", GameUtil.GetGameConfigTemplate(gameConfigId).FirstCompleteReward);
    }


    public override void ClearAll()
    {
    }


    public void onReturnButtonClick()
    {
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        GameUtil.DispatchEvent((int) NetMessageCommon.SubPacketID.PACKET_CG_LEAVE_GAME);
    }
}
