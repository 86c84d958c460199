/*
 * In-battle settings popup with on/off switches for background music and sound effects, a close
 * action and a quit-game button. Each switch is an ON and OFF object pair. toggleButtonStatus
 * keeps one of each pair active based on the current volume read from AudioEffectManager. Both
 * objects of a pair call the same click handler, which flips the volume between 0 and 1 and then
 * re-syncs the pair. OnRefresh runs on open and on every ID_UI_REQUEST_NORMAL event, and it shows
 * the quit button only when the game's QuitGameAllow exists and allows quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using System.Collections.Generic;
using NetMessageCommon;
using LocalModels;
using LocalModels.LocalModel;
using LocalModels.Bean;


#region 元素列表
// -----------------------元素-----------------------
// InBattleSettingViewModule
//                        |
//                              PopMessagePanel_InBattleSetting
//                                                |
//                                             PG_BGMusicSwitchBtn_ON
//                                                    |
//                                                          PG_Text_ON
//                                              
//                                             PG_BGMusicSwitchBtn_OFF
//                                                    |
//                                                          PG_Text_OFF
//                                             
//                                             PG_SoundSwitchBtn_ON
//                                                    |
//                                                          PG_Text_ON
//                                             
//                                             PG_SoundSwitchBtn_OFF
//                                                    |
//                                                          PG_Text_OFF
//                                             
//                                             PG_CloseBtn
//                                                    |
//                                                          PG_Text
//                                             
//                                             PG_QuitBtn
//                                                    |
//                                                          PG_Text
#endregion //元素列表




class InBattleSettingViewModule : ViewModule
{
    /// <summary>
    /// Prefab object map filled in OnCreate; a missing name makes the Dictionary indexer there
    /// throw KeyNotFoundException.
    /// </summary>
    Dictionary<string, GameObject> allGameObjects = null;
	// tmpl_add_object_begin
	protected GameObject m_BGMusicBtn_ON;
	protected GameObject m_BGMusicBtn_OFF;
	protected GameObject m_SoundBtn_ON;
	protected GameObject m_SoundBtn_OFF;
	protected GameObject m_BackBtn;
	protected GameObject m_QuitBtn;
	// tmpl_add_object_end

	public override string OnGetModuleName()
    {
        return ViewModuleName.InBattleSettingViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.ID_UI_REQUEST_NORMAL, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.ID_UI_REQUEST_NORMAL:
                Refresh();
                break;
        }
    }
    public override GameObject OnCreate()
    {
        Object prefab = ResourcesManager.Load("UI/InBattleSettingPanel", typeof(GameObject));
        GameObject parentGameObject = (GameObject)GameObject.Instantiate(prefab);
        allGameObjects = ViewTools.collectAllGameObjects(parentGameObject);
		// tmpl_assign_object_begin
		m_BGMusicBtn_ON = allGameObjects["PG_BGMusicSwitchBtn_ON"];
		m_BGMusicBtn_OFF = allGameObjects["PG_BGMusicSwitchBtn_OFF"];
		m_SoundBtn_ON = allGameObjects["PG_SoundSwitchBtn_ON"];
		m_SoundBtn_OFF = allGameObjects["PG_SoundSwitchBtn_OFF"];
		m_BackBtn = allGameObjects["PG_CloseBtn"];
		m_QuitBtn = allGameObjects["PG_QuitBtn"];
		ViewTools.subscribeButtonEvent(m_BackBtn ,onReturnButtonClick );
		// The mask object is not cached in a field, and it shares the close handler, so clicking
		// it also closes the panel.
		ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"] ,onReturnButtonClick );
		ViewTools.subscribeButtonEvent(m_BGMusicBtn_ON, onBGMusicBtnClick);
		ViewTools.subscribeButtonEvent(m_BGMusicBtn_OFF, onBGMusicBtnClick);
		ViewTools.subscribeButtonEvent(m_SoundBtn_ON, onSoundBtnClick);
		ViewTools.subscribeButtonEvent(m_SoundBtn_OFF, onSoundBtnClick);
        ViewTools.subscribeButtonEvent(m_QuitBtn, onQuitBtnClick);
		// tmpl_assign_object_end
		return parentGameObject;
    }
    public override void OnOpen()
    {
        Refresh();
    }
    public override void OnClose()
    {

    }

	/// <summary>
	/// A volume above 0 shows the OFF object and hides the ON object, and 0 or below does the
	/// reverse. For example, a volume of 0.5 leaves PG_BGMusicSwitchBtn_OFF visible.
	/// </summary>
	private void toggleButtonStatus()
	{
		float bgMusicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC);
		if (bgMusicVolume > 0)
		{
			m_BGMusicBtn_OFF.SetActive(true);
			m_BGMusicBtn_ON.SetActive(false);
		}
		else
		{
			m_BGMusicBtn_OFF.SetActive(false);
			m_BGMusicBtn_ON.SetActive(true);
		}
		
		// The sound switch state follows only the DEFAULTAUDIOEFFECT channel, even though
		// onSoundBtnClick changes all effects.
		float soundVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DEFAULTAUDIOEFFECT);
		if (soundVolume > 0)
		{
			m_SoundBtn_OFF.SetActive(true);
			m_SoundBtn_ON.SetActive(false);
		}
		else
		{
			m_SoundBtn_OFF.SetActive(false);
			m_SoundBtn_ON.SetActive(true);
		}
	}
    private void onQuitBtnClick()
    {
        // The request is sent and the panel closes at once, with no reply awaited here. OnRefresh
        // only shows this button when quitting is allowed.
        GameUtil.getGameDataModule().SendRequestQuitGame();

        CloseThisViewModule();
    }

    public override void OnRefresh()
    {
        // QuitGameAllow can be null, and in that case the quit button stays hidden.
        if (GameUtil.getGameDataModule().Game.QuitGameAllow != null && GameUtil.getGameDataModule().Game.QuitGameAllow.allow)
        {
            m_QuitBtn.SetActive(true);
        }
        else
        {
            m_QuitBtn.SetActive(false);
        }
        toggleButtonStatus();
    }

    public override void ClearAll()
    {

    }

    public void onReturnButtonClick()
    {
        // Plays the close sound before the panel closes.
        GameUtil.PlaySound("UI/A14_shezhi2");
        CloseThisViewModule();
    }
    public void onBGMusicBtnClick()
	{
		GameUtil.PlaySound("UI/A14_shezhi1");

		float bgMusicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC);
		// Any positive volume becomes 0; otherwise the volume becomes 1. An earlier level such as
		// 0.4 is not kept, so turning music back on gives 1.
		if (bgMusicVolume > 0)
			Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC, 0f);
		else
			Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BACKGROUNDMUSIC, 1);

		// Re-syncs immediately so the visible switch matches the new volume without waiting for a
		// refresh.
		toggleButtonStatus();
	}
    public void onSoundBtnClick()
	{
		GameUtil.PlaySound("UI/A14_shezhi1");

		float soundVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DEFAULTAUDIOEFFECT);
		// The on/off decision reads the default channel, but the change goes through
		// SetAllAudioEffect and applies to every effect.
		if (soundVolume > 0)
			Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(0f);
		else
			Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(1f);

		toggleButtonStatus();
	}

}
