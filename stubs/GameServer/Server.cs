// Stand-in for the game's server: accounts and sessions in memory; answers client info, register, login, token login, position, room list, test echo and GM queries.
// The other jobs' handlers stand in the Server.*.cs files beside it, one method On(Session, <request>) each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using ClientServerCommon;
using LocalModels.Bean;
using LocalModels.Model;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public class ServerSettings
    {
        public int Port = 8000;
        public string Version = GameVersion.Version;
        public bool Open = true;
        public int ServerId = 1001;
        public long InitialGold = 1000;
        // A human's turn, and the wait of an AI player before each of its moves, in seconds.
        public double TurnTime = GameLogic.GameConstant.MAX_ONE_TURN_TIME;
        public double AiDelay = 1;
        // Every game's deck in the Card table's order, as a GameConfig row's DebugDealer asks (reproducible games).
        public bool DebugDealer;
        public string DiscussUrl = "";
        public long InitialDiamond = 0;
        // The folder holding Tables/ (002_NetMessageCommon/Resources).
        public string ResourcesRoot;
    }

    public partial class Server
    {
        // Tips the client looks up in its LocalString table (GCLogin.tips).
        public const string TipUserNotExist = "LoginFailed_UserNotExist";
        public const string TipPasswordWrong = "LoginFailed_PasswordWrong";
        public const string TipVersion = "GameVersionUpInfo";
        public const string TipServerClosed = "ServerIsClosed";
        // Shown by the client as is (GCRegister.failReason, SIMPLE notification).
        public const string TextNameTaken = "The user name is already taken.";
        public const string TextServerClosed = "The server is closed for maintenance. Please try again later.";

        partial class Account
        {
            public long UserId;
            public string UserName, Password, NickName, Token;
            public Dictionary<PlayerAttributeKey, long> Attributes = new Dictionary<PlayerAttributeKey, long>();
            public Dictionary<int, int> GameConfigIdCompletedCount = new Dictionary<int, int>();
            public Dictionary<GameType, int> WinStreakCount = new Dictionary<GameType, int>();
            public AccountPosition Position;
        }

        // One per connection; Account is set once a login or token login succeeds.
        class Session : NetContext
        {
            readonly string m_mark;
            public string ClientMainVersion;
            public Account Account;
            public Session(string mark) { m_mark = mark; }
            public override void OnInit() { }
            public override string OnGetNetContextMark() { return m_mark; }
            public override bool OnIsAuthNetMessage(NetMessage msg) { return true; }
            public override void OnBeforeCheckNetContextWaitSendMessage() { }
        }

        readonly ServerSettings m_settings;
        readonly SocketListenService m_service = new SocketListenService();
        readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        readonly Dictionary<Type, object> m_tables = new Dictionary<Type, object>();
        Thread m_logic;
        volatile bool m_running;

        public Server(ServerSettings settings)
        {
            m_settings = settings;
        }

        public bool Start()
        {
            m_service.SetListenIpAndPort(IPAddress.Loopback, m_settings.Port);
            // The server reads what clients send (CG) and writes what they read (GC).
            m_service.SetMessageRegister(new CGMessageRegister(), new GCMessageRegister());
            if (!m_service.Start())
            {
                return false;
            }
            m_running = true;
            m_logic = new Thread(() => { while (m_running) { lock (m_pumpLock) { Pump(); } Thread.Sleep(1); } });
            m_logic.Start();
            return true;
        }

        public void Stop()
        {
            m_running = false;
            m_logic.Join();
            m_service.Stop();
        }

        void Pump()
        {
            RunCommands();
            SocketInfo[] infos;
            lock (m_service.SocketInfoManager.ClientSocketListLock) { infos = m_service.SocketInfoManager.ClientSocketList.ToArray(); }
            foreach (SocketInfo info in infos)
            {
                foreach (NetMessage msg in info.ReceiveMessageQ.DequeueList())
                {
                    if (info.NetContext == null)
                    {
                        m_service.NetContextManager.Bind(new Session(info.Guid.ToString()), info, true);
                    }
                    try
                    {
                        Handle((Session)info.NetContext, msg.ProbuffObject);
                    }
                    catch (Exception e)
                    {
                        LogUtilServer.All.Error("Handling " + msg.MessageId + " failed.", e);
                        ReportSystemError((Session)info.NetContext, msg.ProbuffObject, e);
                    }
                }
                info.CheckNetContextWaitSendMessage();
            }
            UpdateTables();
            // Sessions of closed sockets go.
            foreach (NetContext context in m_service.NetContextManager.NetContextMap.Values.ToList())
            {
                if (context.SocketInfo == null || context.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed)
                {
                    m_service.NetContextManager.RemoveNetContext(context.GetNetContextMark());
                    Account account = ((Session)context).Account;
                    if (account != null && Online(account) == null)
                    {
                        LeaveMatches(account);
                    }
                }
            }
        }

        void Handle(Session session, object msg)
        {
            switch (msg)
            {
                case NetHeartBeat beat:
                    session.sendMessage(new NetHeartBeatFeedback { requestTimeStamp = beat.timeStamp, returnTimeStamp = TimeUtil.DateTimeToString(TimeUtil.NowDateTime()) });
                    break;
                case CGSubmitClientInfo info:
                    session.ClientMainVersion = GameVersion.GetMainVersion(info.gameVersion);
                    session.sendMessage(new GCSubmitClientInfo { gameServerVersion = m_settings.Version, clientDownloadUrl = "", serverIsOpen = m_settings.Open, disscusUrl = m_settings.DiscussUrl });
                    if (!m_settings.Open)
                    {
                        SystemNotification notification = new SystemNotification { title = "", context = TextServerClosed, systemNotificationType = SystemNotificationType.SIMPLE };
                        session.sendMessage(new GCSystemNotification { systemNotification = notification });
                    }
                    break;
                case CGRegister register:
                    OnRegister(session, register);
                    break;
                case CGLogin login:
                    OnLogin(session, login);
                    break;
                case CGTokenLogin tokenLogin:
                    {
                        Account account;
                        m_accounts.TryGetValue(tokenLogin.userName, out account);
                        bool result = account != null && account.Token != null && account.Token == tokenLogin.token;
                        session.sendMessage(new GCTokenLogin { result = result, isClientReconnect = tokenLogin.isClientReconnect });
                        if (result)
                        {
                            session.Account = account;
                            SendAccountInfoAndRoomList(session);
                            ClientReconnected(session, tokenLogin);
                        }
                        break;
                    }
                case CGCurPosition _ when session.Account != null:
                    {
                        AccountPosition position = session.Account.Position;
                        session.sendMessage(new GCCurPosition
                        {
                            userName = session.Account.UserName,
                            isReloginToGame = AccountPositionUtil.IsPointToSeat(position),
                            targetPosition = AccountPositionUtil.CopyTo(position),
                            needChangeRoom = position.roomServerId != m_settings.ServerId,
                            targetIp = IPAddress.Loopback.ToString(),
                            targetPort = PortOf(position.roomServerId),
                        });
                        break;
                    }
                case CGRoomList _ when session.Account != null:
                    session.sendMessage(BuildRoomList(session.Account));
                    break;
                case CGTest test:
                    session.sendMessage(new GCTest { response = test.request });
                    break;
                case CGGM gm when session.Account != null:
                    OnGm(session, gm);
                    break;
                default:
                    MethodInfo handler = typeof(Server).GetMethod("On", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Session), msg.GetType() }, null);
                    if (handler != null && session.Account != null)
                    {
                        handler.Invoke(this, new[] { session, msg });
                    }
                    else
                    {
                        LogUtilServer.All.Info("Unanswered " + msg.GetType().Name);
                    }
                    break;
            }
        }

        // A shipped table (ResourcesRoot/Tables/<data file>.txt), read on first use; TModel is its LocalModels.Model class.
        TModel Table<TModel>(string dataFile) where TModel : new()
        {
            object model;
            if (!m_tables.TryGetValue(typeof(TModel), out model))
            {
                model = new TModel();
                string path = Path.Combine(m_settings.ResourcesRoot, "Tables", dataFile + ".txt");
                if (File.Exists(path))
                {
                    typeof(TModel).GetMethod("LoadText").Invoke(model, new object[] { dataFile, File.ReadAllText(path) });
                }
                else
                {
                    LogUtilServer.All.Error("Didn't find table. " + path);
                }
                m_tables[typeof(TModel)] = model;
            }
            return (TModel)model;
        }

        // The session of that account while it is online, else null.
        Session Online(Account account)
        {
            return m_service.NetContextManager.NetContextMap.Values.Cast<Session>().FirstOrDefault(s => s.Account == account && s.SocketInfo != null && s.SocketInfo.SocketInfoStatus != SocketInfoStatus.Closed);
        }

        // The GM commands the stand-in knows; others are logged and dropped.
        void OnGm(Session session, CGGM request)
        {
            switch (request.gmCommand)
            {
                case "queryServiceInfo":
                    session.sendMessage(new GCQueryServiceInfo
                    {
                        userName = session.Account.UserName,
                        serviceInfo = "serverId = " + m_settings.ServerId + " port = " + m_settings.Port + " open = " + m_settings.Open
                            + "\naccounts = " + m_accounts.Count + " online = " + m_service.NetContextManager.NetContextMap.Values.Count(c => ((Session)c).Account != null),
                        gameVersion = m_settings.Version,
                    });
                    break;
                case "globalSystemNotification":
                    LogUtilServer.All.Info(GlobalSystemNotification(request.gmParams));
                    break;
                default:
                    if (Gm(session, request)) break;
                    LogUtilServer.All.Info("Unknown GM command " + request.gmCommand + " from " + session.Account.UserName);
                    break;
            }
        }

        void OnRegister(Session session, CGRegister request)
        {
            GCRegister reply = new GCRegister { userName = request.userName, failReason = "" };
            if (m_accounts.ContainsKey(request.userName))
            {
                reply.failReason = TextNameTaken;
            }
            else
            {
                Account account = new Account { UserId = m_accounts.Count + 1, UserName = request.userName, Password = request.password, NickName = request.nickName };
                foreach (PlayerAttributeKey key in Enum.GetValues(typeof(PlayerAttributeKey)))
                {
                    account.Attributes[key] = 0;
                }
                account.Attributes[PlayerAttributeKey.Gold] = m_settings.InitialGold;
                account.Attributes[PlayerAttributeKey.Diamond] = m_settings.InitialDiamond;
                foreach (GameType type in Enum.GetValues(typeof(GameType)))
                {
                    account.WinStreakCount[type] = 0;
                }
                m_accounts.Add(account.UserName, account);
                reply.result = true;
            }
            session.sendMessage(reply);
        }

        void OnLogin(Session session, CGLogin request)
        {
            Account account;
            m_accounts.TryGetValue(request.userName, out account);
            GCLogin reply = new GCLogin { userName = request.userName, token = "", tips = "" };
            if (!m_settings.Open)
            {
                reply.tips = TipServerClosed;
            }
            else if (session.ClientMainVersion != GameVersion.GetMainVersion(m_settings.Version))
            {
                reply.tips = TipVersion;
            }
            else if (account == null)
            {
                reply.tips = TipUserNotExist;
            }
            else if (account.Password != request.password)
            {
                reply.tips = TipPasswordWrong;
            }
            else
            {
                account.Token = Guid.NewGuid().ToString("N");
                // A fresh login is in this server's hall, or at its seat while its game plays on.
                account.Position = LoginPosition(account);
                session.Account = account;
                reply.result = true;
                reply.token = account.Token;
            }
            session.sendMessage(reply);
            if (reply.result)
            {
                SendAccountInfoAndRoomList(session);
            }
        }

        // A finished game of that row counts for the account: the rows waiting on it open.
        public void CompleteGame(string userName, int gameConfigId)
        {
            Dictionary<int, int> completed = m_accounts[userName].GameConfigIdCompletedCount;
            int count;
            completed.TryGetValue(gameConfigId, out count);
            completed[gameConfigId] = count + 1;
        }

        void SendAccountInfoAndRoomList(Session session)
        {
            SendAccountInfo(session);
            session.sendMessage(BuildRoomList(session.Account));
            SendRelationAndMailInfo(session);
        }

        // The account as the client's AccountDataModule takes it; sent again whenever it changes.
        void SendAccountInfo(Session session)
        {
            Account account = session.Account;
            GCAccountInfo info = new GCAccountInfo
            {
                userName = account.UserName,
                userAuthorType = UserAuthorType.SNS_Formal,
                userId = account.UserId,
                nickName = account.NickName,
                chatForbidden = false,
            };
            info.playerAttributeKeyValues.AddRange(PlayerAttributeUtil.ConvertDictionaryToList(account.Attributes));
            info.actionRecordKeyValues.Add(new ActionRecordKeyValue { key = ActionRecordKey.CURGameActionRecord, value = 0 });
            info.actionRecordKeyValues.Add(new ActionRecordKeyValue { key = ActionRecordKey.CurMatchNeedGold, value = (int)Record(account, (int)ActionRecordKey.CurMatchNeedGold) });
            info.actionRecordKeyValues.Add(new ActionRecordKeyValue { key = ActionRecordKey.NumberOfGamesHaveCompleted, value = account.GameConfigIdCompletedCount.Values.Sum() });
            foreach (KeyValuePair<int, int> kv in account.GameConfigIdCompletedCount)
            {
                info.gameConfigIdCompletedCountKeyValues.Add(new IntIntKeyValue { key = kv.Key, value = kv.Value });
            }
            foreach (KeyValuePair<GameType, int> kv in account.WinStreakCount)
            {
                info.gameTypeWinStreakCountKeyValues.Add(new IntIntKeyValue { key = (int)kv.Key, value = kv.Value });
            }
            info.usePrivateCardTemplateIds.AddRange(account.UsePrivateCardTemplateIds);
            AddItemsAndMissions(account, info);
            session.sendMessage(info);
        }

        // Every GameConfig row; a row waiting on another is open once the account completed that one.
        GCRoomList BuildRoomList(Account account)
        {
            GCRoomList list = new GCRoomList { boardcast = false };
            foreach (GameConfig_GameConfig config in Table<GameConfig_GameConfigModel>(GameConfig_GameConfig.data_file).GetAllElements())
            {
                int completed, preCompleted;
                account.GameConfigIdCompletedCount.TryGetValue(config.Id, out completed);
                account.GameConfigIdCompletedCount.TryGetValue(config.PreCompletedGameConfigId, out preCompleted);
                list.gameConfigRunTimeInfos.Add(new GameConfigRunTimeInfo
                {
                    gameConfigId = config.Id,
                    enableEnter = config.PreCompletedGameConfigId <= 0 || preCompleted > 0,
                    gameCompletedCount = completed,
                    wantToMatchPlayerCount = WaitingCount(config.Id),
                });
            }
            return list;
        }
    }
}
