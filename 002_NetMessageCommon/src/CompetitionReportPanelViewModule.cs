using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;

/// <summary>
/// End-of-competition report showing the title, rank, experience change and, for winners, the
/// prize.
/// </summary>
class CompetitionReportPanelViewModule : ViewModule
{
    private Dictionary<string, GameObject> allGameObjects;
    
    GameObject m_win_title;
    GameObject m_fail_title;
    GameObject m_PromptText;
    GameObject m_CloseButton;
    GameObject m_Ranking;
    GameObject m_Experience;
    GameObject m_ExpUpDownArrow;
    GameObject m_Award_value;
    GameObject m_AwardUpDownArrow;
    GameObject m_AwardArea;
    GameObject m_AwardTitleText;

    GameObject m_effectUIPanel;
    UIEffect m_uiEffect;

    private GCCompetitionResult competitionResult = null;
    private GCGameEnd m_msgGameEnd;
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    public CompetitionReportPanelViewModule()
    {
        
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.CompetitionReportPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // The result and game-end messages are cached as they arrive, and OnRefresh reads both, so
        // both must arrive before the panel opens.
        eventSystem.subscribeEvent(EventId.GowithCompetitionResult, this);
        eventSystem.subscribeEvent(EventId.GowithGameEnd, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != EventId.GowithCompetitionResult)
        {
            if (eventId == EventId.GowithGameEnd)
            {
                m_msgGameEnd = (eventObject.m_eventData as GCGameEnd);
                dicBounds.Clear();
                // The bounds lists are turned into lookups keyed by attribute; a repeated key in
                // one message throws from Dictionary.Add.
                for (int i = 0; i < m_msgGameEnd.bounds.Count; i++)
                {
                    dicBounds.Add(m_msgGameEnd.bounds[i].key, m_msgGameEnd.bounds[i]);
                }
                dicBoundsSum.Clear();
                for (int i = 0; i < m_msgGameEnd.boundsSum.Count; i++)
                {
                    dicBoundsSum.Add(m_msgGameEnd.boundsSum[i].key, m_msgGameEnd.boundsSum[i]);
                }
                dicTotal.Clear();
                for (int i = 0; i < m_msgGameEnd.totalMaybe.Count; i++)
                {
                    dicTotal.Add(m_msgGameEnd.totalMaybe[i].key, m_msgGameEnd.totalMaybe[i]);
                }
            }
        }
        else
        {
            competitionResult = (eventObject.m_eventData as GCCompetitionResult);
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/CompetitionReportPanel", typeof(GameObject), true);
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;

        allGameObjects = ViewTools.collectAllGameObjects(go);

        m_win_title = allGameObjects["PG_win_title"];
        m_fail_title = allGameObjects["PG_fail_title"];
        m_PromptText = allGameObjects["PG_PromptText"];
        m_CloseButton = allGameObjects["PG_CloseButton"];

        m_Ranking = allGameObjects["PG_Ranking"];

        m_Experience = allGameObjects["PG_Experience"];

        m_ExpUpDownArrow = allGameObjects["PG_ExpUpDownArrow"];

        m_Award_value = allGameObjects["PG_Award_value"];

        m_AwardUpDownArrow = allGameObjects["PG_AwardUpDownArrow"];

        m_AwardArea = allGameObjects["PG_AwardArea"];
        m_AwardTitleText = allGameObjects["PG_AwardTitleText"];
        ViewTools.subscribeButtonEvent(m_CloseButton, new UnityEngine.Events.UnityAction(onReturnButtonClick));

        if (allGameObjects.ContainsKey("PG_PositonUpEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = allGameObjects["PG_PositonUpEffect"];
            m_uiEffect.Create(m_effectUIPanel);
        }

        return go;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
    }

    /// <summary>
    /// Adds "+" only to positive values, for example 30 gives "+30", while 0 gives "0" and -5 gives
    /// "-5".
    /// </summary>
    private string plusSign(Int64 value)
    {
        if (value > 0)
        {
            return "+" + value.ToString();
        }
        else
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// Chooses the up, down or unchanged sprite by the sign of the change; a zero change shows the
    /// unchanged one.
    /// </summary>
    private void SetValueChangeArraw(Image arrawImage, Int64 changeValue)
    {
        string arraw = string.Empty;
        if (changeValue > 0)
        {
            arraw = "ValueUp";
        }
        else if (changeValue < 0)
        {
            arraw = "ValueDown";
        }
        else
        {
            arraw = "ValueNotChange";
        }

        Sprite newSprite = (Sprite)Resources.Load(string.Format("UI/SettlePanel/{0}", arraw), typeof(Sprite));
        arrawImage.sprite =  newSprite;
    }

    public override void OnRefresh()
    {
        // Eliminated players see the fail title and no prize area; only the experience change is
        // shown.
        if (competitionResult.isWeedOut)
        {
            m_win_title.SetActive(false);
            m_fail_title.SetActive(true);

            m_PromptText.GetComponent<Text>().text = GameUtil.GetLocalString("WeedOutPromotText");

            m_AwardArea.SetActive(false);

            // Throws if the game-end bounds carry no Experience entry.
            Int64 expValue = dicBounds[PlayerAttributeKey.Experience].value;
            m_Experience.GetComponent<Text>().text = plusSign(expValue);

            //经验指示箭头
            SetValueChangeArraw(m_ExpUpDownArrow.GetComponent<Image>(), expValue);
        }
        else
        {
            m_win_title.SetActive(true);
            m_fail_title.SetActive(false);

            // The same competition id looks up both the game config and the hall room config.
            LocalModels.Bean.GameConfig_GameConfig gameConfigTemplate = GameUtil.GetGameConfigTemplate(competitionResult.gameConfigId);
            LocalModels.Bean.HallRoomConfig_HallRoomConfig hallRoomConfig = LocalModels.LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(competitionResult.gameConfigId);
            String signUpCost = String.Empty;
            if (hallRoomConfig.TitleType == 1)
            {
                int iSignUpCost = gameConfigTemplate.CompetitionSignUpCostGold;
                signUpCost = iSignUpCost.ToString() + GameUtil.GetPriceTypeName(hallRoomConfig.TitleType) + GameUtil.GetCompetitionTypeName(gameConfigTemplate.CompetitionType);
            }
            else if (hallRoomConfig.TitleType == 2)
            {
                int iSignUpCost = gameConfigTemplate.CompetitionSignUpCostDiamond;
                signUpCost = iSignUpCost.ToString() + GameUtil.GetPriceTypeName(hallRoomConfig.TitleType) + GameUtil.GetCompetitionTypeName(gameConfigTemplate.CompetitionType);
            }
            else
            {
                // Any other title type lists both the gold and the provisions costs.
                signUpCost = gameConfigTemplate.CompetitionSignUpCostGold.ToString() + "金币" + gameConfigTemplate.CompetitionSignUpCostDiamond + "军粮" + GameUtil.GetCompetitionTypeName(gameConfigTemplate.CompetitionType);
            }

            m_PromptText.GetComponent<Text>().text = GameUtil.GetLocalString("CongratuationToWinCompetition", competitionResult.userName, signUpCost, gameConfigTemplate.CompetitionNeedPlayerCount);

            m_AwardArea.SetActive(true);

            // The prize comes from account data, not from the game-end bounds used for experience.
            Int64 awardValue = GameUtil.getAccountDataModule().CompetitionResultAttr[PlayerAttributeKey.Gold];
            m_Award_value.GetComponent<Text>().text = plusSign(awardValue);
            //奖励指示箭头
            SetValueChangeArraw(m_AwardUpDownArrow.GetComponent<Image>(), awardValue);
            m_AwardTitleText.GetComponent<Text>().text = GameUtil.GetPriceTypeName(hallRoomConfig.TitleType);

            Int64 expValue = dicBounds[PlayerAttributeKey.Experience].value;
            m_Experience.GetComponent<Text>().text = plusSign(expValue);

            //经验指示箭头
            SetValueChangeArraw(m_ExpUpDownArrow.GetComponent<Image>(), expValue);
        }

        m_Ranking.GetComponent<Text>().text = competitionResult.ranking.ToString();
    }

    public override void ClearAll()
    {
    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();

        // Leaving the report always returns to the hall.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }
}
