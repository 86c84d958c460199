/*
 * Keeps the client-side state of one logged-in account and keeps it in step with server messages.
 * OnSubscribeEvents registers the module for server replies, socket events and file-loader events,
 * and OnHandleEvent dispatches each one by id. Handlers rebuild the local collections from each
 * message and then push counts into RecommendDataModule through the Check* helpers. The Send* and
 * Request* methods build outgoing messages and route them through the SocketClient property. Order
 * matters: a successful GCLogin sets the user name that later account, mail and relation messages
 * are matched against, and it arms the first current-position request that the next GCAccountInfo
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;
using ServerCommon;
using LocalModels.Bean;
using LocalModels;
using UnityEngine;

/// <summary>
/// Most collections are created once and then cleared and refilled in place by the handlers. Code
/// that holds a reference from the getters therefore sees later server updates without fetching the
/// list again.
/// </summary>
public class AccountDataModule : DataModule
{
    /// <summary>
    /// Set only by a successful GCLogin. GCAccountInfo, GCSyncMailInfo and GCSyncRelationInfo
    /// compare their userName against it to decide whether a message is about this account.
    /// </summary>
    private string m_UserName;

    public string UserName
    {
        get
        {
            return m_UserName;
        }
    }

    private long m_UserId;

    public long UserId
    {
        get
        {
            return m_UserId;
        }
    }

    private string m_NickName;

    public string NickName
    {
        get
        {
            return m_NickName;
        }
    }

    private string m_token;

    public string Token
    {
        get
        {
            return m_token;
        }
    }

    private UserAuthorType m_userAuthorType;

    public UserAuthorType UserAuthorType
    {
        get
        {
            return m_userAuthorType;
        }
    }

    private bool m_chatForbidden;

    public bool ChatForbidden
    {
        get
        {
            return m_chatForbidden;
        }
    }

    /// <summary>
    /// Becomes true after the first GCAccountInfo for this user. That first message then sets the
    /// before-change snapshot equal to the new values, so nothing appears to have changed on first
    /// load.
    /// </summary>
    private bool m_playerAttributeBeforeChangeInitialized;

    /// <summary>
    /// Holds the attribute values from before the most recent GCAccountInfo. Comparing it with
    /// PlayerAttribute gives the change that message brought.
    /// </summary>
    private Dictionary<PlayerAttributeKey, long> m_playerAttributeBeforeChange;

    public Dictionary<PlayerAttributeKey, long> PlayerAttributeBeforeChange
    {
        get
        {
            // Created lazily, in the same way as PlayerAttribute, so both dictionaries start with
            // the keys from InitDictionary and with Gold and Diamond set to 0.
            if (m_playerAttributeBeforeChange == null)
            {
                m_playerAttributeBeforeChange = new Dictionary<PlayerAttributeKey, long>();
                PlayerAttributeUtil.InitDictionary(m_playerAttributeBeforeChange);
                m_playerAttributeBeforeChange[PlayerAttributeKey.Gold] = 0;
                m_playerAttributeBeforeChange[PlayerAttributeKey.Diamond] = 0;
            }
            return m_playerAttributeBeforeChange;
        }
    }

    /// <summary>
    /// Holds the current attribute values by key. Gold, Diamond and Score read their values here,
    /// and GCAccountInfo overwrites only the keys it carries.
    /// </summary>
    private Dictionary<PlayerAttributeKey, long> m_playerAttribute;

    public Dictionary<PlayerAttributeKey, long> PlayerAttribute
    {
        get
        {
            if (m_playerAttribute == null)
            {
                m_playerAttribute = new Dictionary<PlayerAttributeKey, long>();
                PlayerAttributeUtil.InitDictionary(m_playerAttribute);
                m_playerAttribute[PlayerAttributeKey.Gold] = 0;
                m_playerAttribute[PlayerAttributeKey.Diamond] = 0;
            }
            return m_playerAttribute;
        }
    }

    private Dictionary<ActionRecordKey, int> m_actionRecord = new Dictionary<ActionRecordKey, int>();

    public Dictionary<ActionRecordKey, int> ActionRecord
    {
        get
        {
            return m_actionRecord;
        }
    }

    private Grade_Grade m_curGradeTemplate;

    private Dictionary<int, int> m_gameConfigIdCompletedCount = new Dictionary<int, int>();

    public Dictionary<int, int> GameConfigIdCompletedCount
    {
        get
        {
            return m_gameConfigIdCompletedCount;
        }
    }

    private Dictionary<GameType, int> m_gameTypeWinStreakCount = new Dictionary<GameType, int>();

    public Dictionary<GameType, int> GameTypeWinStreakCount
    {
        get
        {
            return m_gameTypeWinStreakCount;
        }
    }

    private List<int> m_usePrivateCardTemplateIds = new List<int>();

    public List<int> UsePrivateCardTemplateIds
    {
        get
        {
            return m_usePrivateCardTemplateIds;
        }
    }

    private List<ItemInfo> m_itemInfos = new List<ItemInfo>();

    public List<ItemInfo> ItemInfos
    {
        get
        {
            return m_itemInfos;
        }
    }

    private List<MissionInfo> m_missionInfos = new List<MissionInfo>();

    public List<MissionInfo> MissionInfos
    {
        get
        {
            return m_missionInfos;
        }
    }

    private int m_headIconId;

    public int HeadIconId
    {
        get
        {
            return m_headIconId;
        }
    }

    private List<MailInfo> m_mailInfos = new List<MailInfo>();

    public List<MailInfo> MailInfos
    {
        get
        {
            return m_mailInfos;
        }
    }

    /// <summary>
    /// Missions with this template id are skipped by CheckMissionRecommond, so they never add to
    /// the mission or activity reward counts.
    /// </summary>
    public readonly int BROKE_REWARD_MISSION_TEMPLATE_ID = 12;

    private List<RelationInfo> m_relationInfos = new List<RelationInfo>();

    public List<RelationInfo> RelationInfos
    {
        get
        {
            return m_relationInfos;
        }
    }

    /// <summary>
    /// Cache of other players' public info, keyed by userId. GCAccountInfos fills it in reply to
    /// SendRequestAccountInfos, and GetAccountInfoForPublish reads it.
    /// </summary>
    private Dictionary<long, AccountInfoForPublish> m_accountInfoForPublishs = new Dictionary<long, AccountInfoForPublish>();

    public Dictionary<long, AccountInfoForPublish> AccountInfoForPublishs
    {
        get
        {
            return m_accountInfoForPublishs;
        }
    }

    /// <summary>
    /// -1 until set. GCLogin assigns a fixed server id here, and the public setters let other code
    /// update the room, table and seat.
    /// </summary>
    private int m_curRoomServerId = -1;

    private int m_curTableIndex = -1;

    private int m_curSeatIndex = -1;

    private List<AccountInfoForPublish> m_SortedAccountList = new List<AccountInfoForPublish>();

    public long Gold
    {
        get
        {
            // Indexes the dictionary directly, so a key missing from it throws
            // KeyNotFoundException instead of returning 0.
            return PlayerAttribute[PlayerAttributeKey.Gold];
        }
    }

    public long Diamond
    {
        get
        {
            return PlayerAttribute[PlayerAttributeKey.Diamond];
        }
    }

    public long Score
    {
        get
        {
            return PlayerAttribute[PlayerAttributeKey.Score];
        }
    }

    public Grade_Grade CurGradeTemplate
    {
        get
        {
            return m_curGradeTemplate;
        }
    }

    public int CurRoomServerId
    {
        get
        {
            return m_curRoomServerId;
        }
        set
        {
            m_curRoomServerId = value;
        }
    }

    public int CurTableIndex
    {
        get
        {
            return m_curTableIndex;
        }
        set
        {
            m_curTableIndex = value;
        }
    }

    public int CurSeatIndex
    {
        get
        {
            return m_curSeatIndex;
        }
        set
        {
            m_curSeatIndex = value;
        }
    }

    public List<AccountInfoForPublish> SortedAccountList
    {
        get
        {
            return m_SortedAccountList;
        }
        set
        {
            m_SortedAccountList = value;
        }
    }

    private bool m_isChangeRoom = false;

    /// <summary>
    /// The getter logs on every read as well as on every write. Conditions that test it in the
    /// handlers below therefore add log lines.
    /// </summary>
    public bool IsChangeRoom
    {
        get
        {
            LogUtil.Info("Check IsChangeRoom == " + m_isChangeRoom);
            return m_isChangeRoom;
        }
        set
        {
            m_isChangeRoom = value;
            LogUtil.Info("Set IsChangeRoom = " + value);
        }
    }

    private bool m_isNeedSendCGCurPositionWhenRecvGCAccountInfo = false;

    /// <summary>
    /// Set by a successful GCLogin and cleared after the next GCAccountInfo has sent CGCurPosition.
    /// The current position is therefore requested once per login, unless IsChangeRoom also
    /// triggers the send.
    /// </summary>
    public bool IsNeedSendCGCurPositionWhenRecvGCAccountInfo
    {
        get
        {
            LogUtil.Info("Check IsNeedSendCGCurPositionWhenRecvGCAccountInfo == " + m_isNeedSendCGCurPositionWhenRecvGCAccountInfo);
            return m_isNeedSendCGCurPositionWhenRecvGCAccountInfo;
        }
        set
        {
            m_isNeedSendCGCurPositionWhenRecvGCAccountInfo = value;
            LogUtil.Info("Set IsNeedSendCGCurPositionWhenRecvGCAccountInfo = " + value);
        }
    }

    /// <summary>
    /// A copy of the position from the last GCCurPosition. The copy is taken through
    /// AccountPositionUtil.CopyTo, not by keeping the message's own object.
    /// </summary>
    private AccountPosition m_targetPosition;

    public AccountPosition TargetPosition
    {
        get
        {
            return m_targetPosition;
        }
    }

    /// <summary>
    /// Filled by GCCompetitionResult with the bonus attributes of the last competition. It is
    /// cleared at the start of each result message.
    /// </summary>
    private Dictionary<PlayerAttributeKey, long> m_CompetitionResultAttr = new Dictionary<PlayerAttributeKey, long>();

    public Dictionary<PlayerAttributeKey, long> CompetitionResultAttr
    {
        get
        {
            return m_CompetitionResultAttr;
        }
    }

    /// <summary>
    /// A LoadTestUnitId of -1 selects the game's own socket client. Any other value selects the
    /// socket of that load-test unit, so one module type can drive either the real client or a
    /// simulated one.
    /// </summary>
    private SocketClient SocketClient
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                SocketClient socketClient = GameUtil.GetSocketClient();
                return socketClient;
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
            }
        }
    }

    private int m_loadTestUnitId = -1;

    public int LoadTestUnitId
    {
        get
        {
            return m_loadTestUnitId;
        }
        set
        {
            m_loadTestUnitId = value;
        }
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.AccountDataModule;
    }

    /// <summary>
    /// Every event listed here must also have a case in OnHandleEvent. An event without a case is
    /// received and silently ignored.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GCNetHeartBeatFeedback, this);
        eventSystem.subscribeEvent(EventId.GCLogin, this);
        eventSystem.subscribeEvent(EventId.GCAccountInfo, this);
        eventSystem.subscribeEvent(EventId.GCSyncMailInfo, this);
        eventSystem.subscribeEvent(EventId.GCSyncRelationInfo, this);
        eventSystem.subscribeEvent(EventId.GCTokenLogin, this);
        eventSystem.subscribeEvent(EventId.GCCurPosition, this);
        eventSystem.subscribeEvent(EventId.SocketClosedUnexpectedly, this);
        eventSystem.subscribeEvent(EventId.GCMatchGameProgressing, this);
        eventSystem.subscribeEvent(EventId.GCCompetitionResult, this);
        eventSystem.subscribeEvent(EventId.GCMatchGameInfo, this);
        eventSystem.subscribeEvent(EventId.GCSortedAccountList, this);
        eventSystem.subscribeEvent(EventId.GCAccountInfos, this);
        eventSystem.subscribeEvent(EventId.GCIapResponse, this);
        eventSystem.subscribeEvent(EventId.HttpFileLoaderServiceLoadFileFromServerSuccess, this);
        eventSystem.subscribeEvent(EventId.LocalFIleLoaderServiceLoadFileFromLocalSuccess, this);
        eventSystem.subscribeEvent(EventId.GCIapAlipayPayResponse, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.GCNetHeartBeatFeedback:
                {
                    NetHeartBeatFeedback p = eventObject.m_eventData as NetHeartBeatFeedback;
                    // The request and return timestamps are both parsed into DateTime values.
                    // Their difference in seconds becomes the socket's HeartBeatDelayTime.
                    DateTime requestTime = TimeUtil.StringToDateTime(p.requestTimeStamp);
                    DateTime returnTime = TimeUtil.StringToDateTime(p.returnTimeStamp);
                    double delayTime = TimeUtil.TimeSpanInSecond(requestTime, returnTime);
                    this.SocketClient.HeartBeatDelayTime = delayTime;
                    // A delay above five times SocketConstant.DelayWarningTime only logs a
                    // warning. The connection and the app are left as they are.
                    if (delayTime > SocketConstant.DelayWarningTime * 5)
                    {
                        LogUtil.Warning("NetworkWeakAndQuitApp. delayTime = " + delayTime);
                    }
                }
                break;
            case EventId.GCLogin:
                {
                    GCLogin income = eventObject.m_eventData as GCLogin;
                    if (income.result)
                    {
                        m_UserName = income.userName;
                        m_token = income.token;
                        // Login fixes the current room server id to this constant before any
                        // GCCurPosition has arrived.
                        this.m_curRoomServerId = 1001;
                        this.SocketClient.SetAuthCompleted();
                        // Arms the one-time current-position request. It is sent at the end of the
                        // next GCAccountInfo case.
                        IsNeedSendCGCurPositionWhenRecvGCAccountInfo = true;
                    }
                    else
                    {
                        SocketClient socketClient = this.SocketClient;
                        // On a failed login the socket is disconnected and the load-test
                        // controller gets a LoginFailed step for this unit id. Outside a load test
                        // that id is -1.
                        socketClient.Disconnect(false, true);
                        Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.LoginFailed, LoadTestUnitId);
                    }
                }
                break;
            case EventId.GCTokenLogin:
                {
                    GCTokenLogin income = eventObject.m_eventData as GCTokenLogin;
                    if (income.result)
                    {
                        this.SocketClient.SetAuthCompleted();
                    }
                    else
                    {
                        // Uses GameUtil.GetSocketClient directly, not the SocketClient property.
                        // In a load test this acts on the game's own client and not on the unit's.
                        SocketClient socketClient = GameUtil.GetSocketClient();
                        socketClient.Disconnect(false, true);
                    }
                    // A token login that is not a client reconnect is treated as a room change.
                    // For example, isClientReconnect false sets IsChangeRoom to true, and that
                    // later makes GCAccountInfo send CGCurPosition.
                    IsChangeRoom = !income.isClientReconnect;
                }
                break;
            case EventId.GCAccountInfo:
                {
                    GCAccountInfo income = eventObject.m_eventData as GCAccountInfo;
                    // Compared with the user name from login. UserName is null until GCLogin
                    // succeeds, so a GCAccountInfo that arrives before that throws
                    // NullReferenceException here.
                    if (UserName.Equals(income.userName))
                    {
                        m_userAuthorType = income.userAuthorType;
                        m_UserId = income.userId;
                        m_NickName = income.nickName;
                        m_headIconId = income.headIconId;
                        m_chatForbidden = income.chatForbidden;
                        // Snapshots the old values before the message overwrites them. Example:
                        // Gold 100 locally and 150 in the message gives before-change 100 and
                        // current 150.
                        foreach (var key in PlayerAttribute.Keys)
                        {
                            PlayerAttributeBeforeChange[key] = PlayerAttribute[key];
                        }
                        foreach (PlayerAttributeKeyValue kv in income.playerAttributeKeyValues)
                        {
                            PlayerAttribute[kv.key] = kv.value;
                        }
                        // On the first message the snapshot is overwritten with the new values.
                        // Gold 150 then shows no change until a later message differs.
                        if (!m_playerAttributeBeforeChangeInitialized)
                        {
                            foreach (var key in PlayerAttribute.Keys)
                            {
                                PlayerAttributeBeforeChange[key] = PlayerAttribute[key];
                            }
                            m_playerAttributeBeforeChangeInitialized = true;
                        }
                        // Clear followed by Add replaces the whole record. Dictionary.Add throws
                        // ArgumentException if the message repeats a key, and the same holds for
                        // the two dictionaries below.
                        ActionRecord.Clear();
                        foreach (ActionRecordKeyValue kv in income.actionRecordKeyValues)
                        {
                            ActionRecord.Add(kv.key, kv.value);
                        }
                        GameConfigIdCompletedCount.Clear();
                        foreach (IntIntKeyValue kv in income.gameConfigIdCompletedCountKeyValues)
                        {
                            GameConfigIdCompletedCount.Add(kv.key, kv.value);
                        }
                        GameTypeWinStreakCount.Clear();
                        foreach (IntIntKeyValue kv in income.gameTypeWinStreakCountKeyValues)
                        {
                            GameTypeWinStreakCount.Add((GameType)kv.key, kv.value);
                        }
                        UsePrivateCardTemplateIds.Clear();
                        UsePrivateCardTemplateIds.AddRange(income.usePrivateCardTemplateIds);
                        ItemInfos.Clear();
                        ItemInfos.AddRange(income.itemInfos);
                        MissionInfos.Clear();
                        MissionInfos.AddRange(income.missionInfos);
                        // Mission recommendations are recomputed only after MissionInfos has been
                        // refilled, so the counts reflect this message.
                        CheckMissionRecommond(MissionActivityType.Scenario);
                        CheckMissionRecommond(MissionActivityType.Daily);
                        CheckBrokeRewardRecommond();
                        // The grade comes from the Score just written. Its HeadIconId then
                        // replaces the headIconId that this same message set a few lines above.
                        m_curGradeTemplate = FindGradeTemplate(Score);
                        m_headIconId = m_curGradeTemplate.HeadIconId;
                        LogUtil.Info("gradeTitle = " + m_curGradeTemplate.Title);
                    }
                    else
                    {
                        LogUtil.Info("Other's account data. userName = " + income.userName);
                        foreach (PlayerAttributeKeyValue kv in income.playerAttributeKeyValues)
                        {
                            LogUtil.Info("  " + kv.key + " = " + kv.value);
                        }
                    }
                    // Runs for this user's account messages and for other players' alike. It sends
                    // the position request when login armed the flag or a room change is pending,
                    // and clears only the login flag.
                    if (IsNeedSendCGCurPositionWhenRecvGCAccountInfo || IsChangeRoom)
                    {
                        SendCurPosition();
                        IsNeedSendCGCurPositionWhenRecvGCAccountInfo = false;
                    }
                }
                break;
            case EventId.GCCurPosition:
                {
                    GCCurPosition income = eventObject.m_eventData as GCCurPosition;
                    m_targetPosition = AccountPositionUtil.CopyTo(income.targetPosition);
                    // IsChangeRoom is true when the target room server differs from the server the
                    // socket is connected to now.
                    IsChangeRoom = this.SocketClient.ServerId == income.targetPosition.roomServerId ? false : true;
                    if (income.needChangeRoom)
                    {
                        // Before switching rooms the client announces that it is leaving, drops
                        // the connection and points the socket at the new address. The token login
                        // to the new server is sent by the SocketClosedUnexpectedly case.
                        CGLeaveRoom cgLeaveRoom = new CGLeaveRoom();
                        cgLeaveRoom.userName = UserName;
                        this.SocketClient.SendMessage(cgLeaveRoom);
                        this.SocketClient.Disconnect(true, false);
                        this.SocketClient.SetDomainAndPort(income.targetIp, income.targetPort, income.targetPosition.roomServerId);
                    }
                }
                break;
            case EventId.SocketClosedUnexpectedly:
                {
                    // A close the client asked for is ignored. Only unexpected closes go on to a
                    // reconnect or to the quit dialog.
                    if (this.SocketClient.ClientWantToDisconnect)
                    {
                        break;
                    }
                    if (IsChangeRoom)
                    {
                        // Connect runs only when AutoReconnect is on, because the &&
                        // short-circuits. After a successful connect the stored user name and
                        // token log in again without a password.
                        if (this.SocketClient.AutoReconnect && this.SocketClient.Connect(true))
                        {
                            CGTokenLogin cgTokenLogin = new CGTokenLogin();
                            cgTokenLogin.userName = UserName;
                            cgTokenLogin.token = Token;
                            // IsChangeRoom is true inside this branch, so isClientReconnect is
                            // always sent as false here.
                            cgTokenLogin.isClientReconnect = !IsChangeRoom;
                            this.SocketClient.SendMessage(cgTokenLogin);
                        }
                    }
                    else
                    {
                        // Any unexpected close that is not a room change ends in the quit dialog,
                        // which leads to a full reset.
                        ShowQuitGameConfirmDialog("HasDisconnected");
                    }
                }
                break;
            case EventId.GCMatchGameProgressing:
                {
                    GCMatchGameProgressing income = eventObject.m_eventData as GCMatchGameProgressing;
                    LogUtil.Info(" Signed Up userCount = " + income.signedUpPlayerCount);
                }
                break;
            case EventId.GCSyncMailInfo:
                {
                    GCSyncMailInfo income = eventObject.m_eventData as GCSyncMailInfo;
                    if (UserName.Equals(income.userName))
                    {
                        MailInfos.Clear();
                        MailInfos.AddRange(income.mailInfos);
                        // Mails are kept newest first after every sync, and the unread count is
                        // recomputed from the new list.
                        SortMails();
                        CheckUnreadMail();
                    }
                    break;
                }
            case EventId.GCSyncRelationInfo:
                {
                    GCSyncRelationInfo income = eventObject.m_eventData as GCSyncRelationInfo;
                    if (UserName.Equals(income.userName))
                    {
                        RelationInfos.Clear();
                        RelationInfos.AddRange(income.relationInfos);
                        // Besides sorting the relations, this sync also sorts the mail list again
                        // and refreshes the pending-application count.
                        SortMails();
                        SortRelationInfos();
                        CheckRelationShip();
                    }
                }
                break;
            case EventId.GCMatchGameInfo:
                {
                    GCMatchGameInfo income = eventObject.m_eventData as GCMatchGameInfo;
                    if (income.matched)
                    {
                        // On a match, the hall module's selected game config is set to the config
                        // the server matched.
                        GameUtil.getHallDataModule().CurSelectedGameConfigId = income.gameConfigId;
                    }
                }
                break;
            case EventId.GCCompetitionResult:
                {

                    GCCompetitionResult income = eventObject.m_eventData as GCCompetitionResult;
                    m_CompetitionResultAttr.Clear();
                    foreach (var keyValue in income.bonusPlayerAttributeKeyValues)
                    {
                        // If the message repeats a key, only its first value is kept and later
                        // ones are dropped.
                        if (!m_CompetitionResultAttr.ContainsKey(keyValue.key))
                        {
                            m_CompetitionResultAttr.Add(keyValue.key, keyValue.value);
                        }
                    }
                    LogUtil.Info(" Competition Result ranking = " + income.ranking);
                }
                break;
            case EventId.GCSortedAccountList:
                {
                    GCSortedAccountList income = eventObject.m_eventData as GCSortedAccountList;
                    LogUtil.Info(" Sorted Account Infos Type = " + income.rankingType + " Count=" + income.accountInfos.Count);
                    // Replaces the whole cached ranking page with the list from this message.
                    m_SortedAccountList.Clear();
                    m_SortedAccountList.AddRange(income.accountInfos);
                    break;
                }
            case EventId.GCAccountInfos:
                {
                    GCAccountInfos income = eventObject.m_eventData as GCAccountInfos;
                    foreach (AccountInfoForPublish info in income.accountInfos)
                    {
                        // Inserts new users and overwrites known ones, so the cache keeps the
                        // latest info per userId. OpenedGiftsUpdate is then dispatched once per
                        // message.
                        if (!AccountInfoForPublishs.ContainsKey(info.userId))
                        {
                            AccountInfoForPublishs.Add(info.userId, info);
                        }
                        else
                        {
                            AccountInfoForPublishs[info.userId] = info;
                        }
                    }
                    GameUtil.DispatchEvent(EventId.OpenedGiftsUpdate);
                    break;
                }
            case EventId.GCIapResponse:
                {
                    GCIapResponse income = eventObject.m_eventData as GCIapResponse;
                    // The localized failReason is shown for every response. This case does not
                    // look at a result flag.
                    string failContext = GameUtil.GetLocalString(income.failReason);
                    GameUtil.showPromptForSystemMessage(failContext);
                    break;
                }
            case EventId.HttpFileLoaderServiceLoadFileFromServerSuccess:
                {
                    HttpFileLoaderModule.HttpFileLoaderInfo info = eventObject.m_eventData as HttpFileLoaderModule.HttpFileLoaderInfo;
                    LogUtil.Info(info.HttpLoadPath);
                    // Downloads form a chain. GameConfig queues the version list, the version list
                    // queues the server list that matches GameVersion.Version, and the server list
                    // dispatches ServerListConfigLoadSuccess.
                    if (info.HttpFileLoaderInfoType == HttpFileLoaderModule.HttpFileLoaderInfoType.VersionListConfig)
                    {
                        Singleton<GameApp>.getSingleton().InitVersionListConfig(info.LocalSavePath);
                        VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
                        // If no version config matches the running version, no server list is
                        // queued, and ServerListConfigLoadSuccess is not raised through this
                        // chain.
                        if (versionConfig != null)
                        {
                            Singleton<GameApp>.getSingleton().AddDownloadServerConfigList(versionConfig.serverListConfigUrl);
                        }
                    }
                    else if (info.HttpFileLoaderInfoType == HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList)
                    {
                        Singleton<GameApp>.getSingleton().InitServerListConfig(info.LocalSavePath);
                        GameUtil.DispatchEvent(EventId.ServerListConfigLoadSuccess);
                    }
                    else if (info.HttpFileLoaderInfoType == HttpFileLoaderModule.HttpFileLoaderInfoType.GameConfig)
                    {
                        Singleton<GameConfig>.getSingleton().loadGameConfig(info.LocalSavePath);
                        Singleton<GameApp>.getSingleton().AddDownloadVersionListConfig(Singleton<GameConfig>.getSingleton().VersionListConfigUrl);
                    }
                    break;
                }
            case EventId.LocalFIleLoaderServiceLoadFileFromLocalSuccess:
                {
                    LocalFileLoaderModule.LocalFileLoaderInfo info = eventObject.m_eventData as LocalFileLoaderModule.LocalFileLoaderInfo;
                    if (info.LocalFileLoaderInfoType == LocalFileLoaderModule.LocalFileLoaderInfoType.StreamingAssets)
                    {
                        // Only a StreamingAssets file whose sub-path equals the sale channel
                        // config path is loaded. The sale channel is logged after every local file
                        // load, matching or not.
                        if (info.SubPath.Equals(Singleton<SaleChannelConfig>.getSingleton().GetConfigFilePath()))
                        {
                            Singleton<SaleChannelConfig>.getSingleton().Load(info.FileBytes);
                        }
                    }
                    LogUtilServer.All.Info("Sale Channel = " + Singleton<SaleChannelConfig>.getSingleton().SaleChannel);
                }
                break;
            case EventId.GCIapAlipayPayResponse:
                {
                    GCIapAlipayPayResponse income = eventObject.m_eventData as GCIapAlipayPayResponse;
                    string failContext = GameUtil.GetLocalString(income.failReason);
                    GameUtil.showPromptForSystemMessage(failContext);
                    // The fail reason is shown first in every case. The payment page opens only
                    // when result is true.
                    if (!income.result)
                    {
                        break;
                    }
                    Application.OpenURL(income.payWebPageContextUrl);
                    break;
                }
        }
    }

    /// <summary>
    /// Walks the grade elements in their stored order and keeps the last one whose ScoreMin is at
    /// or below score, stopping at the first that is above it. A score below every ScoreMin returns
    /// the first element, and null comes back only when there are no elements.
    /// </summary>
    public Grade_Grade FindGradeTemplate(long score)
    {
        Grade_Grade result = null;
        var grade_Grade = LocalModelManager.Instance.GetGrade_GradeModelInstance().GetAllElements();
        foreach (Grade_Grade ele in grade_Grade)
        {
            if (result == null)
            {
                result = ele;
            }
            // The early break relies on ascending ScoreMin. Example with tiers 0, 100 and 500 and
            // score 250: the 0 and 100 tiers both match, 500 breaks the loop, and the 100 tier is
            // returned.
            if (score >= ele.ScoreMin)
            {
                result = ele;
            }
            else
            {
                break;
            }
        }
        if (result == null)
        {
            LogUtil.Error("Didn't find GradeTemplate for score = " + score);
        }
        return result;
    }

    /// <summary>
    /// Removes the socket component and then closes the confirm, guide-click-prevent and loading
    /// views if they are open. It then shows a single-button message box whose OK calls
    /// OnDisconnectConfirmOk.
    /// </summary>
    public void ShowQuitGameConfirmDialog(string reasonStringId)
    {
        MonoBehaviour.Destroy(Singleton<GameApp>.getSingleton().GameLauncher.GetComponent<SocketClientComponent>());
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ConfirmBoxViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.ConfirmBoxViewModule);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GuideClickPreventViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.LoadingPanelViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.LoadingPanelViewModule);
        }
        GameUtil.showMessageBox(GameLogic.GameLocalString.getStringTF(reasonStringId), AskMessegeType.OnlyComfirm, MessageBlockType.NoBlock, 0, 0,
            OnDisconnectConfirmOk, null, true, null);
    }

    /// <summary>
    /// Resets the whole app through GameApp.ResetAll once the player confirms the disconnect
    /// message.
    /// </summary>
    protected void OnDisconnectConfirmOk(ConfirmDelegateData userData, object data)
    {
        LogUtil.Info("OnDisconnectConfirmOk");
        Singleton<GameApp>.getSingleton().ResetAll();
    }

    /// <summary>
    /// An exchange sort that leaves mails in descending SendTime order, newest first. Example:
    /// times 1, 3, 2 become 3, 2, 1. It takes O(n²) comparisons and does not keep the order of
    /// equal times.
    /// </summary>
    public void SortMails()
    {
        for (int i = 0; i < m_mailInfos.Count - 1; i++)
        {
            for (int j = i + 1; j < m_mailInfos.Count; j++)
            {
                if (m_mailInfos[i].SendTime.CompareTo(m_mailInfos[j].SendTime) < 0)
                {
                    MailInfo temp = m_mailInfos[i];
                    m_mailInfos[i] = m_mailInfos[j];
                    m_mailInfos[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// The same exchange sort as SortMails, ordering relations by descending StartTime.
    /// </summary>
    public void SortRelationInfos()
    {
        for (int i = 0; i < m_relationInfos.Count - 1; i++)
        {
            for (int j = i + 1; j < m_relationInfos.Count; j++)
            {
                if (m_relationInfos[i].StartTime.CompareTo(m_relationInfos[j].StartTime) < 0)
                {
                    RelationInfo temp = m_relationInfos[i];
                    m_relationInfos[i] = m_relationInfos[j];
                    m_relationInfos[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// The registration result comes back as a server message that this module does not handle.
    /// </summary>
    public void SendRegister(string userName, string password, string nickName, string source, int refereeUserId)
    {
        CGRegister cgRegister = new CGRegister();
        cgRegister.userName = userName;
        cgRegister.password = password;
        cgRegister.nickName = nickName;
        cgRegister.source = source;
        cgRegister.refereeUserId = refereeUserId;
        SocketClient.SendMessage(cgRegister);
    }

    public void SendSubmitClientInfo()
    {
        CGSubmitClientInfo request = new CGSubmitClientInfo();
        request.gameVersion = GameVersion.Version;
        SocketClient.SendMessage(request);
    }

    /// <summary>
    /// The platform string comes from Unity's Application.platform. The server reply is handled in
    /// the GCLogin case.
    /// </summary>
    public void SendLogin(string userName, string password)
    {
        CGLogin cgLogin = new CGLogin();
        cgLogin.userName = userName;
        cgLogin.password = password;
        cgLogin.platform = Application.platform.ToString();
        SocketClient.SendMessage(cgLogin);
    }

    public void SendRoomList()
    {
        CGRoomList cgRoomList = new CGRoomList();
        SocketClient.SendMessage(cgRoomList);
    }

    /// <summary>
    /// The reply arrives as GCCurPosition, which may move the client to another room server.
    /// </summary>
    public void SendCurPosition()
    {
        CGCurPosition cgCurPosition = new CGCurPosition();
        cgCurPosition.userName = UserName;
        SocketClient.SendMessage(cgCurPosition);
    }

    /// <summary>
    /// Only the sender, receiver, subject and body are filled in. The send time and other mail
    /// fields are left to the server.
    /// </summary>
    public void SendMail(long receiverUserId, string subject, string context)
    {
        CGSendMail cgSentMail = new CGSendMail();
        cgSentMail.mailInfo = new MailInfo();
        cgSentMail.mailInfo.SenderUserId = UserId;
        cgSentMail.mailInfo.ReceiverUserId = receiverUserId;
        cgSentMail.mailInfo.Subject = subject;
        cgSentMail.mailInfo.Context = context;
        SocketClient.SendMessage(cgSentMail);
    }

    public void ReadMail(int mailIndex)
    {
        CGReadMail cgReadMail = new CGReadMail();
        cgReadMail.userName = UserName;
        cgReadMail.mailIndex = mailIndex;
        // The read time is the local clock formatted by TimeUtil. mailIndex is sent to the server
        // as given.
        cgReadMail.readTime = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
        SocketClient.SendMessage(cgReadMail);
    }

    public void SendIapRequest(ShopChannelType shopChannelType, string productId, string transactionId, int shopPackageId, string receiptData, int retryCount)
    {
        CGIapRequest request = new CGIapRequest();
        request.userName = UserName;
        request.shopChannelType = shopChannelType;
        request.shopPackageId = shopPackageId;
        request.retryCount = retryCount;
        request.productId = productId;
        request.transactionId = transactionId;
        request.receiptData = receiptData;
        SocketClient.SendMessage(request);
    }

    /// <summary>
    /// The reply arrives as GCSortedAccountList and replaces SortedAccountList.
    /// </summary>
    public void RequestRankingInfos(RankingSortType type, int startPos, int count)
    {
        CGRequestRankingInfos request = new CGRequestRankingInfos();
        request.userName = UserName;
        request.rankingType = type;
        request.needCount = count;
        request.startIndex = startPos;
        SocketClient.SendMessage(request);
    }

    public bool HasReferee()
    {
        // True when any relation has type Referee.
        var targetRelationInfo = RelationInfos.Find((p) => { return p.RelationType == RelationType.Referee; });
        if (targetRelationInfo == null)
        {
            return false;
        }
        return true;
    }

    public bool IsFriend(long userId)
    {
        // Referee, Mentees and Friends relations all count as friends for the given user. Pending
        // applications do not count.
        var targetRelationInfo = RelationInfos.Find((p) => { return p.RelationUserId == userId && (p.RelationType == RelationType.Referee || p.RelationType == RelationType.Mentees || p.RelationType == RelationType.Friends); });
        if (targetRelationInfo == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Always returns false. The broke-reward recommendation is therefore always disabled, and
    /// CheckShopRecommond can only return true through its RMB test.
    /// </summary>
    public bool CanGetBrokeReward()
    {
        return false;
    }

    /// <summary>
    /// Counts missions that are complete and belong to the given activity type, skipping the
    /// broke-reward template. Example: two complete Daily missions and one unfinished Scenario
    /// mission enable CanGetActivityReward with count 2 and disable CanGetMissionReward with count
    /// 0.
    /// </summary>
    private void CheckMissionRecommond(MissionActivityType missionActivityType)
    {
        bool canGetReward = false;
        int count = 0;
        foreach (MissionInfo missionInfo in MissionInfos)
        {
            if (missionInfo.MissionTemplateId == BROKE_REWARD_MISSION_TEMPLATE_ID)
            {
                continue;
            }
            var mission_Mission = LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfo.MissionTemplateId);
            if (mission_Mission.MissionActivityType == (int)missionActivityType && missionInfo.MissionStatusType == MissionStatusType.MCT_Complete)
            {
                canGetReward = true;
                ++count;
            }
        }
        RecommendType recommendType;
        switch (missionActivityType)
        {
            case MissionActivityType.Daily:
                {
                    recommendType = RecommendType.CanGetActivityReward;
                    break;
                }
            case MissionActivityType.Scenario:
                {
                    recommendType = RecommendType.CanGetMissionReward;
                    break;
                }
            default:
                {
                    // Only Daily and Scenario have a recommend type. Any other value throws, after
                    // the loop above has already run.
                    throw new Exception("missionActivityType = " + missionActivityType);
                }
        }
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).
            SetEnable(recommendType, canGetReward, count);
    }

    /// <summary>
    /// Passes a count of 1 even when the flag is false.
    /// </summary>
    public void CheckBrokeRewardRecommond()
    {
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).
            SetEnable(RecommendType.BrokeReward, this.CanGetBrokeReward(), 1);
    }

    public bool CheckShopRecommond(int salePackageId)
    {
        var shop_SalePackage = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(salePackageId);
        // A package paid in RMB is recommended when its price is at or below the player's RMB
        // attribute. Example: price 30 with RMB 50 returns true.
        if (shop_SalePackage.PayType == (int)ShopPayType.RMB && shop_SalePackage.Price <= this.PlayerAttribute[PlayerAttributeKey.RMB])
        {
            return true;
        }
        if (CanGetBrokeReward() && salePackageId == GameUtil.getShopDataModule().BROKE_REWARD_GET_SALE_PACKAGE_TEMPLATE_ID)
        {
            return true;
        }
        return false;
    }

    public void CheckUnreadMail()
    {
        // Counts mails whose HasRead is false. The UnReadMail flag is enabled only when that count
        // is above zero.
        int count = MailInfos.Count(p => { return !p.HasRead; });
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).
            SetEnable(RecommendType.UnReadMail, count > 0, count);
    }

    public void CheckRelationShip()
    {
        // Only relations of type Applicative that are also enabled count as pending requests.
        int count = RelationInfos.Count(p => { return p.RelationType == RelationType.Applicative && p.Enable; });
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).
            SetEnable(RecommendType.RelationShip, count > 0, count);
    }

    /// <summary>
    /// Returns null for users not yet fetched. Callers can request them with
    /// SendRequestAccountInfos and read them again after GCAccountInfos arrives.
    /// </summary>
    public AccountInfoForPublish GetAccountInfoForPublish(long userId)
    {
        if (AccountInfoForPublishs.ContainsKey(userId))
        {
            return AccountInfoForPublishs[userId];
        }
        return null;
    }

    public void SendRequestAccountInfos(List<long> userIds)
    {
        var request = new CGRequestAccountInfos();
        // Appends to the request's own userIds list, so the caller's list is not kept by the
        // message.
        request.userIds.AddRange(userIds);
        SocketClient.SendMessage(request);
    }

    public void SendAddRelationInfoRequest(long targetUserId)
    {
        CGAddRelationInfoRequest request = new CGAddRelationInfoRequest();
        request.targetUserId = targetUserId;
        SocketClient.SendMessage(request);
    }

    /// <summary>
    /// Answers another user's add-relation request, with agree set to the player's choice.
    /// </summary>
    public void SendAddRelationInfoResponse(long requestUserId, bool agree)
    {
        CGAddRelationInfoResponse request = new CGAddRelationInfoResponse();
        request.requestUserId = requestUserId;
        request.agree = agree;
        SocketClient.SendMessage(request);
    }

    /// <summary>
    /// Asks the server to remove the relation with the given user.
    /// </summary>
    public void SendDelRelationInfoRequest(long userId)
    {
        CGDelRelationInfo request = new CGDelRelationInfo();
        request.targetUserId = userId;
        SocketClient.SendMessage(request);
    }
}
