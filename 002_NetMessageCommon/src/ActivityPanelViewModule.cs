/*
 * Drives a two-tab reward panel. One tab lays out seven day sub-panels from Daily mission configs
 * whose ActionRecordKey is 7 and offers the earliest claimable day. The other shows the first
 * Daily config with ActionRecordKey 6, with its reward, time left and a claim or charge button.
 * Both tabs join static Mission_Mission configs to the account's MissionInfos by template id. Tab
 * buttons and OnOpen set m_TabMenu_SelectIndex and call Refresh, and OnRefresh clears the day
 * panels and redraws the selected tab. Claim clicks send CGGetMissionReward, and the
 * GC_GET_MISSION_REWARD reply re-enables the claim button and redraws on success.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using ViewModules.ViewCommon;
using UnityEngine.UI;

internal class ActivityPanelViewModule : ViewModule
{
    private GameObject m_Close_Mask;
    private GameObject m_CloseBtn;
    private GameObject m_Tab_7_login_BackImg;
    private GameObject m_Tab_7_LoginBtn;
    private GameObject m_Tab_FirstCharge_BackImg;
    private GameObject m_Tab_FirstChargeBtn;
    private GameObject m_7LoginDetailGroup;
    private GameObject m_DayLoginPanelList;
    /// <summary>
    /// Day sub-panels built by show7LoginPanel. ClearAll calls Destory on them and empties the
    /// list, and it must run before each rebuild or panels pile up.
    /// </summary>
    private List<SevenDaySubPanel> m_DayPanelList = new List<SevenDaySubPanel>();
    private GameObject m_Award_Type_Img;
    private GameObject m_Award_Content;
    private GameObject m_GetAwardBtn;
    private GameObject m_GetAwardBtn_Disable;
    private GameObject m_FirstChargeDetailGroup;
    private GameObject m_Award_Content1;
    private GameObject m_Award1_Amout;
    private GameObject m_Award_Content2;
    private GameObject m_Award2_Amout;
    private GameObject m_Remain_Time;
    private GameObject m_Charg_btn;
    private GameObject m_Charge_GetAward_Btn;
    private GameObject m_Charge_GetAward_Btn_Disable;
    /// <summary>
    /// 0 selects the seven-day tab and any other value selects the first-charge tab. OnOpen resets
    /// it to 0.
    /// </summary>
    private int m_TabMenu_SelectIndex;
    /// <summary>
    /// Smallest day number (1 to 7) whose mission status is MCT_Complete, as found by the last
    /// show7LoginPanel. Int32.MaxValue means no day is claimable, which makes onGetAwardBtnClick
    /// return at once.
    /// </summary>
    private int m_minNotGetRewardIndex = Int32.MaxValue;
    private readonly int MAX_CARD_PER_PAGE = 12;

    public ActivityPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ActivityPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Claim requests from both tabs get their reply through this one event.
        eventSystem.subscribeEvent(EventId.GC_GET_MISSION_REWARD, this);
        eventSystem.subscribeEvent(EventId.GC_ACCOUNT_INFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.GC_GET_MISSION_REWARD:
                NetMessageCommon.GCGetMissionReward info = eventObject.m_eventData as NetMessageCommon.GCGetMissionReward;
                // On success the open tab is redrawn from account data. On failure the panel keeps
                // its state and only shows a prompt.
                if (info.result)
                {
                    LogUtil.Info("Get mission success.");
                    GameUtil.showPromptForSystemMessage("领取成功！");
                    Refresh();
                }
                else
                {
                    LogUtil.Info("Get mission failed. reason=" + info.failReason);
                    GameUtil.showPromptForSystemMessage("领取失败！");

                }
                // Runs for either result: onGetAwardBtnClick disables this button while a request
                // is pending, and it is turned back on here.
                if (m_GetAwardBtn != null)
                {
                    GameUtil.setButtonEnable(m_GetAwardBtn.GetComponent<Button>(), true);
                }
                break;
            case EventId.GC_ACCOUNT_INFO:
                NetMessageCommon.GCAccountInfo loginInfo = eventObject.m_eventData as NetMessageCommon.GCAccountInfo;
                // Redraws the open tab from the account's current MissionInfos.
                Refresh();
                break;
            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/ActivityPanel", typeof(GameObject));
        GameObject rootGameObject = (GameObject)UnityEngine.Object.Instantiate(obj);
        // Each lookup below uses the dictionary indexer, so a prefab missing any of these PG_
        // names throws KeyNotFoundException here.
        Dictionary<string, GameObject> objectDic = ViewTools.collectAllGameObjects(rootGameObject);
        m_Close_Mask = objectDic["PG_Close_Mask"];
        m_CloseBtn = objectDic["PG_CloseBtn"];
        m_Tab_7_login_BackImg = objectDic["PG_Tab_7_login_BackImg"];
        m_Tab_7_LoginBtn = objectDic["PG_Tab_7_LoginBtn"];
        m_Tab_FirstCharge_BackImg = objectDic["PG_Tab_FirstCharge_BackImg"];
        m_Tab_FirstChargeBtn = objectDic["PG_Tab_FirstChargeBtn"];
        m_7LoginDetailGroup = objectDic["PG_7LoginDetailGroup"];
        m_DayLoginPanelList = objectDic["PG_DayLoginPanelList"];
        m_Award_Type_Img = objectDic["PG_Award_Type_Img"];
        m_Award_Content = objectDic["PG_Award_Content"];
        m_GetAwardBtn = objectDic["PG_GetAwardBtn"];
        m_GetAwardBtn_Disable = objectDic["PG_GetAwardBtn_Disable"];
        m_FirstChargeDetailGroup = objectDic["PG_FirstChargeDetailGroup"];
        m_Award_Content1 = objectDic["PG_Award_Content1"];
        m_Award1_Amout = objectDic["PG_Award1_Amout"];
        m_Award_Content2 = objectDic["PG_Award_Content2"];
        m_Award2_Amout = objectDic["PG_Award2_Amout"];
        m_Remain_Time = objectDic["PG_Remain_Time"];
        m_Charg_btn = objectDic["PG_Charg_btn"];
        m_Charge_GetAward_Btn = objectDic["PG_Charge_GetAward_Btn"];
        m_Charge_GetAward_Btn_Disable = objectDic["PG_Charge_GetAward_Btn_Disable"];
        ViewTools.subscribeButtonEvent(m_Close_Mask, onButtonClose);
        ViewTools.subscribeButtonEvent(m_CloseBtn, onButtonClose);
        ViewTools.subscribeButtonEvent(m_Tab_7_LoginBtn, onTabBtn1Click);
        ViewTools.subscribeButtonEvent(m_Tab_FirstChargeBtn, onTabBtn2Click);
        ViewTools.subscribeButtonEvent(m_GetAwardBtn, onGetAwardBtnClick);
        ViewTools.subscribeButtonEvent(m_GetAwardBtn_Disable, onGetAwardBtnDisablenClick);
        ViewTools.subscribeButtonEvent(m_Charg_btn, onChargeBtnClick);
        ViewTools.subscribeButtonEvent(m_Charge_GetAward_Btn, onChargeGetAwardBtn);
        ViewTools.subscribeButtonEvent(m_Charge_GetAward_Btn_Disable, onChargeGetAwardBtnDisable);
        return rootGameObject;
    }
    public override void OnOpen()
    {
        // Every open starts on the seven-day tab, whatever tab was shown last time.
        m_TabMenu_SelectIndex = 0;
        Refresh();
    }
    public override void OnClose()
    {
        ClearAll();
    }
    private void show7LoginPanel()
    {
        List<Mission_Mission> missionModels = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // Keeps Daily configs with ActionRecordKey 7. Each day is later matched by a
        // TriggerConditionCount equal to the day number.
        missionModels = missionModels.FindAll(p => p.MissionActivityType == (int)MissionActivityType.Daily && p.ActionRecordKey == 7);
        // Fewer than seven configs aborts with a prompt before any panel is built, and the award
        // area is left as it was.
        if (missionModels.Count < 7)
        {
            GameUtil.showPromptForSystemMessage("七登的配置不正确！");
            return;
        }
        List<NetMessageCommon.MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
        UnityEngine.Object obj = ResourcesManager.Load("UI/Component/SevenDaySubPanel", typeof(GameObject));
        // Reset before the scan so that a day claimable in an earlier draw does not linger.
        m_minNotGetRewardIndex = Int32.MaxValue;
        int completeCount = 0;
        for (int i = 1; i <= 7; i++)
        {
            SevenDaySubPanel panel = new SevenDaySubPanel();
            // A day with no config, or with no MissionInfo, still gets a panel, only neither
            // setter is called for it.
            Mission_Mission thisDayMission = missionModels.Find(p => p.TriggerConditionCount == i);
            if (thisDayMission != null)
            {
                NetMessageCommon.MissionInfo thisDayMissionInfo = missionInfos.Find(p => p.MissionTemplateId == thisDayMission.Id);
                if(thisDayMissionInfo!=null)
                {
                    panel.setShowCheck(false);
                    panel.setCanGetReward(false);
                    //完成， 可领奖但未领奖，可领奖且已领奖
                    if (thisDayMissionInfo.MissionStatusType == NetMessageCommon.MissionStatusType.MCT_UnFetchRewards)
                    {
                        // Status MCT_UnFetchRewards puts the check mark on the day and counts
                        // toward completeCount.
                        panel.setShowCheck(true);
                        completeCount++;
                    }
                    if (thisDayMissionInfo.MissionStatusType == NetMessageCommon.MissionStatusType.MCT_Complete)
                    {
                        // Status MCT_Complete marks the day claimable and the lowest such day
                        // wins. Example: Complete on days 3 and 5 gives m_minNotGetRewardIndex =
                        // 3.
                        panel.setCanGetReward(true);
                        if (m_minNotGetRewardIndex > i)
                        {
                            m_minNotGetRewardIndex = i;
                        }
                    }
                }
            }
            // Each panel receives the day number as its index and its string form as data, with
            // onDayPanelClicked as the click target.
            panel.Create(m_DayLoginPanelList, obj, i, onDayPanelClicked, i.ToString());
            m_DayPanelList.Add(panel);
        }
        // Default state: the disabled claim button is visible and there is no award icon or text.
        // This is kept when no day is claimable and not all seven are checked.
        m_GetAwardBtn.SetActive(false);
        m_GetAwardBtn_Disable.SetActive(true);
        m_Award_Type_Img.SetActive(false);
        m_Award_Content.SetActive(false);
        // When all seven days count as MCT_UnFetchRewards, both buttons are hidden and the
        // localized All7DayGuideRewardGot text is shown. This takes priority over any claimable
        // day.
        if (completeCount == 7)
        {
            m_Award_Type_Img.SetActive(false);
            m_Award_Content.SetActive(true);
            m_Award_Content.GetComponent<Text>().text = GameUtil.GetLocalString("All7DayGuideRewardGot");
            m_GetAwardBtn.SetActive(false);
            m_GetAwardBtn_Disable.SetActive(false);
        }
        else if (m_minNotGetRewardIndex != Int32.MaxValue)
        {

            Mission_Mission finalMission = missionModels.Find(p => p.TriggerConditionCount == m_minNotGetRewardIndex);

            if (finalMission != null)
            {
                m_Award_Type_Img.SetActive(true);
                // Params[0] is read as the PlayerAttributeKey that picks the icon, and Params[1]
                // as the amount shown in the text.
                NetMessageCommon.PlayerAttributeKey key = (NetMessageCommon.PlayerAttributeKey)finalMission.Params[0];
                String iconResName = getMoneyIconId(key);
                // An empty name from getMoneyIconId leaves the previous sprite in place.
                if (iconResName.Length > 0)
                {
                    Sprite iconImage = (Sprite)ResourcesManager.Load("UI/Mission/" + iconResName, typeof(Sprite));
                    m_Award_Type_Img.GetComponent<Image>().sprite = iconImage;
                    m_Award_Type_Img.GetComponent<Image>().SetNativeSize();
                }
                m_Award_Content.SetActive(true);
                m_Award_Content.GetComponent<Text>().text = "可领取第" + m_minNotGetRewardIndex + "天的奖励 ：+" + finalMission.Params[1].ToString() + "金币";
                m_GetAwardBtn.SetActive(true);
                m_GetAwardBtn_Disable.SetActive(false);
            }
            else
            {
                m_Award_Type_Img.SetActive(false);
                m_Award_Content.GetComponent<Text>().text = "七登的任务数量应该是7个，请修改excel文件";
            }
        }
    }
    /// <summary>
    /// Maps Gold and Diamond to sprite names under UI/Mission/. Any other key logs an error and
    /// returns an empty string, and callers then keep the current icon.
    /// </summary>
    private String getMoneyIconId(NetMessageCommon.PlayerAttributeKey key)
    {
        String iconResName = string.Empty;
        switch (key)
        {
            case NetMessageCommon.PlayerAttributeKey.Gold:
                iconResName = "goldicon";
                break;
            case NetMessageCommon.PlayerAttributeKey.Diamond:
                iconResName = "foodicon";
                break;
            default:
                LogUtil.Error("Give PlayerAttributeKey's icon is not found!");
                iconResName = string.Empty;
                break;
        }
        return iconResName;
    }

    private void showFirstChargeDetail()
    {
        List<Mission_Mission> missionModels = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // Only the first matching Daily config with ActionRecordKey 6 is shown. An empty match
        // shows a prompt and returns before any widget is touched.
        missionModels = missionModels.FindAll(p => p.MissionActivityType == (int)MissionActivityType.Daily && p.ActionRecordKey == 6);
        if (missionModels.Count == 0)
        {
            GameUtil.showPromptForSystemMessage("首充的配置不正确！");
            return;
        }
        List<NetMessageCommon.MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
        Mission_Mission finalMission = missionModels[0];
        {
            m_Award_Content1.SetActive(true);
            // Params holds one or two reward pairs: [0] is the key and [1] the amount, then
            // optionally [2] the key and [3] the amount, which turns the second slot on.
            NetMessageCommon.PlayerAttributeKey key = (NetMessageCommon.PlayerAttributeKey)finalMission.Params[0];
            String iconResName = getMoneyIconId(key);
            if (iconResName.Length > 0)
            {
                Sprite iconImage = (Sprite)ResourcesManager.Load("UI/Mission/" + iconResName, typeof(Sprite));
                m_Award_Content1.GetComponent<Image>().sprite = iconImage;
                m_Award_Content1.GetComponent<Image>().SetNativeSize();
            }

            m_Award1_Amout.GetComponent<Text>().text = "+" + finalMission.Params[1].ToString();

            // More than two entries is taken as a second pair, so Params[3] is read and must
            // exist.
            if (finalMission.Params.Length>2)
            {
                m_Award_Content2.SetActive(true);
                key = (NetMessageCommon.PlayerAttributeKey)finalMission.Params[2];
                iconResName = getMoneyIconId(key);
                if (iconResName.Length > 0)
                {
                    Sprite iconImage = (Sprite)ResourcesManager.Load("UI/Mission/" + iconResName, typeof(Sprite));
                    m_Award_Content2.GetComponent<Image>().sprite = iconImage;
                    m_Award_Content2.GetComponent<Image>().SetNativeSize();
                }
                m_Award2_Amout.SetActive(true);
                m_Award2_Amout.GetComponent<Text>().text = "+" + finalMission.Params[3].ToString();
            }
            else
            {
                m_Award_Content2.SetActive(false);
                m_Award2_Amout.SetActive(false);
            }
        }
        // The reward widgets above are filled even when the account has no MissionInfo for this
        // config. Only the time text and the buttons need it.
        missionInfos = missionInfos.FindAll(p => p.MissionTemplateId == finalMission.Id);
        if (missionInfos.Count > 0)
        {
            NetMessageCommon.MissionInfo info = missionInfos[0];
            // A ResetPeriodType of 0 takes the else branch, which shows a fixed label instead of a
            // countdown.
            if (finalMission.ResetPeriodType != 0)
            {
                // The span is from now to the next period boundary after StartTime, so the
                // text shows the time left.
                DateTime nextTime = PeriodUtil.GetNextNaturePeriodTime(TimeUtil.StringToDateTime(info.StartTime), (NetMessageCommon.PeriodType)finalMission.ResetPeriodType);
                TimeSpan span = nextTime - DateTime.Now;
                String tips = "剩";
                // Days and hours are appended only when positive, and minutes replace the whole
                // text only when both are zero. Example: 1 day 0 hours 30 minutes shows just the
                // day, while 0 days 0 hours 30 minutes shows 30 minutes.
                if (span.Days > 0)
                {
                    tips = tips + span.Days + "天";
                }
                if (span.Hours > 0)
                {
                    tips = tips + span.Hours + "小时";
                }
                if (span.Hours == 0 && span.Days == 0)
                {
                    tips = "剩" + span.Minutes + "分";
                }
                m_Remain_Time.GetComponent<Text>().text = tips;
            }
            else
            {
                m_Remain_Time.GetComponent<Text>().text = "无期限";
            }
            // MCT_Complete shows the claim button, MCT_UnComplete shows the charge button that
            // opens the shop, and any other status shows the disabled claim button.
            if (info.MissionStatusType == NetMessageCommon.MissionStatusType.MCT_Complete)
            {
                m_Charge_GetAward_Btn.SetActive(true);
                m_Charge_GetAward_Btn_Disable.SetActive(false);
                m_Charg_btn.SetActive(false);
            }
            else if (info.MissionStatusType == NetMessageCommon.MissionStatusType.MCT_UnComplete)
            {
                m_Charge_GetAward_Btn.SetActive(false);
                m_Charge_GetAward_Btn_Disable.SetActive(false);
                m_Charg_btn.SetActive(true);
            }
            else
            {
                m_Charge_GetAward_Btn.SetActive(false);
                m_Charge_GetAward_Btn_Disable.SetActive(true);
                m_Charg_btn.SetActive(false);
            }
        }
        else
        {
            LogUtil.Error("The mission data not exsit in db");
        }

    }

    /// <summary>
    /// ClearAll runs first because show7LoginPanel appends to m_DayPanelList. Switching to the
    /// first-charge tab therefore also removes the day panels.
    /// </summary>
    public override void OnRefresh()
    {
        ClearAll();
        if (m_TabMenu_SelectIndex == 0)
        {
            m_7LoginDetailGroup.SetActive(true);
            m_Tab_7_login_BackImg.SetActive(true);
            m_FirstChargeDetailGroup.SetActive(false);
            m_Tab_FirstCharge_BackImg.SetActive(false);
            show7LoginPanel();
        }
        else
        {
            m_7LoginDetailGroup.SetActive(false);
            m_Tab_7_login_BackImg.SetActive(false);
            m_FirstChargeDetailGroup.SetActive(true);
            m_Tab_FirstCharge_BackImg.SetActive(true);
            showFirstChargeDetail();
        }
    }
    public override void ClearAll()
    {
        // Calls Destory on every panel, then empties the list so the next build starts from zero.
        foreach (SevenDaySubPanel panel in m_DayPanelList)
        {
            panel.Destory();
        }
        m_DayPanelList.Clear();
    }
    public void onDayPanelClicked(int index, object data)
    {
    }
    /// <summary>
    /// Tab buttons only change the index and redraw. The tab highlight images are switched in
    /// OnRefresh.
    /// </summary>
    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_TabMenu_SelectIndex = 0;
        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_TabMenu_SelectIndex = 1;
        Refresh();
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }
    public void onGetAwardBtnClick()
    {
        // No claimable day was found in the last draw, so nothing is sent and the button stays
        // enabled.
        if (m_minNotGetRewardIndex == Int32.MaxValue)
        {
            return;
        }
        GameUtil.PlaySound("UI/U02_anniu", false);
        List<Mission_Mission> missionModels = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        missionModels = missionModels.FindAll(p => p.MissionActivityType == (int)MissionActivityType.Daily && p.ActionRecordKey == 7);

        // The config is looked up again by day number because only the index is kept between the
        // draw and the click.
        Mission_Mission mission = missionModels.Find(p => p.TriggerConditionCount == m_minNotGetRewardIndex);

        if (mission != null)
        {
            NetMessageCommon.CGGetMissionReward request = new NetMessageCommon.CGGetMissionReward();
            request.missionTemplateId = mission.Id;
            GameUtil.sendMessage(request);
        }
        // Blocks repeat clicks until the reply arrives.
        GameUtil.setButtonEnable(m_GetAwardBtn.GetComponent<Button>(), false);
    }

    /// <summary>
    /// Chooses the prompt from day 7's status: still UnComplete means not finished, any other
    /// status means already claimed. Missing day-7 info counts as not finished; a missing day-7
    /// config throws here.
    /// </summary>
    public void onGetAwardBtnDisablenClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        List<Mission_Mission> missionModels = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        missionModels = missionModels.FindAll(p => p.MissionActivityType == (int)MissionActivityType.Daily && p.ActionRecordKey == 7);

        List<NetMessageCommon.MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
        Mission_Mission finalMission = missionModels.Find(p => p.TriggerConditionCount == 7);
        NetMessageCommon.MissionInfo finalInfo = missionInfos.Find(p => p.MissionTemplateId == finalMission.Id);
        NetMessageCommon.StringTF errorMsg = new NetMessageCommon.StringTF();
        if (finalInfo == null || finalInfo.MissionStatusType == NetMessageCommon.MissionStatusType.MCT_UnComplete)
        {
            errorMsg.stringId = "MissionIsNotComplete";
        }
        else
        {
            errorMsg.stringId = "CanNotGetRewardTwice";
        }
        GameUtil.showPrompt(errorMsg);
        // Redraws so the buttons match the current statuses.
        Refresh();
    }
    public void onChargeBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Opens the shop first, then closes this panel.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ShopViewModule);
        CloseThisViewModule();
    }
    public void onChargeGetAwardBtn()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        List<Mission_Mission> missionModels = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        missionModels = missionModels.FindAll(p => p.MissionActivityType == (int)MissionActivityType.Daily && p.ActionRecordKey == 6);

        // Claims the same first config that showFirstChargeDetail displays. The reply arrives as
        // GC_GET_MISSION_REWARD.
        if (missionModels.Count > 0)
        {
            Mission_Mission mission = missionModels[0];
            NetMessageCommon.CGGetMissionReward request = new NetMessageCommon.CGGetMissionReward();
            request.missionTemplateId = mission.Id;
            GameUtil.sendMessage(request);
        }
    }
    public void onChargeGetAwardBtnDisable()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        NetMessageCommon.StringTF errorMsg = new NetMessageCommon.StringTF();
        // The disabled first-charge claim button always gives the claimed-twice prompt, unlike the
        // seven-day one, which checks day 7's status.
        errorMsg.stringId = "CanNotGetRewardTwice";
        GameUtil.showPrompt(errorMsg);
        Refresh();
    }
}
