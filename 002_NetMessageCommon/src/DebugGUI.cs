/*
 * Draws an immediate-mode debug overlay on top of the game and lets a user inspect connection
 * state, change runtime settings, drive card animations, send GM commands and run load tests.
 * OnGUI runs on every GUI pass, scales sizes to the screen height, shows a header of account and
 * connection values, then calls each panel method in a fixed order. A row of toggles stores one
 * DebugGuiPanelType in m_showPanelType, and each panel method returns at once unless it matches,
 * so one panel body draws per pass. The card, GM, load-test and other panels are drawn only for
 * accounts that pass the GM authority check. LastResult and gmParams are shared between the GM and
 * load-test panels.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using NetMessageCommon;
using System.Linq;

public class DebugGUI : MonoBehaviour
{
    #region members

    /// <summary>
    /// Panel picked in the selector row. Zero starts the overlay on whichever DebugGuiPanelType
    /// member has numeric value zero.
    /// </summary>
    private DebugGuiPanelType m_showPanelType = 0;
    /// <summary>
    /// Last state of the "Turn OnOff Canvas" toggle. OnGuiSwitchPanel compares against it so that
    /// ViewModuleManager.setVisible runs only when the user flips the toggle, not on every pass.
    /// </summary>
    public bool m_turnOnAllViewModule = true;
    public bool m_turnOnDebugServer = false;
    /// <summary>
    /// When this turns on, the socket is disconnected. When it turns off, a reconnect and token
    /// login are tried.
    /// </summary>
    public bool m_turnOnOffSocketDisconnect = false;
    /// <summary>
    /// Read and written through the instance that MonoSingleton&lt;DebugGUI&gt; returns, so other
    /// code reading the flag there sees the toggle state.
    /// </summary>
    public bool m_turnOnOffSocketPause = false;
    /// <summary>
    /// Set through the MonoSingleton instance by the "TurnOnGuide" button in the other panel.
    /// </summary>
    public bool m_turnOnGuide = false;
    public bool m_turnOnGamePanelViewModule = false;
    /// <summary>
    /// Mirrors whether the RenderStats component on the game launcher object is enabled.
    /// </summary>
    public bool m_turnOnOffFps = false;
    public bool m_turnOnOffResolution = false;
    public bool m_turnOnOffCanvasSize = false;
    public bool m_turnOnOffNetMessageLength = false;
    /// <summary>
    /// Starts true to match background music being on. Turning it off disables the BACKGROUNDMUSIC
    /// audio effect type.
    /// </summary>
    public bool m_turnOnOffBackgroundMusic = true;
    /// <summary>
    /// Starts true to match the loading layer root being active.
    /// </summary>
    public bool m_turnOnOffLoadingLayer = true;
    /// <summary>
    /// While true, the switch-server panel draws domain, port, id, status and resolved addresses at
    /// the right edge of the screen.
    /// </summary>
    public bool m_turnOnOffServerInfo = false;
    private int m_counttemp = 1;
    #region animationPanel
    private string m_animationClipName = string.Empty;
    /// <summary>
    /// Template id used by every card button in the animation panel to create, find and move a
    /// single card.
    /// </summary>
    private int m_cardTemplateId = 10000;
    /// <summary>
    /// Position in the CardPositionType selection grid. It is cast straight to CardPositionType, so
    /// position k becomes the member whose numeric value is k.
    /// </summary>
    private int m_animationMoveCardToIndex = 0;
    /// <summary>
    /// Position in the side grid, passed to MoveCard as the side index.
    /// </summary>
    private int m_animationMoveCardToSideIndex = 0;
    /// <summary>
    /// Pre-incremented before each use, so the first card built in the animation panel gets
    /// transfer id 1, the next 2, and so on.
    /// </summary>
    private int m_cardTransferId = 0;
    #endregion
    private int m_winSide = 0;
    #region GM Command
    /// <summary>
    /// Command name sent in a CGGM message. Quick-fill buttons overwrite it.
    /// </summary>
    private string gmCommand = "input command here ...";
    /// <summary>
    /// Semicolon-separated parameters for the GM command. The load-test panel reuses this same
    /// string as the text of its unit-id field.
    /// </summary>
    private string gmParams = "input params here(split by ;) ...";
    #endregion
    #region LoadTest
    /// <summary>
    /// Kept as text because it is bound to a text field. It is parsed on every pass of the
    /// load-test panel.
    /// </summary>
    private string m_loadTestIdRangeMin = "1";
    private string m_loadTestIdRangeMax = "10";
    /// <summary>
    /// Text shown in a large overlay label by the GM and load-test panels whenever it is non-empty.
    /// </summary>
    private string m_lastResult = string.Empty;
    #endregion
    #region Log
    /// <summary>
    /// Index in the log-level grid. It is cast to LogLevel and written into GameConfig on every
    /// pass of the switch-server panel.
    /// </summary>
    private int m_logLevelTypeNameListSelectedIndex = 0;
    #endregion
    #region OtherPanel members
    private string inviteId = "inviteId";
    private string exchangeToUsername = "username";
    private string exchangeCdKeyPwd = "CDKEY_PLACEHOLDER";
    private string missionTemplateId = "missionTemplateId";

    #endregion

    #endregion

    #region properties
    /// <summary>
    /// Result text set by load-test summary and statistic buttons and drawn by both the GM and
    /// load-test panels.
    /// </summary>
    public string LastResult
    {
        set { m_lastResult = value; }
        get { return m_lastResult; }
    }
    #endregion

    #region methods

    protected void Start()
    {

    }

    /// <summary>
    /// Unity can call OnGUI more than once per frame, for layout and for repaint. Every Begin call
    /// below is therefore matched by an End call on each path, and the shared GUI.skin font sizes
    /// are reset on each call, because panels further down raise label font size to 48.
    /// </summary>
    protected void OnGUI()
    {
        // GameSetting.OpenDebugGUI is the master switch. When it is false nothing is drawn at all,
        // not even the "Debug GUI" toggle.
        if (!Singleton<GameSetting>.getSingleton().OpenDebugGUI)
        {
            return;
        }

        int buttonHeight = 36;

        // Scales a 36-pixel base height to the screen height relative to 720. At 1080 pixels high
        // this gives 36 * 1080 / 720 = 54, and the font size on the next line becomes 27.
        buttonHeight = (int)(buttonHeight * Screen.height / 720f);

        int fontSize = (int)(buttonHeight * 0.5f);
        GUI.skin.label.fontSize = fontSize;
        GUI.skin.button.fontSize = fontSize;
        GUI.skin.toggle.fontSize = fontSize;
        GUI.skin.textArea.fontSize = fontSize;

        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        // The toggle state lives in GameSetting rather than in this class, so hiding the overlay
        // persists wherever GameSetting keeps it.
        bool showGuiFlag = GUILayout.Toggle(Singleton<GameSetting>.getSingleton().ShowDebugGUI, "Debug GUI", GUILayout.Height(buttonHeight));
        Singleton<GameSetting>.getSingleton().ShowDebugGUI = showGuiFlag;
        // When the overlay is hidden, the horizontal and vertical groups opened above must still
        // be closed before returning, or GUILayout reports mismatched groups.
        if (!showGuiFlag)
        {
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            return;
        }

        string clientDllVersion = GameVersion.Version;
        GUILayout.Label("Client Dll Version : " + clientDllVersion, GUILayout.Height(buttonHeight * 2));

        string saleChannel = Singleton<SaleChannelConfig>.getSingleton().SaleChannel;
        GUILayout.Label("Sale Channel : " + saleChannel, GUILayout.Height(buttonHeight * 2));

        string gameGuid = GameUtil.getGameDataModule().GameGuid;
        GUILayout.Label("Game Guid : " + gameGuid, GUILayout.Height(buttonHeight * 2));

        string userName = GameUtil.getAccountDataModule().UserName;
        GUILayout.Label("User Name : " + userName, GUILayout.Height(buttonHeight * 2));

        int mySeatIndex = GameUtil.getGameDataModule().SelfSeatIndex;
        GUILayout.Label("Seat : " + mySeatIndex, GUILayout.Height(buttonHeight * 2));

        SocketClient socketClient = GameUtil.GetSocketClient();
        if (socketClient != null)
        {
            // The heartbeat delay is scaled by 1000 and truncated. A delay of 0.085 shows as 85.
            int ping = (int)(socketClient.HeartBeatDelayTime * 1000.0);
            GUILayout.Label("Ping : " + ping, GUILayout.Height(buttonHeight * 2));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginVertical();

        OnGuiSelectShowPanel(buttonHeight);

        OnGuiSwitchServerPanel(buttonHeight);

        OnGuiSwitchPanel(buttonHeight);

        // The card-animation, GM, load-test and other panels are drawn only when the account's
        // UserAuthorType passes the HiddenGmCommand check. Without it, selecting one of those
        // panels in the selector shows nothing below.
        if (GmAuthorityUtil.Verify(GameUtil.getAccountDataModule().UserAuthorType,
                                   GmAuthorFunctionType.HiddenGmCommand))
        {
            OnGuiCardAnimationEdit(buttonHeight);

            OnGuiGmCommandPanel(buttonHeight);

            OnGuiLoadTestCommandPanel(buttonHeight);

            OnGuiOtherPanel(buttonHeight);
        }

        GUILayout.EndVertical();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Draws one toggle per DebugGuiPanelType value, behaving like radio buttons. Only a toggle
    /// that turns on while not selected changes m_showPanelType. Clicking the selected toggle off
    /// returns false and is ignored, so some panel always stays selected.
    /// </summary>
    protected void OnGuiSelectShowPanel(int buttonHeight)
    {
        GUILayout.BeginHorizontal();
        bool isOn;
        foreach (DebugGuiPanelType panelType in Enum.GetValues(typeof(DebugGuiPanelType)))
        {
            isOn = GUILayout.Toggle(m_showPanelType == panelType, panelType.ToString(), GUILayout.Height(buttonHeight));
            if (isOn && m_showPanelType != panelType)
            {
                m_showPanelType = panelType;
            }
        }

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Shows log settings, buttons that download a server list from one of three configured URLs, a
    /// connect button, and an optional server-info overlay.
    /// </summary>
    protected void OnGuiSwitchServerPanel(int buttonHeight)
    {
        if (DebugGuiPanelType.SwitchServerPanel != m_showPanelType)
        {
            return;
        }

        GUILayout.BeginVertical();

        // Writes the toggle result straight back to GameSetting on every pass, so this toggle
        // always reflects the stored value.
        Singleton<GameSetting>.getSingleton().Log2Screen = GUILayout.Toggle(
                                                               Singleton<GameSetting>.getSingleton().Log2Screen,
                                                               "Log2Screen", GUILayout.Height(buttonHeight));

        #region log level config

        // Names are rebuilt on every pass in Enum.GetValues order, which sorts by numeric value.
        // The grid shows all levels in one row because the column count equals the name count.
        List<string> logLevelTypeNames = new List<string>();
        foreach (LogLevel logLevelType in Enum.GetValues(typeof(LogLevel)))
        {
            logLevelTypeNames.Add(logLevelType.ToString());
        }

        m_logLevelTypeNameListSelectedIndex = GUILayout.SelectionGrid(
                                                  m_logLevelTypeNameListSelectedIndex,
                                                  logLevelTypeNames.ToArray(),
                                                  logLevelTypeNames.Count,
                                                  GUILayout.Height(buttonHeight));
        // The grid position is cast directly, so selecting position k sets the LogLevel whose
        // numeric value is k. This is written on every pass, not only when the selection changes.
        Singleton<GameConfig>.getSingleton().LogLevel = (LogLevel)m_logLevelTypeNameListSelectedIndex;
        #endregion

        #region switch server

        // The three server buttons differ only in the GameConfig URL they use. Each one queues a
        // ServerConfigList download into ServerListConfig.xml under the extend data path and then
        // starts the loader. StartLoad must follow AddDownload for the queued file to be fetched.
        if (GUILayout.Button("gsfive", GUILayout.Height(buttonHeight)))
        {
            HttpFileLoaderModule httpFileLoaderModule = Singleton<FileLoaderModuleManager>.getSingleton().GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
            httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList, Singleton<GameConfig>.getSingleton().ServerListUrl, GameUtil.getExtendDataPath() + "/ServerListConfig.xml");
            httpFileLoaderModule.StartLoad();
            LogUtil.Info("switch server to gsfive");
        }
        if (GUILayout.Button("gsdebug", GUILayout.Height(buttonHeight)))
        {
            HttpFileLoaderModule httpFileLoaderModule = Singleton<FileLoaderModuleManager>.getSingleton().GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
            httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList, Singleton<GameConfig>.getSingleton().ServerListUrlDebug, GameUtil.getExtendDataPath() + "/ServerListConfig.xml");
            httpFileLoaderModule.StartLoad();
            LogUtil.Info("switch server to gsdebug");
        }
        if (GUILayout.Button("gsdev", GUILayout.Height(buttonHeight)))
        {
            HttpFileLoaderModule httpFileLoaderModule = Singleton<FileLoaderModuleManager>.getSingleton().GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
            httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList, Singleton<GameConfig>.getSingleton().ServerListUrlDev, GameUtil.getExtendDataPath() + "/ServerListConfig.xml");
            httpFileLoaderModule.StartLoad();
            LogUtil.Info("switch server to gsdev");
        }
        // Connects to the first entry of the current ServerListConfig, so the list must hold at
        // least one unit when this is pressed.
        if (GUILayout.Button("connect to assigned gs", GUILayout.Height(buttonHeight)))
        {
            Singleton<GameApp>.getSingleton().SetConnectGameServer(Singleton<GameApp>.getSingleton().ServerListConfig.ServerUnitConfigList[0]);

            LogUtil.Info("connect to assigned gs");
        }
        #endregion

        m_turnOnOffServerInfo = GUILayout.Toggle(m_turnOnOffServerInfo, "ServerInfo On/Off", GUILayout.Height(buttonHeight));
        if (m_turnOnOffServerInfo)
        {
            // GUI.color is global GUI state. It is saved here and restored after the labels so
            // that later controls keep their normal tint.
            Color lastColor = GUI.color;

            GUI.color = Color.white;
            GUI.skin.label.fontSize = 48;

            SocketClient socketClient = GameUtil.GetSocketClient();
            if (socketClient != null)
            {
                // Labels are placed with absolute rectangles 800 pixels wide against the right
                // screen edge, at heights 200, 400 and 600, so they do not take part in the
                // GUILayout flow.
                GUI.Label(new Rect(Screen.width - 800, 200, 800, 200),
                          "Domain : " + socketClient.ServerDomain + "  Port : " + socketClient.ServerPort +
                               " ID : " + socketClient.ServerId);

                GUI.Label(new Rect(Screen.width - 800, 400, 800, 200),
                          "Status : " + socketClient.GetSocketInfoStatus());

                String ipInfo = "IP[] = ";
                // Addresses are resolved only for a non-empty domain. The lookup runs on each
                // OnGUI pass while the toggle is on. Each address is appended in brackets, for
                // example "IP[] = [a][b]" for two results.
                if (!String.IsNullOrEmpty(socketClient.ServerDomain))
                {
                    System.Net.IPAddress[] ipAddressList = CommonUtil.GetHostAddresses(socketClient.ServerDomain);
                    foreach (System.Net.IPAddress ipAddress in ipAddressList)
                    {
                        ipInfo += "[" + ipAddress.ToString() + "]";
                    }
                }

                GUI.Label(new Rect(Screen.width - 800, 600, 800, 200), ipInfo);
            }

            GUI.color = lastColor;
        }

        GUILayout.EndVertical();
    }

    /// <summary>
    /// Holds the runtime switches. Each toggle keeps its previous value so that its side effect
    /// (disconnect, visibility, audio, render stats, layer activity) runs only on the pass where
    /// the user changes it.
    /// </summary>
    protected void OnGuiSwitchPanel(int buttonHeight)
    {
        if (DebugGuiPanelType.SwitchPanel != m_showPanelType)
        {
            return;
        }

        GUILayout.BeginVertical();

        bool boolTemp;

        bool turnOnOffSocketDisconnect = GUILayout.Toggle(m_turnOnOffSocketDisconnect, "Turn OnOff Socket Disconnect", GUILayout.Height(buttonHeight));
        if (m_turnOnOffSocketDisconnect != turnOnOffSocketDisconnect)
        {
            m_turnOnOffSocketDisconnect = turnOnOffSocketDisconnect;
            // Turning the toggle on disconnects. Turning it off reconnects only if the socket is
            // not already connected, and logs in again with the stored username and token only if
            // Connect reports success.
            if (m_turnOnOffSocketDisconnect)
            {
                LogUtil.Info("Disconnect by DebugGUI");
                SocketClient socketClient = GameUtil.GetSocketClient();
                socketClient.Disconnect(false, false);
            }
            else
            {
                SocketClient socketClient = GameUtil.GetSocketClient();
                if (!socketClient.HasConnected())
                {
                    LogUtil.Info("Reconnect by DebugGUI");
                    if (socketClient.Connect(true))
                    {
                        CGTokenLogin msg = new CGTokenLogin();
                        msg.userName = GameUtil.getAccountDataModule().UserName;
                        msg.token = GameUtil.getAccountDataModule().Token;
                        // isClientReconnect marks this login as a resumed session rather than a
                        // fresh one.
                        msg.isClientReconnect = true;
                        GameUtil.sendMessage(msg);
                    }
                }
            }
        }

        // This toggle goes through the MonoSingleton instance rather than this object's field
        // directly, so the value other code reads from that instance is the one changed here.
        bool turnOnOffSocketPause = GUILayout.Toggle(MonoSingleton<DebugGUI>.getSingleton().m_turnOnOffSocketPause, "Turn OnOff Socket Pause", GUILayout.Height(buttonHeight));
        if (MonoSingleton<DebugGUI>.getSingleton().m_turnOnOffSocketPause != turnOnOffSocketPause)
        {
            MonoSingleton<DebugGUI>.getSingleton().m_turnOnOffSocketPause = turnOnOffSocketPause;
        }

        bool turnOnAllViewModule = GUILayout.Toggle(m_turnOnAllViewModule, "Turn OnOff Canvas", GUILayout.Height(buttonHeight));
        if (m_turnOnAllViewModule != turnOnAllViewModule)
        {
            m_turnOnAllViewModule = turnOnAllViewModule;
            // Passes the new toggle value to ViewModuleManager to show or hide all view modules at
            // once.
            Singleton<ViewModuleManager>.getSingleton().setVisible(m_turnOnAllViewModule);
        }

        bool turnOnGamePanelViewModule = GUILayout.Toggle(m_turnOnGamePanelViewModule, "TurnGamePanelViewModule", GUILayout.Height(buttonHeight));
        if (m_turnOnGamePanelViewModule != turnOnGamePanelViewModule)
        {
            m_turnOnGamePanelViewModule = turnOnGamePanelViewModule;
            // Looks up the GamePanelViewModule and toggles only its debug panel, not the whole
            // module.
            Singleton<ViewModuleManager>.getSingleton().getViewModule<GamePanelViewModule>(ViewModuleName.GamePanelViewModule).SetDebugPanelVisible(m_turnOnGamePanelViewModule);
        }

        #region Debug Replay
        if (GUILayout.Button("Debug Replay : Close Dialog", GUILayout.Height(buttonHeight)))
        {
            // Closes the camp-selection and confirm dialogs in one click.
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.SelectCampPanelViewModule);
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.ConfirmBoxViewModule);
        }
        #endregion
        // The old value is saved first because the Toggle call overwrites the field. Comparing
        // afterwards detects a user change.
        boolTemp = m_turnOnOffBackgroundMusic;
        m_turnOnOffBackgroundMusic = GUILayout.Toggle(m_turnOnOffBackgroundMusic, "music On/Off", GUILayout.Height(buttonHeight));
        if (m_turnOnOffBackgroundMusic != boolTemp)
        {
            Singleton<AudioEffectManager>.getSingleton().SetAudioEffectEnable(AudioEffectType.BACKGROUNDMUSIC, m_turnOnOffBackgroundMusic);
        }
        boolTemp = m_turnOnOffFps;
        m_turnOnOffFps = GUILayout.Toggle(m_turnOnOffFps, "FPS On/Off", GUILayout.Height(buttonHeight));
        if (boolTemp != m_turnOnOffFps)
        {
            // RenderStats is added to the game launcher object the first time FPS display is
            // switched. Later switches reuse that component and only flip its enabled flag.
            GameObject gameObject = Singleton<GameApp>.getSingleton().GameLauncher;
            RenderStats renderStats = gameObject.GetComponent<RenderStats>();
            if (null == renderStats)
            {
                renderStats = gameObject.AddComponent<RenderStats>();
            }
            renderStats.enabled = m_turnOnOffFps;
        }
        boolTemp = m_turnOnOffLoadingLayer;

        m_turnOnOffLoadingLayer = GUILayout.Toggle(m_turnOnOffLoadingLayer, "LoadingLayer On/Off", GUILayout.Height(buttonHeight));
        if (boolTemp != m_turnOnOffLoadingLayer)
        {
            // Activates or deactivates the whole root object of the loading view layer, which
            // covers everything under it.
            Singleton<ViewModuleManager>.getSingleton().getLayerRoot(ViewLayer.VL_LOADING).SetActive(m_turnOnOffLoadingLayer);
        }
        // Unlike the toggles above, this one and the next two have no side effect on change. They
        // only decide whether an extra label is drawn on this pass.
        m_turnOnOffResolution = GUILayout.Toggle(m_turnOnOffResolution, "Reslution On/Off", GUILayout.Height(buttonHeight));
        if (m_turnOnOffResolution)
        {
            Color lastColor = GUI.color;

            GUI.color = Color.white;
            GUI.skin.label.fontSize = 48;

            // Drawn at the top-right at height 0. The canvas-size and net-length labels below use
            // heights 200 and 400, so all three can show together without overlapping.
            GUI.Label(new Rect(Screen.width - 800, 0, 800, 200), "Width : " + Screen.width + "  Height : " + Screen.height);

            GUI.color = lastColor;
        }
        m_turnOnOffCanvasSize = GUILayout.Toggle(m_turnOnOffCanvasSize, "Canvas Size On/Off", GUILayout.Height(buttonHeight));
        if (m_turnOnOffCanvasSize)
        {
            Color lastColor = GUI.color;

            GUI.color = Color.white;
            GUI.skin.label.fontSize = 48;
            // FindObjectOfType returns one active Canvas, and the label shows that canvas's
            // pixelRect size. The lookup runs on every pass while the toggle is on.
            Canvas canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
            GUI.Label(new Rect(Screen.width - 800, 200, 800, 200),
                      "Canvas Width : " + canvas.pixelRect.width +
                          "  Height : " + canvas.pixelRect.height);

            GUI.color = lastColor;
        }
        m_turnOnOffNetMessageLength = GUILayout.Toggle(m_turnOnOffNetMessageLength, "NetMessageLength On/Off", GUILayout.Height(buttonHeight));
        if (m_turnOnOffNetMessageLength)
        {
            Color lastColor = GUI.color;

            GUI.color = Color.cyan;
            GUI.skin.label.fontSize = 48;

            SocketClient socketClient = GameUtil.GetSocketClient();
            // Shows the socket's running totals of received and sent length.
            GUI.Label(new Rect(Screen.width - 800, 400, 800, 200), "Recv : " + socketClient.TotalReceiveLength + "  Send : " + socketClient.TotalSendLength);

            GUI.color = lastColor;
        }
        GUILayout.BeginHorizontal();
        // A font size of zero makes the label use the skin's default size instead of the 48 set by
        // the overlay labels above.
        GUI.skin.label.fontSize = 0;
        GUILayout.Label("FPS Limit : ");
        #region FPS setting
        int deltaFPS = 0;
        // Each button moves the target frame rate by 5, and the result is clamped to zero. For
        // example, 3 - 5 = -2 becomes 0.
        if (GUILayout.Button("-", GUILayout.Height(buttonHeight)))
        {
            deltaFPS = -5;
        }
        if (GUILayout.Button("+", GUILayout.Height(buttonHeight)))
        {
            deltaFPS = 5;
        }

        if (deltaFPS != 0)
        {
            Singleton<GameConfig>.getSingleton().TargetFrameRate += deltaFPS;
            if (Singleton<GameConfig>.getSingleton().TargetFrameRate < 0)
            {
                Singleton<GameConfig>.getSingleton().TargetFrameRate = 0;
            }
        }
        
        // The text field shows the configured rate on every pass. Text that parses as an int is
        // written back at once. Text that does not parse is dropped on the next pass, because the
        // field is rebuilt from the config. Typed values skip the clamp to zero that the buttons
        // apply.
        string currentFPS = Singleton<GameConfig>.getSingleton().TargetFrameRate.ToString();
        currentFPS = GUILayout.TextField(currentFPS, GUILayout.Height(buttonHeight));
        int tempInt;
        if (int.TryParse(currentFPS, out tempInt))
        {
            Singleton<GameConfig>.getSingleton().TargetFrameRate = tempInt;
        }

        if (GUILayout.Button("Projector Shadow", GUILayout.Height(buttonHeight)))
        {
            // Calls GameUtil.InitProjectorShadow on demand.
            GameUtil.InitProjectorShadow();
        }
        #endregion

        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
    }

    /// <summary>
    /// Builds a test table with one card, chosen by m_cardTemplateId, moves it to a chosen side and
    /// position, and plays animation clips on it. It also keeps the attack pairing on the table's
    /// NormalAttackResultInfo in step on every pass.
    /// </summary>
    protected void OnGuiCardAnimationEdit(int buttonHeight)
    {
        if (DebugGuiPanelType.AnimationPanel != m_showPanelType)
        {
            return;
        }

        GUILayout.BeginVertical();

        // Resets the game data, makes player 0 the current player and re-initialises the scene
        // table. This is the starting step before creating or moving cards.
        if (GUILayout.Button("init card", GUILayout.Height(buttonHeight)))
        {
                
		    GameLogic.GameLogicBridge gameLogic = new GameLogic.GameLogicBridge();
            GameUtil.getGameDataModule().InitGame();
		    GameUtil.getGameDataModule().Game.CurPlayerIndex=0;

		    GameTableInScene gameTable = GameUtil.GetGameTableInScene();
            gameTable.Init();
        }

        GUILayout.BeginHorizontal();
        GUILayout.Label("Card Template Id : ");
        string cardTempIdUi = m_cardTemplateId.ToString();
        // Accepts only text that parses as an int, so the stored template id always stays a number
        // and invalid edits are dropped on the next pass.
        cardTempIdUi = GUILayout.TextField(cardTempIdUi, GUILayout.Height(buttonHeight));
        int tempInt;
        if (int.TryParse(cardTempIdUi, out tempInt))
        {
            m_cardTemplateId = tempInt;
        }

        if (GUILayout.Button("create card", GUILayout.Height(buttonHeight)))
        {
            GameTableInScene gameTable = GameUtil.GetGameTableInScene();
            // A card is created only when the table has no avatar for this template id, so
            // pressing the button again does not add a duplicate. New cards go to side 0, in hand,
            // and can be both actively and passively activated.
            CardAvatarAsset cardAvatarAssetTemp = gameTable.FindCardAvatarAssetByTemplateId(m_cardTemplateId);
            {
                if (cardAvatarAssetTemp == null)
                {
                    CommonCardInfo cardInfo = new CommonCardInfo();
                    cardInfo.canActiveTypes = (int)CardActiveTypeBitFlag.CAN_PASSIVE_ACTIVE | (int)CardActiveTypeBitFlag.CAN_ACTIVE;
                    cardInfo.cardTransferId = ++m_cardTransferId;
                    cardInfo.done = false;
                    cardInfo.cardTemplateId = m_cardTemplateId;
			        gameTable.MoveCard(0,cardInfo, CardPositionType.InHand, true);
                }
            }
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        m_animationClipName = GUILayout.TextField(m_animationClipName, GUILayout.Height(buttonHeight));
        // Requires an avatar for the current template id to exist, for example one made with
        // "create card". It marks card faces as hidden during normal attacks, enables animated XY
        // movement, then runs the typed clip name on the avatar's manual animation.
        if (GUILayout.Button("Play Card Animation", GUILayout.Height(buttonHeight)))
        {
            GameTableInScene gameTable = GameUtil.GetGameTableInScene();
            GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack = true;
            CardPositionType cardPosition = (CardPositionType)m_animationMoveCardToIndex;
            CardAvatarAsset cardAvatarAsset = gameTable.FindCardAvatarAssetByTemplateId(m_cardTemplateId);
            cardAvatarAsset.MoveXYWithAnimation = true;
            cardAvatarAsset.m_manualAnimationHelper.m_manualAnimation.runAnimation(m_animationClipName);
        }
        GUILayout.EndHorizontal();

        // One grid entry per player index. With a PLAYER_COUNT of 2, the labels are "0" and "1".
        List<string> sideList = new List<string>();
        for (int sideIndex = 0; sideIndex < GameLogic.GameConstant.PLAYER_COUNT; ++sideIndex)
        {
            sideList.Add(sideIndex.ToString());
        }

        m_animationMoveCardToSideIndex = GUILayout.SelectionGrid(m_animationMoveCardToSideIndex, sideList.ToArray(), sideList.Count, GUILayout.Height(buttonHeight));
        
        List<string> cardPositionTypeList = new List<string>();
        foreach (CardPositionType cardPositionType in Enum.GetValues(typeof(CardPositionType)))
        {
            cardPositionTypeList.Add(cardPositionType.ToString());
        }
        m_animationMoveCardToIndex = GUILayout.SelectionGrid(m_animationMoveCardToIndex, cardPositionTypeList.ToArray(), cardPositionTypeList.Count, GUILayout.Height(buttonHeight));

        // Moves the template card to the chosen side and position, reusing the existing avatar's
        // CardInfo or building a fresh one if none exists. After the move the avatar is looked up
        // again, because a new card's avatar exists only after MoveCard.
        if (GUILayout.Button("Move card to", GUILayout.Height(buttonHeight)))
        {
            GameTableInScene gameTable = GameUtil.GetGameTableInScene();
            CommonCardInfo cardInfo = null;
            CardAvatarAsset cardAvatarAsset =  gameTable.FindCardAvatarAssetByTemplateId(m_cardTemplateId);
            if (null == cardAvatarAsset)
            {
                cardInfo = new CommonCardInfo();
                cardInfo.canActiveTypes = (int)CardActiveTypeBitFlag.CAN_PASSIVE_ACTIVE | (int)CardActiveTypeBitFlag.CAN_ACTIVE;
                cardInfo.cardTransferId = ++m_cardTransferId;
                cardInfo.done = false;
                cardInfo.cardTemplateId = m_cardTemplateId;
            }
            else
            {
                cardInfo = cardAvatarAsset.CardInfo;
            }
            GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack = true;
            CardPositionType cardPosition = (CardPositionType)m_animationMoveCardToIndex;
            gameTable.MoveCard(m_animationMoveCardToSideIndex, cardInfo, cardPosition, true);
            cardAvatarAsset = gameTable.FindCardAvatarAssetByTemplateId(m_cardTemplateId);

            // NormalAttackResultInfo is created lazily the first time any card is moved from this
            // panel.
            if (null == gameTable.NormalAttackResultInfo)
            {
                gameTable.NormalAttackResultInfo = new NormalAttackResultInfo();
            }

            // A card moved to the attacker slot fills the left, passive-skill and captured roles.
            // A card moved to the opponent slot fills only the right role. Other positions leave
            // the attack info as it is.
            if (cardPosition == CardPositionType.BattleFieldAttacker)
            {
                gameTable.NormalAttackResultInfo.cardAvatarAssetLeft = cardAvatarAsset;
                gameTable.NormalAttackResultInfo.cardAvatarAssetUsePassiveSkill = cardAvatarAsset;
                gameTable.NormalAttackResultInfo.cardAvatarAssetCaptured = cardAvatarAsset;
            }
            else if (cardPosition == CardPositionType.BattleFieldOpponent)
            {
                gameTable.NormalAttackResultInfo.cardAvatarAssetRight = cardAvatarAsset;
            }

            // Effect anchors face the opponent direction only for the BattleFieldOpponent
            // position. Animation reversal is cleared here, and the per-pass block below sets it
            // again for the right-hand card.
            cardAvatarAsset.TurnEffectAnchorsDirection(cardPosition == CardPositionType.BattleFieldOpponent ? false : true);
            cardAvatarAsset.AnimationReversal = false;
        }

        // Runs on every pass, not only on a button press. Once both left and right are set, the
        // current template card decides the roles: if it is the left card, left attacks and right
        // defends, otherwise the roles swap. The right card is always flipped and reversed.
        GameTableInScene gameTableTemp = GameUtil.GetGameTableInScene();
        if (null != gameTableTemp)
        {
            CardAvatarAsset cardAvatarAssetTemp = gameTableTemp.FindCardAvatarAssetByTemplateId(m_cardTemplateId);
            if (null != cardAvatarAssetTemp
                && null != gameTableTemp.NormalAttackResultInfo
                && null != gameTableTemp.NormalAttackResultInfo.cardAvatarAssetLeft
                && null != gameTableTemp.NormalAttackResultInfo.cardAvatarAssetRight)
            {
                if (cardAvatarAssetTemp == gameTableTemp.NormalAttackResultInfo.cardAvatarAssetLeft)
                {
                    gameTableTemp.NormalAttackResultInfo.cardAvatarAssetAttacker = gameTableTemp.NormalAttackResultInfo.cardAvatarAssetLeft;
                    gameTableTemp.NormalAttackResultInfo.cardAvatarAssetDefender = gameTableTemp.NormalAttackResultInfo.cardAvatarAssetRight;
                }
                else
                {
                    gameTableTemp.NormalAttackResultInfo.cardAvatarAssetAttacker = gameTableTemp.NormalAttackResultInfo.cardAvatarAssetRight;
                    gameTableTemp.NormalAttackResultInfo.cardAvatarAssetDefender = gameTableTemp.NormalAttackResultInfo.cardAvatarAssetLeft;
                }

                gameTableTemp.NormalAttackResultInfo.cardAvatarAssetRight.TurnEffectAnchorsDirection(false);
                gameTableTemp.NormalAttackResultInfo.cardAvatarAssetRight.AnimationReversal = true;
            }
        }

        GUILayout.EndVertical();
    }

    /// <summary>
    /// Edits and sends a free-form GM command. Quick-fill buttons only write sample text into the
    /// two fields, and nothing reaches the server until "Execute GM Command" is pressed.
    /// </summary>
    protected void OnGuiGmCommandPanel(int buttonHeight)
    {
        if (DebugGuiPanelType.GmCommandPanel != m_showPanelType)
        {
            return;
        }

        GUILayout.BeginVertical();

        gmCommand = GUILayout.TextField(gmCommand, GUILayout.Height(buttonHeight));
        gmParams = GUILayout.TextField(gmParams, GUILayout.Height(buttonHeight));
        if (GUILayout.Button("Execute GM Command", GUILayout.Height(buttonHeight)))
        {
            // Sends the command name and the raw parameter string unchanged, so any splitting on
            // semicolons happens on the receiving side.
            NetMessageCommon.CGGM socketMsg = new NetMessageCommon.CGGM();
            socketMsg.gmCommand = gmCommand;
            socketMsg.gmParams = gmParams;
            GameUtil.sendMessage(socketMsg);
        }

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();

        // The quick-fill buttons are laid out in three side-by-side columns. "userName" and
        // "title"/"context" in their parameters are placeholders for the user to overwrite before
        // sending.
        if (GUILayout.Button("Quick Fill : Gold", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "changePlayerAttribute";
            gmParams = PlayerAttributeKey.Gold.ToString() + ";1000";
        }
        if (GUILayout.Button("Quick Fill : Diamond", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "changePlayerAttribute";
            gmParams = PlayerAttributeKey.Diamond.ToString() + ";1000";
        }
        if (GUILayout.Button("Quick Fill : Global Change Other Player Gold", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalChangePlayerAttribute";
            gmParams = "userName" + ";" + PlayerAttributeKey.Gold.ToString() + ";1000";
        }
        if (GUILayout.Button("Quick Fill : Global Change Other Player HonorayTitleId", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalChangePlayerAttribute";
            gmParams = "userName" + ";" + PlayerAttributeKey.HonoraryTitleId.ToString() + ";1000";
        }
        if (GUILayout.Button("Quick Fill : Global Change Other Player UserAuthorType", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalChangePlayerUserAuthorType";
            gmParams = "userName" + ";" + UserAuthorType.YouKe.ToString();
        }
        if (GUILayout.Button("Quick Fill : GlobalAddItem", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalAddItem";
            gmParams = "1" + ";" + "10001" + ";" + "1";
        }
        if (GUILayout.Button("Quick Fill : GlobalUseItem", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalUseItem";
            gmParams = "1" + ";" + "10001" + ";" + "1";
        }
        if (GUILayout.Button("Quick Fill : Global Kick User", GUILayout.Height(buttonHeight)))
        {
            // Sets only the command. gmParams keeps whatever text it already had.
            gmCommand = "globalKickuser";
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        if (GUILayout.Button("Quick Fill : Global System Notification", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalSystemNotification";
            gmParams = SystemNotificationType.GlobalSystemNotification.ToString() + ";title"+ ";context" + ";[userName]";
        }
        if (GUILayout.Button("Quick Fill : GlobalChatForbidden", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalChatForbidden";
            gmParams = "userName" + ";" + "true";
        }
        
        if (GUILayout.Button("Quick Fill : GlobalGenerateGameMatchInviteId", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalGenerateGameMatchInviteId";
            gmParams = "GameConfigId;lifeSeconds";
        }
        if (GUILayout.Button("Quick Fill : GlobalGenerateCdKey", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalGenerateCdKey";
            gmParams = "1" + ";" + "5000" + ";" + "1" + ";" + "1" + ";" + "180" + ";" + "50001";
        }
        if (GUILayout.Button("Quick Fill : EndGame", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "endGame";
            gmParams = "true" + ";" + "0";
        }
        if (GUILayout.Button("Quick Fill : GlobalTestRecharge", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalTestRecharge";
            gmParams = "1" + ";" + "Diamond" + ";" + "10";
        }
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Button("Quick Fill : QueryGlobalGameInfo", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "queryGlobalGameInfo";
        }
        if (GUILayout.Button("Quick Fill : QueryServiceInfo", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "queryServiceInfo";
        }
        if (GUILayout.Button("Quick Fill : GlobalDebugGameReviewPrepare", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalDebugGameReviewPrepare";
            gmParams = "2" + ";" + "0" + ";" + "1" + ";" + "4bf76409-d1c8-4933-82f8-210ac4c13881" + ";" + "True";
        }
        if (GUILayout.Button("Quick Fill : GlobalSetServerSetting", GUILayout.Height(buttonHeight)))
        {
            gmCommand = "globalSetServerSetting";
            gmParams = "110101" + ";" + "Debug" + ";" + "0.1";
        }
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();

        // Draws the shared LastResult text in green at an absolute rectangle right of the buttons.
        // With a button height of 36, it starts at x = 540 and spans the rest of the screen width.
        if (LastResult != null && LastResult != string.Empty)
        {
            GUILayout.BeginHorizontal();

            Color lastColor = GUI.color;

            GUI.color = Color.green;
            GUI.skin.label.fontSize = buttonHeight / 2;
            SocketClient socketClient = GameUtil.GetSocketClient();
            GUI.Label(new Rect(buttonHeight * 15, buttonHeight, Screen.width - buttonHeight * 15, Screen.height), LastResult);

            GUI.color = lastColor;

            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Drives load tests for a range of numbered test users. Both range fields must parse as ints,
    /// or the panel returns before drawing its buttons.
    /// </summary>
    protected void OnGuiLoadTestCommandPanel(int buttonHeight)
    {
        if (DebugGuiPanelType.LoadTestPanel != m_showPanelType)
        {
            return;
        }

        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();

        GUILayout.Label("Min Id", GUILayout.Height(buttonHeight));
        m_loadTestIdRangeMin = GUILayout.TextField(m_loadTestIdRangeMin, GUILayout.Height(buttonHeight));
        GUILayout.Label("Max Id", GUILayout.Height(buttonHeight));
        m_loadTestIdRangeMax = GUILayout.TextField(m_loadTestIdRangeMax, GUILayout.Height(buttonHeight));

        int min;
        if (!int.TryParse(m_loadTestIdRangeMin, out min))
        {
            return;
        }

        int max;
        if (!int.TryParse(m_loadTestIdRangeMax, out max))
        {
            return;
        }

        GUILayout.EndHorizontal();

        // LoadTestUnitManager is re-initialised with the current minimum id on every pass where
        // both ids parse, before any button is handled.
        Singleton<LoadTestUnitManager>.getSingleton().Init(min);

        // For each id from min to max inclusive (1 to 10 gives ten users, named prefix plus 1
        // through prefix plus 10), a unit is created, initialised and connected. Only units whose
        // connect step returns ConnectSuccess go on to register.
        if (GUILayout.Button("Register load test users", GUILayout.Height(buttonHeight)))
        {
            Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning = true;
            for (int i = min; i <= max; ++i)
            {
                LoadTestUnit tempUnit = Singleton<LoadTestUnitManager>.getSingleton().NewOne(LoadTestUtil.UserNamePrefix + i);
                Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.Init, tempUnit.Id);
                if (Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.ConnectServer, tempUnit.Id) == LoadTestStep.ConnectSuccess)
                {
                    Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.Register, tempUnit.Id);
                }
            }
        }

        // Same loop as the register button, but successful connections go on to log in instead of
        // registering.
        if (GUILayout.Button("Start load test", GUILayout.Height(buttonHeight)))
        {
            Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning = true;
            for (int i = min; i <= max; ++i)
            {
                LoadTestUnit tempUnit = Singleton<LoadTestUnitManager>.getSingleton().NewOne(LoadTestUtil.UserNamePrefix + i);
                Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.Init, tempUnit.Id);
                if (Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.ConnectServer, tempUnit.Id) == LoadTestStep.ConnectSuccess)
                {
                    Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.Login, tempUnit.Id);
                }
            }
        }

        if (GUILayout.Button("All LoadTest Summary", GUILayout.Height(buttonHeight)))
        {
            LastResult = Singleton<LoadTestReporter>.getSingleton().AllLoadTestSummary();
        }
        // Reuses the GM parameter string as the unit-id field. Because && short-circuits, the
        // statistic button is drawn only while this text parses as an int.
        gmParams = GUILayout.TextField(gmParams, GUILayout.Height(buttonHeight));
        int loadTestUnitId;
        if (int.TryParse(gmParams, out loadTestUnitId)
            && GUILayout.Button("Statistic One LoadTestUnit", GUILayout.Height(buttonHeight)))
        {
            LastResult = Singleton<LoadTestReporter>.getSingleton().LoadTestUnitStatistic(loadTestUnitId);
        }

        if (LastResult != null && LastResult != string.Empty)
        {
            GUILayout.BeginHorizontal();

            Color lastColor = GUI.color;

            GUI.color = Color.cyan;
            // The result is drawn at one third of the button height, in cyan, so the longer report
            // text fits at the same position the GM panel uses.
            GUI.skin.label.fontSize = (int)(buttonHeight / 3f);
            GUI.Label(new Rect(buttonHeight * 15, buttonHeight, Screen.width - buttonHeight * 15, Screen.height),
                      LastResult);

            GUI.color = lastColor;

            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Holds one-off test buttons for purchases, invite matching, chat, mail, ranking, downloads,
    /// CD keys, missions, audio weighting and assorted view modules. Most buttons either open a
    /// view module by name or send a single message.
    /// </summary>
    protected void OnGuiOtherPanel(int buttonHeight)
    {
        if (DebugGuiPanelType.OtherPanel != m_showPanelType)
        {
            return;
        }

        if (GUILayout.Button("Open IAPTest", GUILayout.Height(buttonHeight)))
        {
            // Fetching the IAPTest MonoSingleton is the whole action, so the button depends on
            // getSingleton creating the instance when it is first requested.
            MonoSingleton<IAPTest>.getSingleton();
        }

        inviteId = GUILayout.TextField(inviteId, GUILayout.Height(buttonHeight));
        if (GUILayout.Button("MatchByInviteId", GUILayout.Height(buttonHeight)))
        {
            CGMatchGame msg = new CGMatchGame();
            msg.userName = GameUtil.getAccountDataModule().UserName;
            msg.gameConfigId = -1;
            // The invite field must hold a whole number when the button is pressed, because
            // int.Parse throws FormatException for any other text, including the field's starting
            // text. A game config id of -1 is sent together with the invite id.
            msg.inviteId = int.Parse(inviteId);
            GameUtil.GetSocketClient().SendMessage(msg);
        }


        if (GUILayout.Button("OpenChat", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatGroupsPanelViewModule);
        }

        if (GUILayout.Button("SendNewChatGroup", GUILayout.Height(buttonHeight)))
        {
            List<Int64> userSeats = new List<long>();
            userSeats.Add(141813);
            userSeats.Add(141814);
            userSeats.Add(141815);
            GameUtil.getChatDataModule().SendNewChatGroup(ChatGroupType.PrivateChatGroup, userSeats);
        }

        if (GUILayout.Button("SendMail", GUILayout.Height(buttonHeight)))
        {
            GameUtil.getAccountDataModule().SendMail(141814, "what?", "hehe");
        }

        if (GUILayout.Button("ReadMail", GUILayout.Height(buttonHeight)))
        {
            GameUtil.getAccountDataModule().ReadMail(0);
        }

        if (GUILayout.Button("RequestRankingInfo", GUILayout.Height(buttonHeight)))
        {
            GameUtil.getAccountDataModule().RequestRankingInfos(RankingSortType.RunGuanQuan, 0, 30);
        }

        if (GUILayout.Button("Change Resolution", GUILayout.Height(buttonHeight)))
        {
            Resolution lastResolution = Screen.currentResolution;
            int srcWidth = lastResolution.width;
            int srcHeight = lastResolution.height;
            int dstWidth = 960;
            int dstHeight = (int)(dstWidth/((float)srcWidth)*srcHeight);
            Screen.SetResolution(960, 640, true);
        }

        if (GUILayout.Button("RequestQuitGame", GUILayout.Height(buttonHeight)))
        {
            GameUtil.getGameDataModule().SendRequestQuitGame();
        }

        if (GUILayout.Button("TestHttpDownload", GUILayout.Height(buttonHeight)))
        {
            HttpFileLoaderModule httpFileLoaderModule =
                Singleton<FileLoaderModuleManager>.getSingleton()
                                                  .GetFileLoaderModule<HttpFileLoaderModule>(
                                                      FileLoaderModuleName.HttpFileLoaderModule);
            // Queues a download of a server-list file into test.xml under the extend data path and
            // starts the loader, using the same AddDownload-then-StartLoad order as the server
            // buttons.
            httpFileLoaderModule.AddDownload(
                HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList,
                "http://203.0.113.10/ServerListConfig.xml",
                GameUtil.getExtendDataPath() + "/test.xml");
            httpFileLoaderModule.StartLoad();
        }

        if (GUILayout.Button("Open DownloadClientPanel", GUILayout.Height(buttonHeight)))
        {
            DownloadClientPanelViewModule temp = Singleton<ViewModuleManager>.getSingleton().getViewModule<DownloadClientPanelViewModule>(ViewModuleName.DownloadClientPanelViewModule);
            temp.m_clientVersion = "1.0.0.20160926";
            temp.m_serverVersion = "1.0.0.20160925";
            // The two version fields are set on the view module before it opens, so the panel
            // shows them when it opens.
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.DownloadClientPanelViewModule);
        }
        GUILayout.BeginHorizontal();
        exchangeToUsername = GUILayout.TextField(exchangeToUsername, GUILayout.Height(buttonHeight));
        exchangeCdKeyPwd = GUILayout.TextField(exchangeCdKeyPwd, GUILayout.Height(buttonHeight));
        if (GUILayout.Button("Exchange CdKey", GUILayout.Height(buttonHeight)))
        {
            // Sends the entered username and CD key text unchanged in a CGExchangeCdKey message.
            CGExchangeCdKey msg = new CGExchangeCdKey();
            msg.userName = exchangeToUsername;
            msg.cdKeyPwd = exchangeCdKeyPwd;
            GameUtil.sendMessage(msg);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        missionTemplateId = GUILayout.TextField(missionTemplateId, GUILayout.Height(buttonHeight));
        if (GUILayout.Button("GetMissionReward", GUILayout.Height(buttonHeight)))
        {
            CGGetMissionReward msg = new CGGetMissionReward();
            // Like the invite id, the mission id must parse as an int or int.Parse throws before
            // the message is built.
            msg.missionTemplateId = int.Parse(missionTemplateId);
            GameUtil.sendMessage(msg);
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Test random of AudioEffectDJ", GUILayout.Height(buttonHeight)))
        {
            // 声音随机几率测试
            List<LocalModels.Bean.Sound_Sound> audioEffectDJsTemp;
            List<LocalModels.Bean.Sound_Sound> allAudio = LocalModels.LocalModelManager.Instance.GetSound_SoundModelInstance().GetAllElements();
            // Keeps only sounds in the group with the value shown, then sums their RandomWeight
            // values as the size of the draw range.
            audioEffectDJsTemp = allAudio.FindAll(p => p.Group == 2);

            int[] countArray = new int[audioEffectDJsTemp.Count];
            int randomAmount = 0;
            foreach (LocalModels.Bean.Sound_Sound audio in audioEffectDJsTemp)
            {
                randomAmount += audio.RandomWeight;
            }
  
            // Makes 200 weighted draws. Each draw subtracts weights in list order until the
            // running value goes below zero, and that index is counted. With weights 3 and 1
            // (total 4), a draw of 2 gives 2 - 3 = -1, so index 0. A draw of 3 gives 0 and then
            // -1, so index 1.
            for (int i1 = 0; i1 < 200; i1++)
            {
                int conunt = RandomUtil.Random(0, randomAmount - 1);
                int selectIndex = 0;
                for (int cardindex = 0; cardindex < audioEffectDJsTemp.Count; ++cardindex)
                {
                    conunt -= audioEffectDJsTemp[cardindex].RandomWeight;
                    if (conunt < 0)
                    {
                        selectIndex = cardindex;
                        countArray[selectIndex]++;
                        LogUtil.Info("selectIndex = " + selectIndex);
                        break;
                    }
                }
            }

            // Logs how many of the 200 draws landed on each sound, so the counts can be compared
            // with the weights.
            for (int i1 = 0; i1 < countArray.Length; i1++)
            {
                LogUtil.Info("result i = " + i1 + " c = " + countArray[i1]);
            }
        }  

        if (GUILayout.Button("Open SuggestionPanel", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SuggestionPanelViewModule);
        }

        if (GUILayout.Button("Test temp", GUILayout.Height(buttonHeight)))
        {
            // Finds the named effect object, then a child text object under it, and reads the
            // material of that child's particle renderer.
            GameObject gameObjc = GameObject.Find("FX_Strategy_Default");
            GameObject gameObj = GameUtil.FindGameObjectByName(gameObjc, "PG_Name_Text");
            ParticleSystem particleSystem = gameObj.GetComponent<ParticleSystem>();
            Material gameMaterial1 = particleSystem.GetComponent<Renderer>().material;
        }

        if (GUILayout.Button("Test UIEffect", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.UIEffectDemoPanelViewModule);
        }

        if (GUILayout.Button("Open TestPanel UI", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.TestPanelViewModule);
        }

        if (GUILayout.Button("Open LoginPanelViewModule UI", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
        }

        if (GUILayout.Button("Open Guide Give Money UI", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GuideAwardViewModule);
        }

        if (GUILayout.Button("Open SelectActionPanelViewModule UI", GUILayout.Height(buttonHeight)))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SelectActionPanelViewModule);
        }
        if (GUILayout.Button("excel"))
        {
            // Loads card 10001 from the local card model and logs its name.
            LocalModels.Bean.Card_Card card = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(10001);
            LogUtil.Info(card.Name);
        }

        if (GUILayout.Button("test guide hint GameObject"))
        {
            // Opens the game control panel, closes the guide hint panel if it is showing, turns on
            // all trigger handlers and then starts the guide handler with the argument shown.
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GameControlPanelViewModule);
            if (Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.GuideHintPanelViewModule))
            {
                Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideHintPanelViewModule);
            }
            Singleton<TriggerHandlerManager>.getSingleton().TurnOnOffAll(true);
            Singleton<GuideHandlerManager>.getSingleton().Start(2);
        }
        if (GUILayout.Button("test Rubbish panel"))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RubbishCardPanelViewModule);
        }

        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Button("TurnOnGuide"))
        {
            // Sets the guide flag on the MonoSingleton instance of this class.
            MonoSingleton<DebugGUI>.getSingleton().m_turnOnGuide = true;
        }
        if (GUILayout.Button("DisableTimer"))
        {
            return;
        }
    }

    #endregion

    #region private methods
    /// <summary>
    /// Maps a clip name to the matching CardAvatarAsset animation method. Names that match no
    /// branch do nothing. Only the "BothSide" attack name passes true to
    /// RunAnimationCardFaceAttack, and the attacked animation is given the avatar's own card
    /// template id.
    /// </summary>
    private void RunCardAnimationByClipName(string clipName, CardAvatarAsset cardAvatarAsset)
    {
        if (clipName.Equals("CardBackFaceRoll"))
        {
            cardAvatarAsset.RunAnimationCardBackToCardFace();
        }
        else if (clipName.Equals("CardFaceFaceNormalAttack"))
        {
            cardAvatarAsset.RunAnimationCardFaceAttack(false);
        }
        else if (clipName.Equals("CardFaceFaceNormalAttackBothSide"))
        {
            cardAvatarAsset.RunAnimationCardFaceAttack(true);
        }
        else if (clipName.Equals("CardFaceFaceAttacked"))
        {
            cardAvatarAsset.RunAnimationCardFaceAttacked(cardAvatarAsset.CardInfo.cardTemplateId);
        }
        else if (clipName.Equals("CardFaceFacePassiveSkillStart"))
        {
            cardAvatarAsset.RunAnimationCardFacePassiveSkillStart();
        }
        else if (clipName.Equals("CardFaceFaceSelected"))
        {
            cardAvatarAsset.RunAnimationCardFaceSelected();
        }
        else if (clipName.Equals("CardFaceFaceUnSelected"))
        {
            cardAvatarAsset.RunAnimationCardFaceUnSelected();
        }
    }

    #endregion
}
