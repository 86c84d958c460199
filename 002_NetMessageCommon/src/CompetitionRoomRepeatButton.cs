/*
 * Fills one competition room entry with its sign-up price, first-place award and total match time,
 * read from two config tables keyed by the same game config id. setRoomButtonType is the entry
 * point: it stores the id and calls ShowUI. ShowUI reads the id from Data, not from the stored
 * field, so Data must already hold a GameConfigRunTimeInfo. OnRefresh and OnSetData do nothing, so
 * the labels change only through setRoomButtonType.
 */
using System;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels.Bean;
using UnityEngine;


class CompetitionRoomRepeatButton : ViewModules.ViewCommon.RepeatViewItem
{
	private GameObject m_Price_Text;
	private GameObject m_info_text1;
	private GameObject m_info_text2;
	
	private GameConfig_GameConfig gameConfigTemplate;
	private HallRoomConfig_HallRoomConfig hallRoomConfigTemplate;
	/// <summary>
	/// Written by setRoomButtonType; ShowUI does not read it.
	/// </summary>
	int m_gameConfigId;
	
	protected override void OnCreate(Dictionary<string, GameObject> allGameObjects) {
		m_Price_Text = allGameObjects["PG_Price_Text"];
		m_info_text1 = allGameObjects["PG_info_text1"];
		m_info_text2 = allGameObjects["PG_info_text2"];
	}
	
	protected override void OnRefresh() {
		
	}
	
	private void ShowUI() {
		int gameConfigId = ((GameConfigRunTimeInfo)Data).gameConfigId;
		gameConfigTemplate = GameUtil.GetGameConfigTemplate(gameConfigId);
		hallRoomConfigTemplate = LocalModels.LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId);
		
		String text1 = hallRoomConfigTemplate.Title;
		int TitleType = hallRoomConfigTemplate.TitleType;
		if (text1 != null && text1.Length > 0) {
			String competitionType = GameUtil.GetCompetitionTypeName(gameConfigTemplate.CompetitionType);
			
			String format;
			// TitleType picks which sign-up cost fills the localized title: 1 uses the gold cost,
			// 2 the diamond cost, and anything else both costs. The competition type name is the
			// last argument in every case.
			if (TitleType == 1) {
				format = GameUtil.GetLocalString(text1,gameConfigTemplate.CompetitionSignUpCostGold,competitionType);
			}else if (TitleType == 2) {
				format = GameUtil.GetLocalString(text1,gameConfigTemplate.CompetitionSignUpCostDiamond,competitionType);
			}else {
				format = GameUtil.GetLocalString(text1,gameConfigTemplate.CompetitionSignUpCostGold,gameConfigTemplate.CompetitionSignUpCostDiamond,competitionType);
			}
			m_Price_Text.GetComponent<Text>().text = format;
		}
		
		// Takes the first bonus row whose player count equals this competition's. With no match,
		// the award label keeps its previous text.
		Competition_DistributionBonusOfFixed fixedBouns = LocalModels.LocalModelManager.Instance.GetCompetition_DistributionBonusOfFixedModelInstance().GetAllElements().Find(p=>p.CompetitionNeedPlayerCount==gameConfigTemplate.CompetitionNeedPlayerCount);
		if (fixedBouns != null) {
			float[] awardRates = fixedBouns.AwardRates;
			// The award is cost times player count times the first rate. For example, 100 gold, 4
			// players and rate 0.5 give 200. The int casts below drop any fraction.
			float first = gameConfigTemplate.CompetitionSignUpCostGold*gameConfigTemplate.CompetitionNeedPlayerCount*awardRates[0];
			float food = gameConfigTemplate.CompetitionSignUpCostDiamond*gameConfigTemplate.CompetitionNeedPlayerCount*awardRates[0];
			
			String format;
			if (TitleType == 1) {
				format = GameUtil.GetLocalString("CompetitionAwardGold",(int)first);
			}else if (TitleType == 2) {
				format = GameUtil.GetLocalString("CompetitionAwardFood",(int)food);
			}else {
				format = GameUtil.GetLocalString("CompetitionAwardGold",(int)first) + " " + GameUtil.GetLocalString("CompetitionAwardFood",(int)food);
			}
		
			m_info_text1.GetComponent<Text>().text = format;
		}
		
		int totalTime = gameConfigTemplate.CompetitionTotalTime;
		m_info_text2.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionNeedTime",totalTime);
	}
	
	public void setRoomButtonType(int gameConfigId) {
		m_gameConfigId = gameConfigId;
		
		ShowUI();
	}
	
	protected override void OnSetData(object data) {
		
	}
}
