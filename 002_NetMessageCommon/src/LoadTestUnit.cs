/*
 * Represents one simulated client in a load test, identified by an integer id and owning its own
 * socket client, EventSystem, data modules and performance probes. Init must run before
 * ConnectServer and the module getters, because it creates the socket client and the module
 * manager. Init also wires both of them to the unit's private EventSystem, so the modules
 * subscribe there and not on the global singleton. ConnectServer records the outcome in
 * CurrentStep, which LoadTestActionManager and LoadTestReporter read.
 */
using System;

public class LoadTestUnit
    {
        private SocketClient m_socketClient;
        private EventSystem m_eventSystem;
        private DataModuleManager m_dataModuleManager;

        private int m_id;
        private string m_userName;

        /// <summary>
        /// Set when the instance is constructed, so every unit carries its own value regardless of
        /// its id.
        /// </summary>
        private Guid m_guid = Guid.NewGuid();

        /// <summary>
        /// Per-unit timer store; probes are keyed by the step name that Enum.GetName returns.
        /// </summary>
        private CommonDll.CommonUtils.Profermance.ProfermanceManager m_profermanceManager = new CommonDll.CommonUtils.Profermance.ProfermanceManager();

        public LoadTestUnit(int id, string userName)
        {
            m_id = id;
            m_userName = userName;
        }


        public SocketClient SocketClient
        {
            get
            {
                return m_socketClient;
            }
        }

        public EventSystem EventSystem
        {
            get
            {
                return m_eventSystem;
            }
        }

        public DataModuleManager DataModuleManager
        {
            get
            {
                return m_dataModuleManager;
            }
        }

        public Guid Guid
        {
            get
            {
                return m_guid;
            }
        }

        public int Id
        {
            get
            {
                return m_id;
            }
        }

        public string UserName
        {
            get
            {
                return m_userName;
            }
        }

        /// <summary>
        /// Written by ConnectServer, LoadTestActionManager.DoAction and
        /// LoadTestUtil.SetCurrentStep; until then it holds the enum's zero value.
        /// </summary>
        public LoadTestStep CurrentStep
        {
            get;
            set;
        }

        public CommonDll.CommonUtils.Profermance.ProfermanceManager ProfermanceManager
        {
            get { return m_profermanceManager; }
        }


        public void Init()
        {
            m_socketClient = Singleton<GameApp>.getSingleton().SocketClientComponent.GetOrCreateSocketClient(Id.ToString());
            // The socket client and the module manager get the same private EventSystem. The
            // manager's system must be set before any registerDataModule call, because
            // registration subscribes each module to whichever system is set at that moment.
            m_eventSystem = new EventSystem();
            SocketClient.SetSpecificEventSystem(EventSystem);

            m_dataModuleManager = new DataModuleManager();
            m_dataModuleManager.SetSpecificEventSystem(EventSystem);

            // Each module gets the unit id before it is registered, because registration calls its
            // OnSubscribeEvents at once.
            var accountDataModule = new AccountDataModule();
            accountDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(accountDataModule);

            var hallDataModule = new HallDataModule();
            hallDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(hallDataModule);

            var roomDataModule = new RoomDataModule();
            roomDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(roomDataModule);

            var tableDataModule = new TableDataModule();
            tableDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(tableDataModule);

            var gameDataModule = new GameDataModule();
            gameDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(gameDataModule);

            var chatDataModule = new ChatDataModule();
            chatDataModule.LoadTestUnitId = Id;
            m_dataModuleManager.registerDataModule(chatDataModule);
        }

        public bool ConnectServer()
        {
            // The address, port and server id come from the shared GameApp singleton, so every
            // unit connects to the same server.
            SocketClient.SetDomainAndPort(Singleton<GameApp>.getSingleton().GameServerDomainAddress, Singleton<GameApp>.getSingleton().GameServerPort, Singleton<GameApp>.getSingleton().GameServerId);
            var isSuccess = SocketClient.Connect(true);

            // CurrentStep is set here directly, with no probe started or stopped.
            if (isSuccess)
            {
                CurrentStep = LoadTestStep.ConnectSuccess;
                return true;
            }

            CurrentStep = LoadTestStep.ConnectFailed;
            return false;
        }

        /// <summary>
        /// Only the socket is pumped, once Init made it; modules act through events raised by it.
        /// </summary>
        public void Update()
        {
            if (SocketClient != null)
            {
                SocketClient.Update();
            }
        }

        /// <summary>
        /// Each getter fetches by a DataModuleName key; only three of the six modules registered in
        /// Init have such a getter.
        /// </summary>
        public AccountDataModule GetAccountDataModule()
        {
            return m_dataModuleManager.getDataModule<AccountDataModule>(DataModuleName.AccountDataModule);
        }

        public HallDataModule GetHallDataModule()
        {
            return m_dataModuleManager.getDataModule<HallDataModule>(DataModuleName.HallDataModule);
        }

        public GameDataModule GetGameDataModule()
        {
            return m_dataModuleManager.getDataModule<GameDataModule>(DataModuleName.GameDataModule);
        }

        public override string ToString()
        {
            // LoadTestReporter.LoadTestUnitStatistic returns this string.
            return "[ LoadTestUnit : " + CommonUtil.GetObjectPropertyValueToString(this) + " ]";
        }
    }
