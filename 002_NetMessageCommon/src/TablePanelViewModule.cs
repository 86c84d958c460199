/// <summary>
/// 牌桌界面
/// 
/// ** UI Design **
/// 
/// -----
/// -123-
/// -----
///
/// Note:
/// 座位用数字表示
/// </summary>
using GameLogic;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;

using ViewModules.ViewCommon;

public class TablePanelViewModule : ViewModule
{
    /// <summary>
    /// Parent object PG_SeatGroup under which OnRefresh creates the seat buttons. OnClose drops it.
    /// </summary>
    private GameObject m_objSeatGroup;
    
    /// <summary>
    /// Seat buttons created by the last OnRefresh, kept so that ClearAll can destroy them.
    /// </summary>
    private List<RepeatViewItem> m_seatItemList = new List<RepeatViewItem>();
    
    public TablePanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.TablePanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(512, this);
        eventSystem.subscribeEvent(514, this);
        eventSystem.subscribeEvent(19, this);
        eventSystem.subscribeEvent(543, this);
        eventSystem.subscribeEvent(546, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 512:
            {
                // Both the table detail event and the sit-down event rebuild the seat list from
                // the table data module.
                var gCTableDetailInfo = eventObject.m_eventData as GCTableDetailInfo;
                Refresh();
                break;
            }
            case 514:
            {
                var gCSitDown = eventObject.m_eventData as GCSitDown;
                Refresh();
                break;
            }
            case 546:
                {
                    var gCSyncCachedMessage = eventObject.m_eventData as GCSyncCachedMessage;
                    // A set flag marks the socket client as syncing cached messages and opens the
                    // game and game control panels. A cleared flag unsets that mark and closes the
                    // table panel.
                    if (gCSyncCachedMessage.flag)
                    {
                        GameUtil.setSocketClientIsSyncCachedMessage(true);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GamePanelViewModule);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GameControlPanelViewModule);
                    }
                    else
                    {
                        GameUtil.setSocketClientIsSyncCachedMessage(false);
                        CloseThisViewModule();
                    }
                    break;
                }
            case 543:
                GameUtil.GetGameTableInScene();
                break;
            case 19:
            {
                //若收到玩家准备信息，则切换到游戏界面
                CloseThisViewModule();
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GamePanelViewModule);
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GameControlPanelViewModule);
                break;
            }
        }
    }


    public override GameObject OnCreate()
    {
        Object bgSprite = ResourcesManager.Load("UI/TablePanel", typeof(GameObject), true);
        GameObject panel = (GameObject)Object.Instantiate(bgSprite);
        Dictionary<string, GameObject> objMap = ViewTools.collectAllGameObjects(panel);
        m_objSeatGroup = objMap["PG_SeatGroup"];

        return panel;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
        m_objSeatGroup = null;
    }

    public override void OnRefresh()
    {
        // Existing seats are destroyed first, so repeated refreshes replace the seats instead of
        // adding to them.
        ClearAll();
        Object rsc = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject), true);
        List<string> list = GameUtil.getTableDataModule().UserNameList;

        //创建座位
        for (int i = 0; i < list.Count; i++)
        {
            // Creates one button per name in UserNameList, using its position as the index; three
            // names give buttons 0, 1 and 2. Each name serves as both the button's data and its
            // label.
            RepeatViewItemButton panel = new RepeatViewItemButton();
            panel.Create(m_objSeatGroup, rsc, i, new RepeatViewItem.OnClick(onSeatItemClicked), list[i]);
            panel.SetName(list[i]);
            m_seatItemList.Add(panel);
        }
        
    }

    /// <summary>
    /// Sends a sit-down request with the clicked seat's index; the second button sends 1. The seats
    /// are redrawn on event 514, not here.
    /// </summary>
    public void onSeatItemClicked(int index, object data)
    {
        GameUtil.getTableDataModule().SendSitDown(index);
    }

    public override void ClearAll()
    {
        // Each item is destroyed before the list is emptied, so no seat object outlives its entry.
        foreach (RepeatViewItemButton prefab in m_seatItemList)
        {
            prefab.Destory();
        }
        m_seatItemList.Clear();
    }
}
