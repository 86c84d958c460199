/*
 * Login screen. It fills the input fields with saved credentials and keeps the login and register
 * buttons disabled behind a waiting prompt until the server list config has at least one entry. A
 * login click makes sure the socket is connected to the game server configured in GameApp, then
 * submits client info. The ID_GC_LOGIN reply either closes this panel, opens the hall and loading
 * panels and saves the typed credentials, or shows the reply's localized tip. Config refresh
 * events re-run Refresh and may post a maintenance notice. A failure event flags m_isLoadFailed so
 * the waiting prompt shows failure text.
 */
using GameLogic;
using NetMessageCommon;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using ServerCommon;
using UnityEngine;
using UnityEngine.UI;

#region 元素列表
// -----------------------元素-----------------------
// LoginPanelViewModule
//                        |
//                             PG_ModelBackground
//                                     |
//                                         PG_ModelBackgroundImage   背景图片  平铺
//                                     |
//                                         PG_ModelBackgroundImage2  背景图片 拉伸横版显示
//                             PG_BackGround
//                                     |
//
//                                         PG_LoginPanel
//                                              |
//                                                   PG_ButtonLogin                  按钮，登录
//                                              |
//                                                   PG_ButtonRegist                 按钮，注册
//                                              |
//                                                   PG_InputFieldUserName           输入框，玩家名
//                                              |
//                                                   PG_InputFieldPassword           输入框，密码
//                                     |
//                                         PG_TalkSubPanel_Normal    系统消息提示框（寻求与服务器建立链接）
//                                              |
//                                                   PG_TextMessage                  文本框，聊天内容
#endregion //元素列表




public class LoginPanelViewModule : ViewModule
{
    /// <summary>
    /// Loaded from GameSetting in OnCreate, overwritten from the input fields on each login click,
    /// and saved back only on a successful login reply.
    /// </summary>
    public string m_userName;
    public string m_password;

    InputField m_inputFieldUserName;
    InputField m_inputFieldPassword;

	GameObject m_effectUIPanel;
	UIEffect m_uiEffect;

	GameObject m_loginButton;
	GameObject m_registerButton;

    /// <summary>
    /// 等待加载配置提示框
    /// </summary>
    GameObject m_loadingConfigWaitPrompt;
    /// <summary>
    /// 等待加载配置提示文本
    /// </summary>
    Text m_textLoadingConfigWaitPrompt;

    /// <summary>
    /// 版本信息
    /// </summary>
    Text m_textBanShuInfo;

    /// <summary>
    /// 是否加载配置失败
    /// </summary>
    bool m_isLoadFailed = false;


	public override string OnGetModuleName()
	{
		return ViewModuleName.LoginPanelViewModule;
	}
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.ID_GC_LOGIN, this);
        eventSystem.subscribeEvent(EventId.ID_UI_REFRESH_CONFIG, this);
        eventSystem.subscribeEvent(EventId.ID_UI_REFRESH_CONFIG_FAILD, this);
    }
	public override void OnHandleEvent(EventObject eventObject)
	{
        switch (eventObject.m_eventId)
        {
            case EventId.ID_UI_REFRESH_CONFIG:
                {
                    // Refresh runs first so the buttons enable as soon as the new config is
                    // present.
                    Refresh();

                    // The notice is tied to the running GameVersion and is added only when a
                    // matching config has non-empty maintenance text.
                    VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
                    if (versionConfig != null && !string.IsNullOrEmpty(versionConfig.maintainAnnouncementContext))
                    {
                        Singleton<ViewModuleManager>.getSingleton().getViewModule<SystemNotificationPanelViewModule>(ViewModuleName.SystemNotificationPanelViewModule)
                            .AddSystemNotificationByClient(GameLocalString.getStringWithoutFormat(GameLocalStringKey.SYSTEM_MAINTAIN_ANNOUNCEMENT_TITLE), versionConfig.maintainAnnouncementContext, SystemNotificationType.MaintainAnnouncementType);
                    }
                    break;
                }
            case EventId.ID_UI_REFRESH_CONFIG_FAILD:
                {
                   
                    // Set before Refresh so that SetButtonsEnable(false) picks the failure text.
                    m_isLoadFailed = true;
                    Refresh();
                    break;
                }
            case EventId.ID_GC_LOGIN:
                {
                    GCLogin gcLogin = eventObject.m_eventData as GCLogin;
                    if (gcLogin.result == true)
                    {
                        LogUtil.Info("login token received");

                        // This panel closes before the hall opens, and the loading panel opens
                        // after the hall. OnClose does not clear m_userName or m_password, so
                        // saving them afterwards still uses the typed values.
                        Singleton<ViewModuleManager>.getSingleton().closeView(OnGetModuleName());

                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoadingPanelViewModule);


                        GameSetting gameSetting = Singleton<GameSetting>.getSingleton();
                        gameSetting.UserName = m_userName;
                        gameSetting.Password = m_password;
                        gameSetting.SaveGameSetting();


                    }
                    else
                    {
                        // tips is used as a localization key for the prompt.
                        GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString(gcLogin.tips));
                    }
                }
                break;
        }
    }

	public override GameObject OnCreate()
	{
		Object prefab = ResourcesManager.Load("UI/LoginPanel", typeof(GameObject));
		GameObject parentGameObject = (GameObject)GameObject.Instantiate(prefab);



		Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(parentGameObject);


		m_inputFieldUserName = allGameObjects["PG_InputFieldUserName"].GetComponent<InputField>();
		m_inputFieldPassword = allGameObjects["PG_InputFieldPassword"].GetComponent<InputField>();
        // Caps how many characters each field accepts while typing.
        m_inputFieldUserName.characterLimit = InputStringLimitLen.UserName;
        m_inputFieldPassword.characterLimit = InputStringLimitLen.Password;

		m_loginButton = allGameObjects["PG_ButtonLogin"];
		// This lookup key must match the prefab object name exactly.
		m_registerButton = allGameObjects["PG_ButtonRigist"];
        m_loadingConfigWaitPrompt = allGameObjects["PG_TalkSubPanel_Normal"];
		m_textLoadingConfigWaitPrompt = allGameObjects["PG_TextMessage"].GetComponent<Text>();
        m_textBanShuInfo = allGameObjects["PG_BanShuInfoText"].GetComponent<Text>();


		ViewTools.subscribeButtonEvent(m_loginButton, onButtonLogin);
        ViewTools.subscribeButtonEvent(m_registerButton, onButtonRegister);

        // Requires a 3-second long press before the debug toggle fires.
        allGameObjects["PG_OpenDebugGUIButton"].GetComponent<LongPressedButton>().SetLongPressTime(3.0f);
        ViewTools.subscribeLongPressedButtonLongPressedEvent(allGameObjects["PG_OpenDebugGUIButton"], OnOpenDebugGUIButtonClick);


		Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToOrder(4, true);
		Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToGroup((int) AudioEffectGroup.LOGIN);

		// The UI effect is optional; m_uiEffect stays null when the prefab lacks PG_UIEffect,
		// which is why OnClose checks it.
		if (allGameObjects.ContainsKey("PG_UIEffect") == true)
		{
			m_uiEffect = new UIEffect();
			m_effectUIPanel = allGameObjects["PG_UIEffect"];
			m_uiEffect.Create(m_effectUIPanel,null);
		}


		GameSetting gameSetting = Singleton<GameSetting>.getSingleton();
		// Saved settings are read on every creation; OnRefresh then copies them into the input
		// fields.
		gameSetting.LoadGameSetting();
		m_userName = gameSetting.UserName;
		m_password = gameSetting.Password;


		return parentGameObject;
	}
    public override void OnOpen()
    {
    	entryGameForDebug();

        Refresh();
    }

    public void entryGameForDebug()
    {
    }
    public override void OnClose()
    {
        // Every cached UI reference is cleared here, so OnRefresh and SetButtonsEnable need a
        // fresh OnCreate before they run again.
        m_inputFieldUserName = null;
        m_inputFieldPassword = null;

        m_effectUIPanel = null;
        if (m_uiEffect != null) m_uiEffect.Destory();

        m_loginButton = null;
        m_registerButton = null;
        m_loadingConfigWaitPrompt = null;
        m_textLoadingConfigWaitPrompt = null;
        m_textBanShuInfo = null;
    }


    public void onButtonLogin()
    {
        m_userName = m_inputFieldUserName.text;
        m_password = m_inputFieldPassword.text;

        GameUtil.PlaySound("UI/U02_anniu");

        //确保 连接GameServer成功
        SocketClient gameSocketClient = GameUtil.GetSocketClient();

        // Connects only when not already connected. A failed connect shows a prompt, and execution
        // still continues to the submit below.
        if (gameSocketClient.HasConnected() == false)
        {
            gameSocketClient.SetDomainAndPort(Singleton<GameApp>.getSingleton().GameServerDomainAddress, Singleton<GameApp>.getSingleton().GameServerPort,Singleton<GameApp>.getSingleton().GameServerId);

            if (!gameSocketClient.Connect(false))
            {
                GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat(GameLocalStringKey.CONNECT_SERVER_FAILED));
            }
        }


        // No result is awaited here; success or failure is handled when ID_GC_LOGIN arrives in
        // OnHandleEvent.
        GameUtil.getAccountDataModule().SendSubmitClientInfo();
    }
    public void onButtonRegister()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        
        // Closes this panel before opening the register panel.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RegisterPanelViewModule);
    }


    public override void OnRefresh()
    {
        // A null saved value leaves the field's current text untouched.
        if (m_userName != null)
        {
            m_inputFieldUserName.text = m_userName;
        }
        if (m_password != null)
        {
            m_inputFieldPassword.text = m_password;
        }


        //初始化都应该有登录配置后， 按钮才是可操作
        if (Singleton<GameApp>.getSingleton().ServerListConfig != null && Singleton<GameApp>.getSingleton().ServerListConfig.ServerUnitConfigList.Count > 0)
        {
            // Enabled only when ServerListConfig is loaded with at least one server entry; a
            // config with 0 entries keeps the waiting prompt showing.
            SetButtonsEnable(true);
        }
        else
        {
            SetButtonsEnable(false);
        }

        // Formats the current GameVersion into the BAN_SHU_INFO string on every refresh.
        StringTF text_BanShuInfo = GameLocalString.getStringTF(GameLocalStringKey.BAN_SHU_INFO, GameVersion.Version.ToString());
        m_textBanShuInfo.text = GameLocalString.getStringFromStringTF(text_BanShuInfo);
    }


    public override void ClearAll()
    {

    }
    //设置按钮的可不可点击
    public void SetButtonsEnable(bool enable)
    {
        GameUtil.setButtonEnable(m_loginButton.GetComponent<Button>(), enable);
        GameUtil.setButtonEnable(m_registerButton.GetComponent<Button>(), enable);

        if (enable)
        {
            m_loadingConfigWaitPrompt.SetActive(false);
        }
        else
        {
            m_loadingConfigWaitPrompt.SetActive(true);

            // The prompt shows the loading text until m_isLoadFailed is set, and the failure text
            // after that.
            string waitText = GameLocalString.getStringWithoutFormat(m_isLoadFailed==false ? GameLocalStringKey.LOGIN_PANEL_WAIT_LOADING_CONFIG : GameLocalStringKey.LOGIN_PANEL_WAIT_LOAD_CONFIG_FAILED);
            m_textLoadingConfigWaitPrompt.text = waitText;
        }
    }
    public void OnOpenDebugGUIButtonClick()
    {
        // Each completed long press flips the OpenDebugGUI setting.
        Singleton<GameSetting>.getSingleton().OpenDebugGUI = !Singleton<GameSetting>.getSingleton().OpenDebugGUI;   
    }
}
