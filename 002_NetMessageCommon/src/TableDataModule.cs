/*
 * Keeps the user name at each seat of the current table and finishes the join flow by sitting
 * down. GC_TABLE_DETAIL_INFO replaces the seat list and, when the account's target points to a
 * seat other than the current one, sends CGSitDown. GC_SIT_DOWN then writes the sitter's name into
 * that seat and stores the seat and table index in the game module. SocketClient,
 * AccountDataModule and GameDataModule resolve to the global instances when LoadTestUnitId is -1
 * and to that load-test unit's instances otherwise.
 */
using System.Collections.Generic;
using NetMessageCommon;


public class TableDataModule : DataModule
{
    /// <summary>
    /// Indexed by seat; its length comes from the last table detail message.
    /// </summary>
    private List<string> m_userNameList = new List<string>();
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
    private GameDataModule GameDataModule
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                return GameUtil.getGameDataModule();
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetGameDataModule();
        }
    }
    
    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    public List<string> UserNameList
    {
        get { return m_userNameList; }
    }

    public TableDataModule()
    {

    }

    public override string OnGetModuleName()
    {
        return DataModuleName.TableDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GC_TABLE_DETAIL_INFO, this);
        eventSystem.subscribeEvent(EventId.GC_SIT_DOWN, this);

        eventSystem.subscribeEvent(EventId.REQUEST_SIT_DOWN_TABLE, this);

        eventSystem.subscribeEvent(EventId.CG_SWAP_MONTON_CARD, this);

        eventSystem.subscribeEvent(EventId.GC_SWAP_MONTON_CARD, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.GC_TABLE_DETAIL_INFO:
                {
                    GCTableDetailInfo gcTableDetailInfo = eventObject.m_eventData as NetMessageCommon.GCTableDetailInfo;

                    

                    for (int i = 0; i < gcTableDetailInfo.userNameList.Count; i++)
                    {
                        LogUtil.Info("table seat {0} name = {1}", i, gcTableDetailInfo.userNameList[i]);
                    }

                    // Refilled in place, so the list returned by UserNameList keeps its identity.
                    m_userNameList.Clear();
                    m_userNameList.AddRange(gcTableDetailInfo.userNameList);

                    int targetSeatIndex = this.AccountDataModule.TargetPosition.seatIndex;
                    // Skipped when the account already sits in the target seat, so a repeated
                    // detail message does not resend the sit-down.
                    if (AccountPositionUtil.IsPointToSeat(this.AccountDataModule.TargetPosition)
                        && this.AccountDataModule.CurSeatIndex != targetSeatIndex)
                    {
                        LogUtil.Info("GC_CUR_POSITION. sitdown(). targetSeatIndex = " + targetSeatIndex);
                        SendSitDown(targetSeatIndex);
                    }

                   
                    break;
                }
            case EventId.GC_SIT_DOWN:
                {
                    GCSitDown gcSitDown = eventObject.m_eventData as NetMessageCommon.GCSitDown;

                    // The seat index must fall within the list from the last GC_TABLE_DETAIL_INFO,
                    // because the list is overwritten here and never grown.
                    m_userNameList[gcSitDown.sitSeatIndex] = gcSitDown.userName;
                    // The game module takes its own seat and table from this message.
                    this.GameDataModule.setSelfSeatIndex(gcSitDown.sitSeatIndex);
                    this.GameDataModule.setSelfTableIndex(gcSitDown.sitTableIndex);

                    
                    break;
                }
            case EventId.GC_SWAP_MONTON_CARD:
                 if (Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning) break;
                 break;
        }
        
    }

    public void SendSitDown(int index)
    {
        CGSitDown cgSitDown = new CGSitDown();
        cgSitDown.seatIndex = index;
        SocketClient.SendMessage(cgSitDown);
    }
}
