/*
 * Shows one hall room button: its picture and localized title from the room config, a
 * matching-status area that fades in or out with how many players are waiting, and an invite
 * button enabled per game config. Callers push every value through setRoomButtonType, since
 * OnRefresh and OnSetData do nothing. Clicking the invite button dispatches a game event carrying
 * the item's Data.
 */
using System;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels.Bean;
using UnityEngine;


class HallRepeatButton : ViewModules.ViewCommon.RepeatViewItem
{
	private Text m_textButton;
	private GameObject m_textObj;

	private GameObject m_ClickBackImg;
	private GameObject m_textWantToMatchPlayerCount;
	private GameObject m_textPlayingPlayerCount;
	private GameObject m_MatchingStatArea;
	private GameObject m_Green1;
	private GameObject m_Green2;
	private GameObject m_Green3;

	private GameObject m_gameObjectGameMatchInviteIdButton;
	
	protected override void OnCreate(Dictionary<string, GameObject> allGameObjects) {
		m_textObj = allGameObjects["PG_Info"];
		m_textWantToMatchPlayerCount = allGameObjects["PG_WantToMatchPlayerCountText"];
		m_textPlayingPlayerCount = allGameObjects["PG_PlayingPlayerCountText"];

		m_textButton = m_textObj.GetComponent<Text>();
		m_ClickBackImg = allGameObjects["PG_Room_Img"];
		m_MatchingStatArea = allGameObjects ["PG_MatchingStatArea"];
		m_Green1 = allGameObjects ["PG_Green1"];
		m_Green2 = allGameObjects ["PG_Green2"];
		m_Green3 = allGameObjects ["PG_Green3"];

		m_gameObjectGameMatchInviteIdButton = allGameObjects["PG_InviteIdButton"];
		ViewTools.subscribeButtonEvent(m_gameObjectGameMatchInviteIdButton, OnGameMatchInviteIdButtonClicked,true);
	}
	
	protected override void OnRefresh() {
		
	}


	/// <summary>
	/// Lights as many of the three green markers as there are waiting players, from 0 to 3. Any
	/// other count leaves the markers as they were.
	/// </summary>
	void showMatchingStat (int wantToMatchPlayerCount){
		switch (wantToMatchPlayerCount){
		case 0:
			m_Green1.SetActive(false);
			m_Green2.SetActive(false);
			m_Green3.SetActive(false);
			break;
		case 1:
			m_Green1.SetActive(true);
			m_Green2.SetActive(false);
			m_Green3.SetActive(false);
			break;
		case 2:
			m_Green1.SetActive(true);
			m_Green2.SetActive(true);
			m_Green3.SetActive(false);
			break;
		case 3:
			m_Green1.SetActive(true);
			m_Green2.SetActive(true);
			m_Green3.SetActive(true);
			break;
		}
	}
	public void setRoomButtonType(int gameConfigId,int Gold,int food,int wantToMatchPlayerCount,int playingPlayerCount) {

		HallRoomConfig_HallRoomConfig hallRoomConfigTemplate;
		hallRoomConfigTemplate = LocalModels.LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId);
			
		String imageString = hallRoomConfigTemplate.ShowPicture;
		if (imageString.Length>0) {
			// The as-cast yields null when the asset is missing or is not a Sprite, and that null
			// is then assigned to the image.
			var BottonTexture = Resources.Load (imageString, typeof(Sprite)) as Sprite;
			m_ClickBackImg.GetComponent<Image>().sprite = BottonTexture;
		}
		
		String text1 = hallRoomConfigTemplate.Title;
		String text2;
		if (text1 != null && text1.Length > 0) {
			// Title is a key into the simplified-Chinese string table. Its value is a format
			// string in which {0} takes Gold and {1} takes food.
			text2 = LocalModels.LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById(text1).Value;
			int TitleType = hallRoomConfigTemplate.TitleType;
			
			m_textObj.SetActive(true);
			m_textButton.text = String.Format(text2,Gold,food);

			if (wantToMatchPlayerCount>0){
				m_textWantToMatchPlayerCount.GetComponent<Text>().text = wantToMatchPlayerCount.ToString();
				m_textPlayingPlayerCount.GetComponent<Text>().text = playingPlayerCount.ToString();
				// Checking alpha first means fadein fires only when the area is fully hidden and
				// fadeout only when it is at all visible. Repeated calls in the same state
				// therefore don't retrigger the animation.
				if (m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha == 0){
					m_MatchingStatArea.GetComponent<Animator>().SetTrigger("fadein");
				}
				showMatchingStat(wantToMatchPlayerCount);
			}
			else{
				if (m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha > 0){
					m_MatchingStatArea.GetComponent<Animator>().SetTrigger("fadeout");
				}
			}
		}else {
			
			// An empty title hides the text and zeroes the area's alpha directly, with no fade.
			m_textObj.SetActive(false);

			m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha = 0;
		}

		GameConfig_GameConfig gameConfigTemplate;
		gameConfigTemplate = LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
		if(gameConfigTemplate != null)
		{
			// The invite button shows only when the config flag equals 1. A missing config is
			// logged and the button is hidden.
			m_gameObjectGameMatchInviteIdButton.SetActive(gameConfigTemplate.GameMatchInviteIdEnable == 1);
		}
		else
		{
			LogUtil.Error("gameConfigId = " + gameConfigId);
			m_gameObjectGameMatchInviteIdButton.SetActive(false);
		}

		// These lines run on every path, so both count labels end hidden even after the branch
		// above wrote their text.
		m_textWantToMatchPlayerCount.SetActive(false);
		m_textPlayingPlayerCount.SetActive(false);
	}
	
	protected override void OnSetData(object data) {
		
	}
	
	protected void OnGameMatchInviteIdButtonClicked()
	{
		// Sends the fixed event id with this item's Data as the payload.
		GameUtil.DispatchEvent(32817,Data); 
	}
}
