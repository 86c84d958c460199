/*
 * Holds the table indexes of the room just entered and continues the join flow by selecting a
 * table. On GC_ENTER_ROOM it records the room server id in the account module and replaces the
 * table list. It then sends CGSelectTable for the account's target table, or for table 0 during a
 * load test. SocketClient and AccountDataModule resolve to the global instances when
 * LoadTestUnitId is -1 and to that load-test unit's instances otherwise.
 */
using System.Collections.Generic;
using NetMessageCommon;
using System;

public class RoomDataModule : DataModule
{
    private List<int> m_tableIndexList = new List<int>();
    private int m_loadTestUnitId = -1;

    private SocketClient SocketClient
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
        }
    }
    private AccountDataModule AccountDataModule
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                return GameUtil.getAccountDataModule();
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetAccountDataModule();
        }
    }

    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    public List<int> TableIndexList
    {
        get { return m_tableIndexList; }
    }

    public RoomDataModule()
    {
        
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.RoomDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GC_ENTER_ROOM, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.GC_ENTER_ROOM:
                {
                    GCEnterRoom gcEnterRoom = eventObject.m_eventData as NetMessageCommon.GCEnterRoom;
                    this.AccountDataModule.CurRoomServerId = gcEnterRoom.targetPosition.roomServerId;
                    LogUtil.Info("table count = " + gcEnterRoom.tableIndexList.Count);

                                
                    // Replaced in place, so the list returned by TableIndexList stays the same
                    // object.
                    m_tableIndexList.Clear();
                    m_tableIndexList.AddRange(gcEnterRoom.tableIndexList);

                    int targetTableIndex = this.AccountDataModule.TargetPosition.tableIndex;
                    // A target table of -1 means none is set. Then only a running load test picks
                    // a table, always index 0; otherwise nothing is sent.
                    if (targetTableIndex != -1)
                    {
                        LogUtil.Info("GC_CUR_POSITION. selectTable(). targetTableIndex = " + targetTableIndex);
                        SendSelectTable(targetTableIndex);
                    }
                    else if (Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning)
                    {
                        LogUtil.Info("AutoSelectTable. selectTable()");  
                        SendSelectTable(0);
                    }
                    break;
                }
           
        }
    }

    public void SendSelectTable(int index)
    {
        CGSelectTable cgSelectTable = new CGSelectTable();
        cgSelectTable.tableIndex = index;
        SocketClient.SendMessage(cgSelectTable);
    }

}
