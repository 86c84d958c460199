using System.Collections.Generic;
using UnityEngine;

internal class GuideClickPreventViewModule : ViewModule
{
    Dictionary<string, GameObject> allGameObjects;


    public GuideClickPreventViewModule()
    {
    }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideClickPreventViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int) GameEventType.Discard_Play_Card_HalfWay, this);
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != (int) GameEventType.Discard_Play_Card_HalfWay)
        {
            return;
        }

        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
        if (GameUtil.GetGameConfigTemplate(gameConfigId).NpcTrustAiLevel == (int) NetMessageCommon.AILevel.AILevelTrusteeNoviate)
        {
            OpenThisViewModule();
        }
    }


    public override GameObject OnCreate()
    {
        var prefab = ResourcesManager.Load("UI/GuidClickPreventPanel", typeof (GameObject)) as GameObject;
        var inst =
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            Object.Instantiate(prefab) as GameObject;
        #else
            Object.Instantiate( prefab ) as GameObject;
        #endif

        allGameObjects = ViewTools.collectAllGameObjects(inst);

        return inst;
    }


    public override void OnOpen()
    {
        this.Refresh();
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
}
