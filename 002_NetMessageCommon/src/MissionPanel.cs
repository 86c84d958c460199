using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;
using ViewModules.ViewCommon;

/// <summary>
/// The mission list opened from the hall: one row per scenario mission the account holds, in
/// template id order. A row's claim button asks the server for the reward; its detail button shows
/// the whole description.
/// </summary>
class MissionPanel : ViewModule
{
    /// <summary>
    /// Parent for the row objects. It is set in OnCreate and dropped in OnClose.
    /// </summary>
    private GameObject m_MissionList;
    /// <summary>
    /// Holds the rows built by the last refresh, in the same order as the sorted missions. ClearAll
    /// destroys them.
    /// </summary>
    private List<MissionSubPanel> m_missionSubPanels = new List<MissionSubPanel>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.MissionPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // A claim reply and a fresh account snapshot can both change which rows exist or what they
        // show.
        eventSystem.subscribeEvent(EventId.GC_GET_MISSION_REWARD, this);
        eventSystem.subscribeEvent(EventId.GC_ACCOUNT_INFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        // Claims made elsewhere (activity panel, shop) are not this panel's to answer.
        if (!Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()))
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case EventId.GC_GET_MISSION_REWARD:
                GCGetMissionReward info = eventObject.m_eventData as GCGetMissionReward;
                if (info.result)
                {
                    GameUtil.showPromptForSystemMessage("领取成功！");
                }
                else
                {
                    LogUtil.Info("Get mission failed. reason=" + info.failReason);
                    GameUtil.showPromptForSystemMessage("领取失败！");
                }
                // The list is rebuilt after success and failure alike, so rows match whatever
                // mission state the account module now holds.
                Refresh();
                break;
            case EventId.GC_ACCOUNT_INFO:
                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object prefab = ResourcesManager.Load("UI/MissionPanel", typeof(GameObject));
        GameObject rootGameObject = (GameObject)GameObject.Instantiate(prefab);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(rootGameObject);
        m_MissionList = allGameObjects["PG_MissionList"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseBtn"], onButtonClose);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], onButtonClose);
        return rootGameObject;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        ClearAll();
        m_MissionList = null;
    }

    public override void OnRefresh()
    {
        // Without clearing first, each refresh would stack a second set of rows on top of the old
        // ones.
        ClearAll();
        List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
        // Only scenario missions the account holds an entry for are listed, and the broke-reward
        // mission is never shown here even when held. An empty result leaves the list empty.
        List<Mission_Mission> missions = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements().FindAll(p =>
            p.MissionActivityType == (int)MissionActivityType.Scenario
            && p.Id != GameUtil.getAccountDataModule().BROKE_REWARD_MISSION_TEMPLATE_ID
            && missionInfos.Exists(q => q.MissionTemplateId == p.Id));
        // Sorting by template id keeps each row's position stable between refreshes, whatever
        // order the table returns.
        missions.Sort((p, q) => p.Id.CompareTo(q.Id));

        Object prefab = ResourcesManager.Load("UI/Component/MissionSubPanel", typeof(GameObject));
        for (int i = 0; i < missions.Count; i++)
        {
            MissionSubPanel panel = new MissionSubPanel();
            // The mission template is the row's data object, and the click handlers below cast it
            // back.
            panel.Create(m_MissionList, prefab, i, null, missions[i]);
            panel.setGetAwardButtonClicked(onGetAwardClicked);
            panel.setDetailInfoClicked(onDetailInfoClicked);
            m_missionSubPanels.Add(panel);
        }
    }

    public override void ClearAll()
    {
        foreach (MissionSubPanel panel in m_missionSubPanels)
        {
            // Row objects are destroyed before the list is emptied, so none stay in the scene
            // unreferenced.
            panel.Destory();
        }
        m_missionSubPanels.Clear();
    }

    public void onGetAwardClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CGGetMissionReward request = new CGGetMissionReward();
        // Only the template id goes to the server. The answer arrives as GC_GET_MISSION_REWARD and
        // is handled above only while this panel is open.
        request.missionTemplateId = ((Mission_Mission)data).Id;
        GameUtil.sendMessage(request);
    }

    public void onDetailInfoClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        GameUtil.showPromptForSystemMessage(((Mission_Mission)data).Description);
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }
}
