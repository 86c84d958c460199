/*
 * Lists the room's tables as buttons and sends the chosen table when one is pressed. A
 * Notify_EnterRoom message rebuilds the buttons from the room data module's TableIndexList. If the
 * message marks a relogin into a game, the panel closes instead. Pressing a button sends that
 * table index and swaps this panel for the table panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using ViewModules.ViewCommon;

/// <summary>
/// 房间面板
/// </summary>
public class RoomPanelViewModule : ViewModule
{
    private GameObject m_objRoomsGroup;

    /// <summary>
    /// These are the button items built by the last refresh; ClearAll destroys them before each
    /// rebuild.
    /// </summary>
    private List<RepeatViewItem> m_tableItemList = new List<RepeatViewItem>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.RoomPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_EnterRoom, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameLogic.UIEvent.ViewEvent.Notify_EnterRoom:
                {
                    GCEnterRoom msg = eventObject.m_eventData as GCEnterRoom;
                    if (!msg.isReloginToGame)
                    {
                        // A normal room entry rebuilds the table buttons, while a relogin into a
                        // running game closes this panel instead.
                        this.Refresh();
                    }
                    else
                    {
                        this.CloseThisViewModule();
                    }
                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object prefab = ResourcesManager.Load("UI/RoomPanel", typeof(GameObject),true);
        GameObject panel = (GameObject)GameObject.Instantiate(prefab);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panel);
        this.m_objRoomsGroup = allGameObjects["PG_TablesGroup"];
        return panel;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
        this.m_objRoomsGroup = null;
    }

    public override void OnRefresh()
    {
        ClearAll();

        UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject),true);
        List<int> tableIndexList = GameUtil.getRoomDataModule().TableIndexList;
        for (int i = 0; i < tableIndexList.Count; i++)
        {
            RepeatViewItemButton tableItem = new RepeatViewItemButton();
            // Position i orders the buttons, and the table index is both the label and the click
            // data. For example, TableIndexList [3, 7] gives buttons labeled 3 and 7 at positions
            // 0 and 1.
            tableItem.Create(this.m_objRoomsGroup, prefab, i, this.onTableItemClicked, tableIndexList[i]);
            tableItem.SetName(tableIndexList[i].ToString());
            m_tableItemList.Add(tableItem);
        }
    }

    public void onTableItemClicked(int index, System.Object data)
    {
        // data is the table index given in OnRefresh, not the button position, so it is cast back
        // to int before sending.
        GameUtil.getRoomDataModule().SendSelectTable((int)data);
        // The room panel is closed and the table panel opened right after the selection is sent.
        Singleton<ViewModuleManager>.getSingleton().closeView(this.OnGetModuleName());
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.TablePanelViewModule);
    }

    public override void ClearAll()
    {
        foreach (RepeatViewItemButton item in m_tableItemList)
        {
            item.Destory();
        }
        this.m_tableItemList.Clear();
    }

}
