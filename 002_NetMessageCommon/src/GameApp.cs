using UnityEngine;
using LocalModels;
using ServerCommon;
using ClientServerCommon;

/// <summary>
/// The client itself. The first update (from GameAppLauncher on "GameLauncher") builds the app:
/// log module, settings, tables, atlases, message registers, socket, data modules, animation event
/// modules, triggers and guides, load test, audio and scene DJs, views, debug GUI, file loaders;
/// then starts the config chain (gameconfig, version list, server list, each download's success
/// handled by AccountDataModule) and opens the Login view. Later updates pump audio, the game
/// countdowns, time tasks and load-test units; the socket client is pumped by its own component.
/// </summary>
public class GameApp
{
    /// <summary>
    /// Set before Start runs, so Start runs once only; if it throws, later updates skip it and go
    /// on to pump the managers.
    /// </summary>
    private bool m_started = false;
    private GameObject m_gameLauncher;
    private LogModule m_logModule;
    private SocketClientComponent m_socketClientComponent;
    private AudioEffectDJ m_audioEffectDJ;
    private SceneEffect m_sceneEffectDJ;
    private ServerListConfig m_serverListConfig;
    private string m_gameServerDomainAddress;
    private int m_gameServerPort;
    /// <summary>
    /// Stays 0 until SetConnectGameServer runs, since gamesetting.xml gives only a domain and a
    /// port.
    /// </summary>
    private int m_gameServerId;

    public GameApp()
    {
    }

    public GameObject GameLauncher
    {
        get { return m_gameLauncher; }
    }

    public LogModule LogModule
    {
        get { return m_logModule; }
    }

    public SocketClientComponent SocketClientComponent
    {
        get { return m_socketClientComponent; }
    }

    public AudioEffectDJ AudioEffectDJ
    {
        get { return m_audioEffectDJ; }
    }

    public SceneEffect SceneEffectDJ
    {
        get { return m_sceneEffectDJ; }
    }

    /// <summary>
    /// Null until the server list has loaded.
    /// </summary>
    public ServerListConfig ServerListConfig
    {
        get { return m_serverListConfig; }
    }

    public string GameServerDomainAddress
    {
        get { return m_gameServerDomainAddress; }
    }

    public int GameServerPort
    {
        get { return m_gameServerPort; }
    }

    public int GameServerId
    {
        get { return m_gameServerId; }
    }

    public void update(float deltaTime)
    {
        // The first update only builds the app and returns, so nothing below is pumped before
        // Start has created it.
        if (!m_started)
        {
            m_started = true;
            Start();
            return;
        }

        Singleton<AudioEffectManager>.getSingleton().update(deltaTime);
        GameUtil.getGameDataModule().Update(deltaTime);
        TimeTaskManager.Instance.update();
        Singleton<LoadTestUnitManager>.getSingleton().Update();
    }

    private void Start()
    {
        // GameObject.Find returns null when no active object has this name, and every AddComponent
        // below would then throw.
        m_gameLauncher = GameObject.Find("GameLauncher");

        // log
        m_logModule = m_gameLauncher.AddComponent<LogModule>();

        // settings; the game server of gamesetting.xml holds until the server list picks one
        Singleton<GameConfig>.getSingleton().loadGameConfig();
        Singleton<GameSetting>.getSingleton().LoadGameSetting();
        m_gameServerDomainAddress = Singleton<GameSetting>.getSingleton().GameServerDomain;
        m_gameServerPort = Singleton<GameSetting>.getSingleton().GameServerPort;

        // tables load on first use; the local strings are needed by the first view
        LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance();

        // texture packer atlases of the card faces, boards and numbers
        TPFrameManager tpFrameManager = Singleton<TPFrameManager>.getSingleton();
        // Init comes before the atlases. One json file can back two frame names, as
        // "InScene/CardFace" does for the cards in hand and in capture.
        tpFrameManager.Init();
        tpFrameManager.InitByTexturePackerJson("InScene/CardFace", TPFrameName.CardInHandInScene);
        tpFrameManager.InitByTexturePackerJson("InScene/CardFace", TPFrameName.CardInCaptureInScene);
        tpFrameManager.InitByTexturePackerJson("InScene/Board", TPFrameName.StrategyBoardInScene);
        tpFrameManager.InitByTexturePackerJson("InScene/Board", TPFrameName.PassiveSkillBoardInScene);
        tpFrameManager.InitByTexturePackerJson("InScene/Number", TPFrameName.NumberInScene);
        tpFrameManager.InitByTexturePackerJson("InScene/Number", TPFrameName.DealerNumberInScene);
        tpFrameManager.InitByTexturePackerJson("UI/CardFace", TPFrameName.CardInHandInUI);

        // message registers, then the socket
        Singleton<CGMessageRegister>.getSingleton();
        Singleton<GCMessageRegister>.getSingleton();
        m_socketClientComponent = m_gameLauncher.AddComponent<SocketClientComponent>();

        // Data modules register before the views, so they take each event before any view does;
        // ResetAll keeps this order.
        RegisterDataModules();
        RegisterAnimationEventHandlerModules();

        // trigger and guide handlers
        Singleton<TriggerHandlerManager>.getSingleton().Init();
        Singleton<GuideHandlerManager>.getSingleton().Init();

        // load test
        Singleton<LoadTestController>.getSingleton().Init(new CompetitionLoadTestActionManager());

        // audio and scene effects
        m_audioEffectDJ = m_gameLauncher.AddComponent<AudioEffectDJ>();
        // Init must come before StartDJ.
        m_audioEffectDJ.Init();
        m_audioEffectDJ.StartDJ();
        m_sceneEffectDJ = m_gameLauncher.AddComponent<SceneEffect>();
        m_sceneEffectDJ.Init();

        RegisterViewModules();

        // the debug GUI draws while GameSetting.OpenDebugGUI is on
        MonoSingleton<DebugGUI>.getSingleton();

        // file loaders; the sale channel comes from streaming assets
        FileLoaderModuleManager fileLoaderModuleManager = Singleton<FileLoaderModuleManager>.getSingleton();
        // The manager gets the launcher before any loader module is registered on it.
        fileLoaderModuleManager.Init(m_gameLauncher);
        fileLoaderModuleManager.RegisterFileLoaderModule<HttpFileLoaderModule>();
        fileLoaderModuleManager.RegisterFileLoaderModule<LocalFileLoaderModule>();
        // The name must match the type registered above, or no module is found.
        LocalFileLoaderModule localFileLoaderModule = fileLoaderModuleManager.GetFileLoaderModule<LocalFileLoaderModule>(FileLoaderModuleName.LocalFileLoaderModule);
        localFileLoaderModule.AddToLoader(LocalFileLoaderModule.LocalFileLoaderInfoType.StreamingAssets, Singleton<SaleChannelConfig>.getSingleton().GetConfigFilePath());
        localFileLoaderModule.StartLoad();

        // config chain: gameconfig -> version list -> server list
        GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.GameConfig,
            Singleton<GameConfig>.getSingleton().GameConfigUrl, Singleton<GameConfig>.getSingleton().GetGameConfigFilePathRemote());

        // Login opens without waiting for any config download to finish.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
    }

    /// <summary>
    /// Account comes before Hall: modules see an event in registration order.
    /// </summary>
    private void RegisterDataModules()
    {
        DataModuleManager dataModuleManager = Singleton<DataModuleManager>.getSingleton();
        dataModuleManager.registerDataModule(new AccountDataModule());
        dataModuleManager.registerDataModule(new HallDataModule());
        dataModuleManager.registerDataModule(new RoomDataModule());
        dataModuleManager.registerDataModule(new TableDataModule());
        dataModuleManager.registerDataModule(new GameDataModule());
        dataModuleManager.registerDataModule(new ChatDataModule());
        dataModuleManager.registerDataModule(new RecommendDataModule());
        dataModuleManager.registerDataModule(new ShopDataModule());
    }

    /// <summary>
    /// Screens sit on VL_NORMAL, boxes, prompts and guides over them on VL_POPUP, Loading on top.
    /// </summary>
    private void RegisterViewModules()
    {
        ViewModuleManager viewModuleManager = Singleton<ViewModuleManager>.getSingleton();
        // Init with the launcher comes before any view is registered.
        viewModuleManager.Init(m_gameLauncher);
        viewModuleManager.registerViewModule<LoginPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<RegisterPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<HallPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<RoomPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<TablePanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<GamePanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<GameControlPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<BattleStatusPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<RubbishCardPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<DiscardCapturePanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<SettingPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<ShopViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<RankingPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<MailPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<ActivityPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<MissionPanel>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<AccountInfoPanel>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<CardInfoViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<ChatGroupsPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<ChatRecordsPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<ChatRecordTipsPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<RelationShipPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<OtherAccountInfoViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<TestPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<UIEffectDemoPanelViewModule>(ViewLayer.VL_NORMAL);
        viewModuleManager.registerViewModule<CardDetailPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SelectActionPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SelectCampPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<QuickChatViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<InBattleSettingViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SettlePanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<ReportPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<CompetitionReportPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<StreakWinReportPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<HappyGameAwardPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<ExchangeCdKeyViewPanel>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<InviteIdInputPanel>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GiftMoneyInputPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GiftDetailPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SuggestionPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<DownloadClientPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GuideDialogPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GuideHintPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GuideLeadPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GuideAwardViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GuideClickPreventViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SystemInfoPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<SystemNotificationPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<GCExceptionPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<TipsPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<ConfirmBoxViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<PromptBoxPanelViewModule>(ViewLayer.VL_POPUP);
        viewModuleManager.registerViewModule<PromptViewModule>(ViewLayer.VL_POPUP);
        // Loading is the only view on VL_LOADING.
        viewModuleManager.registerViewModule<LoadingPanelViewModule>(ViewLayer.VL_LOADING);
    }

    private void RegisterAnimationEventHandlerModules()
    {
        AnimationEventHandlerModuleManager animationEventHandlerModuleManager = Singleton<AnimationEventHandlerModuleManager>.getSingleton();
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new PlayEffectAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new PostLocalMessageAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new PlayNormalAttackedAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new PlayPassiveSkillAttackedAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new TriggerEffectAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new FreezeCardMoveXYAnimationEventHandlerModule());
        animationEventHandlerModuleManager.registerAnimationEventHandlerModule(new PlaySoundAnimationEventHandlerModule());
    }

    private HttpFileLoaderModule GetHttpFileLoaderModule()
    {
        return Singleton<FileLoaderModuleManager>.getSingleton().GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
    }

    public void AddDownloadVersionListConfig(string url)
    {
        // The destination is fixed, so each version list download lands in the same file under the
        // extend data path.
        GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.VersionListConfig, url,
            GameUtil.getExtendDataPath() + "/" + VersionListConfig.ConfigFileName);
    }

    public void AddDownloadServerConfigList(string url)
    {
        // The destination is a fixed file, ServerListConfig.xml, under the extend data path.
        GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList, url,
            GameUtil.getExtendDataPath() + "/ServerListConfig.xml");
    }

    /// <summary>
    /// Replaces the version list (loading appends, so the old entries go first).
    /// </summary>
    public void InitVersionListConfig(string filePath)
    {
        VersionListConfig versionListConfig = Singleton<VersionListConfig>.getSingleton();
        versionListConfig.VersionConfigs.Clear();
        versionListConfig.LoadConfigFromXml(filePath);
        LogUtil.Info(versionListConfig.ToString());
    }

    /// <summary>
    /// Replaces the server list and connects to one of its game servers when it has any.
    /// </summary>
    public void InitServerListConfig(string filePath)
    {
        // A new object is loaded and swapped in only afterwards. If loading throws, the previous
        // list stays, and ServerListConfig never shows a half-loaded list.
        ServerListConfig serverListConfig = new ServerListConfig();
        serverListConfig.LoadConfigFromXml(filePath);
        LogUtil.Info(serverListConfig.ToString());
        m_serverListConfig = serverListConfig;

        ServerUnitConfig serverUnitConfig = serverListConfig.GetRandomOne();
        // With no server picked, the server from gamesetting.xml or an earlier pick stays in
        // place.
        if (serverUnitConfig != null)
        {
            SetConnectGameServer(serverUnitConfig);
        }
    }

    /// <summary>
    /// The server the next connect goes to (its external domain).
    /// </summary>
    public void SetConnectGameServer(ServerUnitConfig serverUnitConfig)
    {
        // Domain, port and id always change together, so GameServerId matches the server connected
        // to.
        m_gameServerDomainAddress = serverUnitConfig.externalDomain;
        m_gameServerPort = serverUnitConfig.port;
        m_gameServerId = serverUnitConfig.serverId;
        LogUtil.Info("connect game server = " + serverUnitConfig);
    }

    /// <summary>
    /// A component event from the scene goes out as an ordinary event.
    /// </summary>
    public void PostComponentEventMessage(int messageType, object data)
    {
        GameUtil.DispatchEvent(messageType, data);
    }

    /// <summary>
    /// Back to a fresh Login: every view closes, pending time tasks go, the data modules start over
    /// (the views, then the new table, see each event after them, as at the start) and the socket
    /// component is made again if it was destroyed.
    /// </summary>
    public void ResetAll()
    {
        LogUtil.Info("ResetAll");
        ViewModuleManager viewModuleManager = Singleton<ViewModuleManager>.getSingleton();
        // Views close first, before the data modules they read from are replaced.
        viewModuleManager.closeAllView();
        TimeTaskManager.Instance.clearAll();
        // The old modules are dropped before new ones register, so each module type is registered
        // once.
        Singleton<DataModuleManager>.getSingleton().unregisterAll();
        RegisterDataModules();
        // Each view drops its old subscriptions and subscribes again, which puts it after the data
        // modules just registered in event order.
        foreach (string name in viewModuleManager.getAllKeys())
        {
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(viewModuleManager.getByKey(name));
            viewModuleManager.getByKey(name).OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
        }
        // The table is cleared after the views resubscribe, so the new table comes after them, as
        // at the start.
        GameUtil.ClearGameTableInScene();
        // A destroyed socket component compares equal to null and is added again. A live one keeps
        // its client and is only disconnected.
        if (m_gameLauncher.GetComponent<SocketClientComponent>() == null)
        {
            m_socketClientComponent = m_gameLauncher.AddComponent<SocketClientComponent>();
        }
        else
        {
            GameUtil.GetSocketClient().Disconnect(false, true);
        }
        // Login opens last, once everything has been reset.
        viewModuleManager.openView(ViewModuleName.LoginPanelViewModule);
    }
}
