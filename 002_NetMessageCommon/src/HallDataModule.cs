/*
 * Keeps the hall-side state for one client and drives the first steps of joining a game. That
 * state is the ordered game-config templates, the server's room run-time list and the guide stages
 * derived from both. Server events arrive through OnHandleEvent. A room list refreshes the
 * run-time infos and recomputes the guide lists; a position report sends an enter-room or, during
 * a load test, a match request; a client-info reply either opens the download panel or logs in.
 * Outgoing messages and account reads go through the SocketClient and AccountDataModule
 * properties, so LoadTestUnitId must be set before a load-test instance handles any event.
 */
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using System;
using UnityEngine;

public class HallDataModule : DataModule
{
    /// <summary>
    /// Filled on the first read of GameConfigTempOrdered and reused while it is non-empty.
    /// </summary>
    private List<LocalModels.Bean.GameConfig_GameConfig> m_gameConfigTempOrdered = new List<LocalModels.Bean.GameConfig_GameConfig>();
    /// <summary>
    /// Holds the latest full snapshot from a non-broadcast GC_ROOM_LIST; broadcasts only patch
    /// player counts in the entries already held here.
    /// </summary>
    private List<GameConfigRunTimeInfo> m_gameConfigRunTimeInfos = new List<GameConfigRunTimeInfo>();

    /// <summary>
    /// Both guide lists stay null until CalculateGuideCanEnterList first runs, so readers see null
    /// before the first full room list.
    /// </summary>
    private List<GameConfigRunTimeInfo> m_GuideStageCanEnters;
    private List<LocalModels.Bean.GameConfig_GameConfig> m_GuideStageEnabled;
      
    /// <summary>
    /// Stays 0 until a caller sets it or the load-test auto-match picks a config.
    /// </summary>
    private int m_curSelectedGameConfigId = 0;
    /// <summary>
    /// -1 means this module serves the normal client; any other value is the id passed to
    /// LoadTestUtil.GetLoadTestUnit.
    /// </summary>
    private int m_loadTestUnitId = -1;

    public string m_disscusUrl;

    /// <summary>
    /// Resolved on every access, so changing LoadTestUnitId redirects all later sends without
    /// rebuilding the module.
    /// </summary>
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

    /// <summary>
    /// Builds the order only while the cache is empty; if the template table has no elements, the
    /// order is rebuilt on every read.
    /// </summary>
    public List<LocalModels.Bean.GameConfig_GameConfig> GameConfigTempOrdered
    {
        get 
        {
            if (m_gameConfigTempOrdered.Count == 0)
            {
                List<LocalModels.Bean.GameConfig_GameConfig> all = LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetAllElements();
                // Ascending Id order decides placement. A config whose prerequisite has a larger
                // Id, or is not in the table, finds no index yet and is appended.
                all.Sort((p, q) => { return p.Id - q.Id; });
                //前置筛选后排序算法
                foreach (var gameconfig in all)
                {
                    if (gameconfig.PreCompletedGameConfigId > 0)
                    {
                        int preGameConfigIndex = m_gameConfigTempOrdered.FindIndex(p => { return p.Id == gameconfig.PreCompletedGameConfigId; });
                        if (preGameConfigIndex >= 0)
                        {
                            // Inserts right after the prerequisite, so a later follower of the
                            // same prerequisite lands ahead of an earlier one. Example: Ids 1, 3
                            // (pre 1) and 4 (pre 1) give [1], then [1,3], then [1,4,3].
                            m_gameConfigTempOrdered.Insert(preGameConfigIndex + 1, gameconfig);
                        }
                        else
                        {
                            m_gameConfigTempOrdered.Add(gameconfig);
                        }
                    }
                    else
                    {
                        m_gameConfigTempOrdered.Add(gameconfig);
                    }
                }
            }
            return m_gameConfigTempOrdered;
        }
    }


    public List<GameConfigRunTimeInfo> GuideStageCanEnters
    {
        get { return m_GuideStageCanEnters; }
        set { m_GuideStageCanEnters = value; }
    }

    public List<LocalModels.Bean.GameConfig_GameConfig> GuideStageEnabled
    {
        get { return m_GuideStageEnabled; }
        set { m_GuideStageEnabled = value; }
    }


    public List<GameConfigRunTimeInfo> GameConfigRunTimeInfos
    {
        get { return m_gameConfigRunTimeInfos; }
    }

    public int CurSelectedGameConfigId
    {
        get { return m_curSelectedGameConfigId; }
        set { m_curSelectedGameConfigId = value; }
    }

    public HallDataModule()
    {

    }

    public string DisscusUrl 
    {
        get { return m_disscusUrl; }
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.HallDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GC_ROOM_LIST, this);
        eventSystem.subscribeEvent(EventId.GC_CUR_POSITION, this);
        eventSystem.subscribeEvent(EventId.GC_GAME_CONFIG_PAY_INVITED_ID, this);
        eventSystem.subscribeEvent(EventId.GC_SUBMIT_CLIENT_INFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.GC_ROOM_LIST:
                {
                    GCRoomList gcRoomList = eventObject.m_eventData as NetMessageCommon.GCRoomList;
                    // A non-broadcast list is the full snapshot and replaces everything; a
                    // broadcast only refreshes counts.
                    if (!gcRoomList.boardcast)
                    {
                        foreach (GameConfigRunTimeInfo gameRunTimeInfo in gcRoomList.gameConfigRunTimeInfos)
                        {
                            LogUtil.Info("room id = " + gameRunTimeInfo.gameConfigId);
                        }
                        // Cleared and refilled in place, so the list returned by
                        // GameConfigRunTimeInfos stays the same object.
                        m_gameConfigRunTimeInfos.Clear();
                        m_gameConfigRunTimeInfos.AddRange(gcRoomList.gameConfigRunTimeInfos);
                        // The guide lists depend on the full snapshot, so they are recomputed only
                        // here and not on broadcasts.
                        CalculateGuideCanEnterList();
                    }
                    else
                    {
                        foreach (GameConfigRunTimeInfo gameRunTimeInfo in gcRoomList.gameConfigRunTimeInfos)
                        {
                            // Broadcast entries whose id is not in the stored snapshot are
                            // ignored, so broadcasts never add rooms.
                            GameConfigRunTimeInfo saveGameConfigInfo = m_gameConfigRunTimeInfos.Find(p => { return p.gameConfigId == gameRunTimeInfo.gameConfigId; });
                            if (saveGameConfigInfo != null)
                            {
                                saveGameConfigInfo.playingPlayerCount = gameRunTimeInfo.playingPlayerCount;
                                saveGameConfigInfo.wantToMatchPlayerCount = gameRunTimeInfo.wantToMatchPlayerCount;
                            }
                        }
                    }
                    break;
                }
            case EventId.GC_CUR_POSITION:
                {
                    GCCurPosition gcCurPosition = eventObject.m_eventData as NetMessageCommon.GCCurPosition;

                    // Nothing is sent when the server reports that a room change is needed.
                    if (!gcCurPosition.needChangeRoom)
                    {
                        int targetRoomServerId = this.AccountDataModule.TargetPosition.roomServerId;
                        int targetTableIndex = this.AccountDataModule.TargetPosition.tableIndex;

                        int targetSeatIndex = this.AccountDataModule.TargetPosition.seatIndex;

                        // A target that points to a seat starts the join chain here: enter the
                        // room, then RoomDataModule selects the table, then TableDataModule sits
                        // down.
                        if (AccountPositionUtil.IsPointToSeat(this.AccountDataModule.TargetPosition))
                        {
                            LogUtil.Info("GC_CUR_POSITION. enterRoom(). serverId = " + targetRoomServerId);
                            SendEnterRoom(targetRoomServerId);
                        }
                        else
                        {
                            long action = this.AccountDataModule.ActionRecord[ActionRecordKey.CURGameActionRecord];
                            if (action == 0)
                            {
                            }
                        }

                        // Load-test auto-match: a target room with no table and no seat makes the
                        // unit match the first single-game config found in the room list, with
                        // invite id -1.
                        if (targetRoomServerId != -1 
                            && targetTableIndex == -1 
                            && targetSeatIndex == -1
                            && Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning)
                        {
                            LogUtil.Info("AutoSelectTable. enterRoom()" );
                            m_curSelectedGameConfigId = FindGameConfigIdByGameType(GameType.SingleGame);
                            SendMatchGame(m_curSelectedGameConfigId, -1);
                        }
                    }

                    
                    break;
                }
            case EventId.GC_GAME_CONFIG_PAY_INVITED_ID:
                {
                    GameConfigRunTimeInfo gameConfig = eventObject.m_eventData as GameConfigRunTimeInfo;
                    LocalModels.Bean.GameConfig_GameConfig gameconfig = GameLogicUtil.GetGameConfigTemplate(gameConfig.gameConfigId);
                    // The prompt shows the template's gold cost and expiry time. The run-time info
                    // travels as userData to the confirm callback.
                    StringTF stringTF = GameLocalString.getStringTF("WantToPayForGameInvitedId", new string[] { gameconfig.GameMatchInvitedIdCostGold.ToString(), gameconfig.GameMatchInvitedIdExpiredTime.ToString() });
                    GameUtil.showMessageBox(stringTF, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0,
                        new ConfirmBoxViewModule.DelegateButtonOk(OnPayForGameInvitedIdConfirmOk), null, trueUseFalseCancel: true, userData: gameConfig);
                    break;
                }
            case EventId.GC_SUBMIT_CLIENT_INFO:
                {
                    GCSubmitClientInfo submitClientInfo = eventObject.m_eventData as GCSubmitClientInfo;

                    // Both versions pass through GameVersion.GetMainVersion before they are
                    // compared. The discuss URL is stored whichever branch follows.
                    string serverVersion = GameVersion.GetMainVersion(submitClientInfo.gameServerVersion);
                    string clientVersion = GameVersion.GetMainVersion(GameVersion.Version);

                    m_disscusUrl = submitClientInfo.disscusUrl;

                    if (!serverVersion.Equals(clientVersion))
                    {
                        // On a mismatch the download panel gets the server's download URL and both
                        // full version strings before it opens, and no login is sent.
                        DownloadClientPanelViewModule downloadClientPanelModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<DownloadClientPanelViewModule>(ViewModuleName.DownloadClientPanelViewModule);
                        downloadClientPanelModule.m_url = submitClientInfo.clientDownloadUrl;
                        downloadClientPanelModule.m_clientVersion = GameVersion.Version;
                        downloadClientPanelModule.m_serverVersion = submitClientInfo.gameServerVersion;
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.DownloadClientPanelViewModule);
                    }
                    else
                    {
                        // With matching versions, login happens only when the server reports it is
                        // open. It uses the credentials held by the login panel and the global
                        // account module; a load-test unit logs in by its own Login step.
                        if (submitClientInfo.serverIsOpen && LoadTestUnitId == -1)
                        {
                            LoginPanelViewModule loginViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<LoginPanelViewModule>(ViewModuleName.LoginPanelViewModule);
                            GameUtil.getAccountDataModule().SendLogin(loginViewModule.m_userName, loginViewModule.m_password);
                        }
                    }
                    
                    break;
                }
        }
    }
    
    protected void OnPayForGameInvitedIdConfirmOk(ConfirmDelegateData userData, System.Object data)
    { 
        LogUtil.Info("OnPayForGameInvitedIdConfirmOk");
        // Receives the run-time info that was passed as userData when the message box was shown.
        GameConfigRunTimeInfo gameConfig = data as GameConfigRunTimeInfo;
        // Sends through the module that GameUtil.getHallDataModule returns rather than through
        // this instance.
        GameUtil.getHallDataModule().SendGameMatchInviteIdRequest(gameConfig.gameConfigId);
    }

    public int FindGameConfigId(int gameConfigId)
    {
        return gameConfigId; 
    }

    /// <summary>
    /// Scans the run-time list in server order and returns the first config whose template GameType
    /// matches, so that list's order decides which config wins.
    /// </summary>
    public int FindGameConfigIdByGameType(GameType gametype)
    {
        return m_gameConfigRunTimeInfos.Find(p =>
        {
            return GameUtil.GetGameConfigTemplate(p.gameConfigId).GameType == (int)gametype;
        }).gameConfigId;
    }

    public void SendMatchGame(int gameConfigId, int inviteId)
    {
        NetMessageCommon.CGMatchGame cgMatchGame = new NetMessageCommon.CGMatchGame();
        cgMatchGame.userName = this.AccountDataModule.UserName;
        cgMatchGame.gameConfigId = gameConfigId;
        // The auto-match path in OnHandleEvent passes -1 here.
        cgMatchGame.inviteId = inviteId;
        SocketClient.SendMessage(cgMatchGame);
    }

    public void SendEnterRoom(int serverId)
    {
        CGEnterRoom cgEnterRoom = new CGEnterRoom();
        cgEnterRoom.roomServerId = serverId;
        SocketClient.SendMessage(cgEnterRoom);
    }

    /// <summary>
    /// Rebuilds both guide lists from the race-match templates, keeping GameConfigTempOrdered
    /// order. Example: templates 5, 6 and 7, with run-time infos for 5 (enableEnter true) and 6
    /// (false), give CanEnters [info 5] and Enabled [5, 6]; 7 appears in neither.
    /// </summary>
    public void CalculateGuideCanEnterList()
    {
        List<LocalModels.Bean.GameConfig_GameConfig> gameconfigList = GameConfigTempOrdered;
        gameconfigList = gameconfigList.FindAll(p => p.GameType == (int)GameType.RaceMatch);
        List<GameConfigRunTimeInfo> gameConfigRunTimeInfos = GameConfigRunTimeInfos;
        List<GameConfigRunTimeInfo> guideStageCanEnters = new List<GameConfigRunTimeInfo>();
        //建表 开放场次id = gameConfigID
        List<LocalModels.Bean.GameConfig_GameConfig> guidestageEnabled = new List<LocalModels.Bean.GameConfig_GameConfig>();
        foreach (var gameconfig in gameconfigList)
        {
            // Enterable means present in the room list with enableEnter set.
            var guideGameConfig = gameConfigRunTimeInfos.Find(p => { return p.gameConfigId == gameconfig.Id && p.enableEnter; });
            if (guideGameConfig != null)
            {
                guideStageCanEnters.Add(guideGameConfig);
            }
            // Enabled means present in the room list at all, whatever enableEnter says.
            var guideCompleted = gameConfigRunTimeInfos.Find(p => { return p.gameConfigId == gameconfig.Id; });
            if (guideCompleted != null)
            {
                guidestageEnabled.Add(gameconfig);
            }
        }
        // Fresh lists are assigned, so references taken earlier keep their old contents.
        m_GuideStageCanEnters = guideStageCanEnters;
        m_GuideStageEnabled = guidestageEnabled;

    }

    public void SendGameMatchInviteIdRequest(int gameConfigId)
    {
        CGGameMatchInviteIdRequest cgGameMatchInviteIdRequest = new CGGameMatchInviteIdRequest();
        cgGameMatchInviteIdRequest.gameConfigId = gameConfigId;
        SocketClient.SendMessage(cgGameMatchInviteIdRequest);
    }



}
