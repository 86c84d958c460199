/*
 * Settings panel that turns background music and sound effects on or off and offers quit,
 * suggestion, discussion and evaluation buttons plus a long-press debug toggle. OnCreate
 * instantiates the panel, caches its parts and wires every button; OnOpen refreshes through
 * toggleButtonStatus, which sets all visibility from the audio manager volumes, the platform and
 * the version config matching GameVersion.Version. Each audio click flips a volume between 0 and 1
 * and then calls toggleButtonStatus again so the buttons follow the new state.
 */
using CommonDll;
using LocalModels.LocalModel;
using NetMessageCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using ViewModules;


using ServerCommon;
using GameLogic;

class SettingPanelViewModule : ViewModule
{
    /// <summary>
    /// The panel's child objects by name, filled in OnCreate.
    /// </summary>
    Dictionary<string, GameObject> allGameObjects;

    /// <summary>
    /// Paired ON/OFF objects: toggleButtonStatus keeps exactly one of each pair active, chosen from
    /// the current volume.
    /// </summary>
    protected GameObject m_BGMusicBtn_ON, m_BGMusicBtn_OFF, m_SoundBtn_ON, m_SoundBtn_OFF, m_BackBtn, m_Mask, m_QuitBtn, m_evaluateBtn, m_discussBtn = null;

    public override string OnGetModuleName()
    {
        return ViewModuleName.SettingPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        var gameObject = ResourcesManager.Load("UI/SettingPanel", typeof(GameObject)) as GameObject;
        var obj = GameObject.Instantiate(gameObject) as GameObject;
        allGameObjects = ViewTools.collectAllGameObjects(obj);
        m_BGMusicBtn_ON = allGameObjects["PG_BGMusicSwitchBtn_ON"];
        m_BGMusicBtn_OFF = allGameObjects["PG_BGMusicSwitchBtn_OFF"];
        m_SoundBtn_ON = allGameObjects["PG_SoundSwitchBtn_ON"];
        m_SoundBtn_OFF = allGameObjects["PG_SoundSwitchBtn_OFF"];
        m_BackBtn = allGameObjects["PG_BackBtn"];
        m_Mask = allGameObjects["PG_mask"];
        m_QuitBtn = allGameObjects["PG_QuitBtn"];
        m_evaluateBtn = allGameObjects["PG_EvaluateBtn"];
        m_discussBtn = allGameObjects["PG_DiscussBtn"];

        ViewTools.subscribeButtonEvent(m_BackBtn, onReturnButtonClick);
        ViewTools.subscribeButtonEvent(m_BGMusicBtn_ON, onBGMusicBtnClick);
        ViewTools.subscribeButtonEvent(m_BGMusicBtn_OFF, onBGMusicBtnClick);
        ViewTools.subscribeButtonEvent(m_SoundBtn_ON, onSoundBtnClick);
        ViewTools.subscribeButtonEvent(m_SoundBtn_OFF, onSoundBtnClick);
        ViewTools.subscribeButtonEvent(m_QuitBtn, OnQuitButtonClick);
        ViewTools.subscribeButtonEvent(m_evaluateBtn, OnEvaluateButtonClick);
        // Clicking the mask also closes the panel, like the back button.
        ViewTools.subscribeButtonEvent(m_Mask, onReturnButtonClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_SuggestBtn"], OnSuggestButtonClick);
        ViewTools.subscribeButtonEvent(m_discussBtn, OnDiscussButtonClick);

        // The debug toggle fires only after a three-second long press, not on a normal click.
        allGameObjects["PG_OpenDebugGUIBtn"].GetComponent<LongPressedButton>().SetLongPressTime(3.0f);
        ViewTools.subscribeLongPressedButtonLongPressedEvent(allGameObjects["PG_OpenDebugGUIBtn"], OnOpenDebugGUIButtonClick);
        return obj;
    }

    public override void OnOpen()
    {
        this.Refresh();
    }

    public override void OnClose()
    {
        m_BGMusicBtn_ON = null;
        m_BGMusicBtn_OFF = null;
        m_SoundBtn_ON = null;
        m_SoundBtn_OFF = null;
        m_BackBtn = null;
        m_Mask = null;
        m_QuitBtn = null;
        m_evaluateBtn = null;
        m_discussBtn = null;
    }

    private void toggleButtonStatus()
    {
        float bgMusicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC);
        // Any volume above zero shows the OFF object and hides ON; exactly zero does the reverse.
        if (bgMusicVolume > 0.0f)
        {
            m_BGMusicBtn_OFF.SetActive(true);
            m_BGMusicBtn_ON.SetActive(false);
        }
        else
        {
            m_BGMusicBtn_OFF.SetActive(false);
            m_BGMusicBtn_ON.SetActive(true);
        }

        float soundMusicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DEFAULTAUDIOEFFECT);
        if (soundMusicVolume > 0.0f)
        {
            m_SoundBtn_OFF.SetActive(true);
            m_SoundBtn_ON.SetActive(false);
        }
        else
        {
            m_SoundBtn_OFF.SetActive(false);
            m_SoundBtn_ON.SetActive(true);
        }

        // Quit is hidden on the iPhone player and in the Windows editor, and shown on every other
        // platform.
        m_QuitBtn.SetActive(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.WindowsEditor);

        VersionConfig currentVersionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // Discuss and evaluate each appear only when the matched config has a non-empty URL for
        // them; with no matching config both are hidden.
        if (null != currentVersionConfig)
        {
            if (String.IsNullOrEmpty(currentVersionConfig.discussUrl))
            {
                m_discussBtn.SetActive(false);
            }
            else
            {
                m_discussBtn.SetActive(true);
            }

            if(String.IsNullOrEmpty(currentVersionConfig.evaluateUrl))
            {
                m_evaluateBtn.SetActive(false);
            }
            else
            {
                m_evaluateBtn.SetActive(true);
            }
        }
        else
        {
            m_evaluateBtn.SetActive(false);
            m_discussBtn.SetActive(false);
        }
    }

    public override void OnRefresh()
    {
        toggleButtonStatus();
    }

    public override void ClearAll()
    {

    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        this.CloseThisViewModule();
    }

    public void onBGMusicBtnClick()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");

        float bgMusicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC);
        // Toggles between mute and full volume: for example, 0.4 counts as on and becomes 0.0,
        // while 0.0 becomes 1.0.
        if (bgMusicVolume > 0.0f)
        {
            Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC, 0.0f);
        }
        else
        {
            Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC, 1.0f);
        }
        toggleButtonStatus();
    }

    public void onSoundBtnClick()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");

        // Only the default effect volume is read to decide, but SetAllAudioEffect writes the new
        // value to every effect.
        float audioVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DEFAULTAUDIOEFFECT);
        if (audioVolume > 0.0f)
        {
            Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(0.0f);
        }
        else
        {
            Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(1.0f);
        }
        toggleButtonStatus();
    }

    public void OnQuitButtonClick()
    {
        LogUtil.Info("Quit Game");
        Application.Quit();
    }

    public void OnSuggestButtonClick()
    {
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SuggestionPanelViewModule);
    }

    public void OnDiscussButtonClick()
    {
        VersionConfig currentVersionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // Expects a matching config with a discussion URL, which toggleButtonStatus requires
        // before it shows this button.
        Application.OpenURL(currentVersionConfig.discussUrl);
    }

    public void OnEvaluateButtonClick()
    {
        VersionConfig currentVersionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // Same expectation as the discuss button, for the evaluation URL.
        Application.OpenURL(currentVersionConfig.evaluateUrl);
    }

    public void OnOpenDebugGUIButtonClick()
    {
        // Flips the global debug GUI setting each time the long press completes.
        Singleton<GameSetting>.getSingleton().OpenDebugGUI = !Singleton<GameSetting>.getSingleton().OpenDebugGUI;
    }
}
