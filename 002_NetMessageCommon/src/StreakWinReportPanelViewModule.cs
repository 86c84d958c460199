using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;

/// <summary>
/// 连胜结算的界面.
/// This Panel to show the win streak report.
/// </summary>
class StreakWinReportPanelViewModule : ViewModule
{
    /// <summary>
    /// 存储额外的资产.
    /// </summary>
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    Dictionary<string, GameObject> allGameObjects = null;
    GameObject m_win_title = null;
    GameObject m_fail_title = null;
    GameObject m_PromptText = null;
    GameObject m_CloseButton = null;
    GameObject m_Ranking = null;
    GameObject m_Award_value = null;
    GameObject m_AwardUpDownArrow = null;
    GameObject m_AwardArea = null;
    GameObject m_AwardTitleText = null;

    GameObject m_effectUIPanel = null;
    UIEffect m_uiEffect = null;

    GCGameEnd m_msgGameEnd = null;

    /// <summary>
    /// Get the module's name.
    /// the name is used to check the reference releasing.
    /// if a module's name is used by other object's name ,
    /// this may case the module can not be closed correctly.
    /// </summary>
    public override string OnGetModuleName()
    {
        return ViewModuleName.StreakWinReportPanelViewModule;
    }

    /// <summary>
    /// The view module put the interested event to the reference
    /// let the event can come to this module .
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GCWinStreakReport, this);
    }

    /// <summary>
    /// View module will receive the notice for the event .
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.GCWinStreakReport:
                {
                    // The payload is expected to be a GCGameEnd; any other type leaves the field
                    // null and the loops below throw.
                    m_msgGameEnd = eventObject.m_eventData as GCGameEnd;

                    dicBounds.Clear();
                    foreach (PlayerAttributeKeyValue item in m_msgGameEnd.bounds)
                    {
                        // Add throws on a duplicate key, so each attribute may appear only once in
                        // each list.
                        dicBounds.Add(item.key, item);
                    }

                    dicBoundsSum.Clear();
                    foreach (PlayerAttributeKeyValue item in m_msgGameEnd.boundsSum)
                    {
                        dicBoundsSum.Add(item.key, item);
                    }

                    dicTotal.Clear();
                    foreach (PlayerAttributeKeyValue item in m_msgGameEnd.totalMaybe)
                    {
                        dicTotal.Add(item.key, item);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// OnCreate 函数用于实例化自己的界面面板.
    /// 设置好按钮的响应和更新显示.
    /// </summary>
    public override GameObject OnCreate()
    {
        UnityEngine.Object t = ResourcesManager.Load("UI/StreakWinReportPanel", typeof(GameObject));
        GameObject createdObject = (GameObject)UnityEngine.Object.Instantiate(t);
        allGameObjects = ViewTools.collectAllGameObjects(createdObject);

        m_win_title = allGameObjects["PG_win_title"];
        m_fail_title = allGameObjects["PG_fail_title"];
        m_PromptText = allGameObjects["PG_PromptText"];
        m_CloseButton = allGameObjects["PG_CloseButton"];
        m_Ranking = allGameObjects["PG_Ranking"];
        m_Award_value = allGameObjects["PG_Award_value"];
        m_AwardUpDownArrow = allGameObjects["PG_AwardUpDownArrow"];
        m_AwardArea = allGameObjects["PG_AwardArea"];
        m_AwardTitleText = allGameObjects["PG_AwardTitleText"];

        ViewTools.subscribeButtonEvent(m_CloseButton, onReturnButtonClick);

        // The position effect is optional in the prefab.
        if (allGameObjects.ContainsKey("PG_PositonUpEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = allGameObjects["PG_PositonUpEffect"];
            m_uiEffect.Create(m_effectUIPanel);
        }

        return createdObject;
    }

    /// <summary>
    /// 打开窗口时刷新显示.
    /// This function is used to refresh the view when opened.
    /// </summary>
    public override void OnOpen()
    {
        Refresh();
    }

    /// <summary>
    /// 关闭窗口.
    /// This function is called when the view is closed.
    /// </summary>
    public override void OnClose()
    {
    }

    private string plusSign(Int64 value)
    {
        // Zero and negative values are shown without a sign, e.g. 0 is "0" and -5 is "-5".
        if (value > 0)
        {
            return "+" + value.ToString();
        }
        else
        {
            return value.ToString();
        }
    }

    private void SetValueChangeArraw(UnityEngine.UI.Image arrawImage, Int64 changeValue)
    {
        String PngName = String.Empty;
        if (changeValue > 0)
        {
            PngName = "ValueUp";
        }
        else if (changeValue < 0)
        {
            PngName = "ValueDown";
        }
        else
        {
            PngName = "ValueNotChange";
        }
        // Sprites are looked up by name under UI/SettlePanel, so ValueUp, ValueDown and
        // ValueNotChange must exist there.
        Sprite image = (Sprite)UnityEngine.Resources.Load(string.Format("UI/SettlePanel/{0}", PngName), typeof(Sprite));
        arrawImage.sprite = image;
    }

    /// <summary>
    /// OnRefresh() function is used to re-load the data and update the view when need.
    /// </summary>
    public override void OnRefresh()
    {
        m_win_title.SetActive(true);
        m_fail_title.SetActive(false);
        m_PromptText.GetComponent<Text>().text = GameLogic.GameLocalString.getStringWithoutFormat("StreakWinTitlePrompt");

        // 显示连胜奖励.
        m_AwardArea.SetActive(true);
        // Depends on a GCWinStreakReport event having arrived first; without one m_msgGameEnd is
        // null.
        m_Award_value.GetComponent<Text>().text = m_msgGameEnd.gameTypeWinStreakRewardGold.ToString();
        SetValueChangeArraw(m_AwardUpDownArrow.GetComponent<UnityEngine.UI.Image>(), m_msgGameEnd.gameTypeWinStreakRewardGold);
        // The award label always uses price type 1, whatever reward type is shown.
        m_AwardTitleText.GetComponent<Text>().text = GameUtil.GetPriceTypeName(1);
        m_Ranking.GetComponent<Text>().text = m_msgGameEnd.gameTypeWinStreakCount.ToString();
    }

    /// <summary>
    /// Clear all the destroy the element that inherited from Singleton.
    /// </summary>
    public override void ClearAll()
    {
    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }
}
