/*
 * Builds the registration panel from its prefab, checks the user name, password and nickname typed
 * into it, connects the socket client and passes the values to the account data module as a
 * register request. The server's answer is handled as a Notify_Register event. On success, the
 * returned user name and the password still in the password field are saved to the game settings,
 * and the panel is swapped for the login panel. On failure, the reason is shown and the socket is
 * disconnected. OnClose sets the input fields to null, and the success branch reads the password
 * field, so it expects the panel to still be open when the answer arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;


/// <summary>
/// 注册界面
/// </summary>
public class RegisterPanelViewModule : ViewModule
{
    /// <summary>
    /// These references are filled in OnCreate from the prefab's named children and cleared in
    /// OnClose.
    /// </summary>
    private InputField m_inputFieldUserName;
    private InputField m_inputFieldPassword;
    private InputField m_inputFieldNickName;
    private InputField m_inputFieldRefereeUserId;

    /// <summary>
    /// These are set only when the prefab has a child named PG_UIEffect; otherwise they stay null,
    /// and OnClose checks m_uiEffect before destroying it.
    /// </summary>
    GameObject m_effectUIPanel;
    GameObject m_btnRandomName;
    UIEffect m_uiEffect;


    public override string OnGetModuleName()
    {
        return ViewModuleName.RegisterPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_Register, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameLogic.UIEvent.ViewEvent.Notify_Register:
                {
                    // The event data is read as the GCRegister reply, and its result flag picks
                    // the success or failure branch.
                    GCRegister msg = eventObject.m_eventData as GCRegister;
                    if (msg.result)
                    {
                        LogUtil.Info("Register success. userName = " + msg.userName);

                        GameSetting gamesetting = Singleton<GameSetting>.getSingleton();
                        gamesetting.UserName = msg.userName;
                        // The password comes from the input field, not from the reply, so the
                        // saved value is whatever the field holds when the reply is handled.
                        gamesetting.Password = this.m_inputFieldPassword.text;
                        gamesetting.SaveGameSetting();
                        // The register panel is closed before the login panel is opened, so the
                        // two are not shown together.
                        Singleton<ViewModuleManager>.getSingleton().closeView(this.OnGetModuleName());
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(msg.failReason);


                        SocketClient sc = GameUtil.GetSocketClient();
                        // On failure the connection opened by onButtonRegister is dropped, so the
                        // next attempt connects again.
                        sc.Disconnect(false, true);
                    }

                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object prefab = ResourcesManager.Load("UI/RegisterPanel", typeof(GameObject),true);
        GameObject panel = (GameObject)GameObject.Instantiate(prefab);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panel);
        this.m_inputFieldUserName = allGameObjects["PG_UserNameInputField"].GetComponent<InputField>();
        this.m_inputFieldPassword = allGameObjects["PG_PasswordInputField"].GetComponent<InputField>();
        this.m_inputFieldNickName = allGameObjects["PG_NickNameInputField"].GetComponent<InputField>();
        this.m_inputFieldRefereeUserId = allGameObjects["PG_RefereeUserIdInputField"].GetComponent<InputField>();
        this.m_btnRandomName = allGameObjects["PG_RandomName"];
        // The limits use the same InputStringLimitLen values that onButtonRegister validates
        // against; the referee field is not given a limit here.
        this.m_inputFieldUserName.characterLimit = GameLogic.InputStringLimitLen.UserName;
        this.m_inputFieldPassword.characterLimit = GameLogic.InputStringLimitLen.Password;
        this.m_inputFieldNickName.characterLimit = GameLogic.InputStringLimitLen.NickName;
        ViewTools.subscribeButtonEvent(allGameObjects["PG_RegisterButton"], new UnityEngine.Events.UnityAction(this.onButtonRegister), true);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CancelButton"], new UnityEngine.Events.UnityAction(this.onButtonCancel), true);
        ViewTools.subscribeButtonEvent(m_btnRandomName, new UnityEngine.Events.UnityAction(this.onButtonRandomName), true);

        // The effect child is optional in the prefab, so ContainsKey is checked first, because the
        // dictionary indexer throws for a missing key.
        if (allGameObjects.ContainsKey("PG_UIEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = allGameObjects["PG_UIEffect"];
            m_uiEffect.Create(m_effectUIPanel);
        }

        return panel;
    }


    public override void OnOpen()
    {
  
    }

    public override void OnClose()
    {
        // OnCreate assigns these again the next time the panel is built.
        m_inputFieldUserName = null;
        m_inputFieldPassword = null;
        m_inputFieldNickName = null;
        m_inputFieldRefereeUserId = null;
        m_btnRandomName = null;
        m_effectUIPanel = null;
        if (m_uiEffect != null)
        {
            m_uiEffect.Destory();
        }
    }



    public void onButtonRegister()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // The name is rejected only when it fails both the user name rule and the email rule, each
        // checked with its own length limit. A name that fails the user name pattern but matches
        // the email pattern is accepted.
        if (!InputStringValidation.Validate(InputStringRegexName.UserName, m_inputFieldUserName.text, InputStringLimitLen.UserName)
            && ! InputStringValidation.Validate(InputStringRegexName.Email, m_inputFieldUserName.text, InputStringLimitLen.Email))
        {
            GameUtil.showPromptForSystemMessage("输入用户名格式无效");
            return;
        }
        // The checks run in the order user name, password, nickname and return at the first
        // failure, so only one prompt appears and no request is sent.
        if (!InputStringValidation.Validate(InputStringRegexName.Password, m_inputFieldPassword.text, InputStringLimitLen.Password))
        {
            GameUtil.showPromptForSystemMessage("密码格式无效");
            return;
        }
        if (!InputStringValidation.Validate(InputStringRegexName.NickName, m_inputFieldNickName.text, InputStringLimitLen.NickName))
        {
            GameUtil.showPromptForSystemMessage("输入昵称格式无效");
            return;
        }
        SocketClient sc = GameUtil.GetSocketClient();
        // The server domain, port and id are read from GameApp before each connect, not cached in
        // this panel.
        sc.SetDomainAndPort(Singleton<GameApp>.getSingleton().GameServerDomainAddress, Singleton<GameApp>.getSingleton().GameServerPort, Singleton<GameApp>.getSingleton().GameServerId);
        if (!sc.Connect(false))
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("ConnectServerFailed"));
        }
        int refereeUserId;
        // An empty referee field is sent as 0; any other text is parsed as an integer, so "1024"
        // becomes 1024.
        if (string.IsNullOrEmpty(m_inputFieldRefereeUserId.text))
        {
            refereeUserId = 0;
        }
        else
        {
            refereeUserId = int.Parse(m_inputFieldRefereeUserId.text);
        }
        // The sale channel from SaleChannelConfig is sent along with the typed user name,
        // password, nickname and referee id.
        GameUtil.getAccountDataModule().SendRegister(this.m_inputFieldUserName.text, this.m_inputFieldPassword.text, this.m_inputFieldNickName.text, Singleton<SaleChannelConfig>.getSingleton().SaleChannel, refereeUserId);
    }

    public void onButtonCancel()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Cancel makes the same swap as a successful register, closing this panel and opening the
        // login panel.
        Singleton<ViewModuleManager>.getSingleton().closeView(this.OnGetModuleName());
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
    }
    public void onButtonRandomName()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // This only fills the nickname field; the generated name still has to pass the nickname
        // check when Register is pressed.
        m_inputFieldNickName.text = RandomName.GetRandomName();
    }
    public override void OnRefresh()
    {
        throw new Exception("The method or operation is not implemented.");
    }

    public override void ClearAll()
    {

    }
}
