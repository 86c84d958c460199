/*
 * Renders one mission row from a Mission_Mission template held in Data. The template supplies the
 * title, a shortened description, and the reward icon and amount. Progress, time left and the
 * reward button come from the first MissionInfo in the account data module whose template id
 * matches, as that list stands at refresh time. Clicks on the active reward and detail buttons go
 * to delegates set by the owning list through setGetAwardButtonClicked and setDetailInfoClicked.
 * The gray button instead shows a prompt saying why no reward can be taken.
 */
using System;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using UnityEngine;

namespace ViewModules.ViewCommon
{
    class MissionSubPanel : RepeatViewItem
    {
        private GameObject m_MissionTitleText;
                
        private GameObject m_ContentText;

        private GameObject m_MoneyType_Icon;

        private GameObject m_AwardContent;

        private GameObject m_RemainTime;

        private GameObject m_GetRewardBtn;

        private GameObject m_GetRewardBtnGray;

        private GameObject m_Process_Stat;

        private GameObject m_ProcessBar_Back;

        private GameObject m_DetailBtn;

        /// <summary>
        /// Both delegates receive the item's m_index and its Data. While a delegate is unset, its
        /// click does nothing.
        /// </summary>
        public delegate void OnGetAwardClick(int index,object data);

        public OnGetAwardClick m_getAwardClick;

        public delegate void OnDetailInfoClick(int index,object data);

        public OnDetailInfoClick m_detailInfoClick;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_MissionTitleText = allGameObjects["PG_MissionTitleText"];

            m_ContentText = allGameObjects["PG_ContentText"];

            m_MoneyType_Icon = allGameObjects["PG_MoneyType_Icon"];

            m_AwardContent = allGameObjects["PG_AwardContent"];

            m_RemainTime = allGameObjects["PG_RemainTime"];

            m_GetRewardBtn = allGameObjects["PG_GetRewardBtn"];

            m_GetRewardBtnGray = allGameObjects["PG_GetRewardBtnGray"];

            m_Process_Stat = allGameObjects["PG_Process_Stat"];

            m_ProcessBar_Back = allGameObjects["PG_ProcessBar_Back"];

            m_DetailBtn = allGameObjects["PG_DetailBtn"];

            ViewTools.subscribeButtonEvent(m_GetRewardBtn,onGetAwardButtonClicked,true);

            ViewTools.subscribeButtonEvent(m_GetRewardBtnGray,onCannotGetAwardClicked,true);

            ViewTools.subscribeButtonEvent(m_DetailBtn,onDetailBtnClicked,true);
        }

        /// <summary>
        /// Maps a currency key to a sprite name under UI/Mission. Any key other than Gold or
        /// Diamond logs an error and returns an empty string, which makes OnRefresh skip the icon.
        /// </summary>
        private String getMoneyIconId(PlayerAttributeKey key)
        {
            String toReturn = String.Empty;
            switch(key)
            {
                case PlayerAttributeKey.Gold:
                    toReturn = "goldicon";
                    break;
                case PlayerAttributeKey.Diamond:
                    toReturn = "foodicon";
                    break;
                default:
                    LogUtil.Error("Give PlayerAttributeKey's icon is not found!");
                    toReturn = String.Empty;
                    break;
            }
            return toReturn;
        }

        protected override void OnRefresh()
        {
            LocalModels.Bean.Mission_Mission missionTemplate = (LocalModels.Bean.Mission_Mission)Data;
            if (missionTemplate == null)
                return;

            //update text  title
            m_MissionTitleText.GetComponent<Text>().text = missionTemplate.Title;

            //update text  content
            if (missionTemplate.Description.Length <= 18)
            {
                // Descriptions of up to 18 characters show whole. Longer ones show their first 17
                // characters plus an ellipsis and enable the detail button; a 25-character text,
                // for example, shows 17 characters and "…".
                m_ContentText.GetComponent<Text>().text = missionTemplate.Description;
                m_DetailBtn.SetActive(false);
            }
            else
            {
                m_ContentText.GetComponent<Text>().text = missionTemplate.Description.Substring(0,17) + "…";
                m_DetailBtn.SetActive(true);
            }

            //update image
            PlayerAttributeKey key = (PlayerAttributeKey)missionTemplate.Params[0];
            // Params[0] holds the currency key, and Params[1] holds the reward amount, shown with
            // a leading plus.
            String iconString = getMoneyIconId(key);
            if (iconString.Length > 0)
            {
                var TypeImage = ResourcesManager.Load("UI/Mission/" + iconString,
                                                          typeof(Sprite),
                                                          true) as Sprite;
                m_MoneyType_Icon.GetComponent<Image>().sprite = TypeImage;
            }

            //update award content
            m_AwardContent.GetComponent<Text>().text = "+" + missionTemplate.Params[1].ToString();
            
            List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos.FindAll(p=>p.MissionTemplateId==missionTemplate.Id);

            if(missionInfos.Count > 0)
            {

                // Only the first match is used. With no match, an error is logged and progress,
                // time and buttons keep their previous state.
                MissionInfo info = missionInfos[0];
                //update remain time
                if (missionTemplate.ResetPeriodType != 0)
                {
                    // The period end is the next natural period boundary after the mission's start
                    // time, with ResetPeriodType as the period kind. A type of 0 shows the
                    // no-limit text instead.
                    DateTime dt = PeriodUtil.GetNextNaturePeriodTime(TimeUtil.StringToDateTime(info.StartTime),(PeriodType)missionTemplate.ResetPeriodType);
                    
                    // The time left is measured from now until the end of the current period.
                    TimeSpan remainSpan = dt - DateTime.Now;
                    String str = "剩";
                    // Days and hours are appended only when above zero, and when both are zero
                    // only minutes are shown. For example, 1 day, 0 hours, 20 minutes shows days
                    // only, while 0 days, 0 hours, 20 minutes shows minutes only.
                    if (remainSpan.Days > 0)
                        str += remainSpan.Days + "天";

                    if (remainSpan.Hours > 0)
                        str += remainSpan.Hours + "小时";

                    if (remainSpan.Hours == 0 && remainSpan.Days == 0)
                        str = "剩" + remainSpan.Minutes + "分";

                    m_RemainTime.GetComponent<Text>().text = str;
                }
                else
                {
                    m_RemainTime.GetComponent<Text>().text = "无期限";               
                }
                
                //update time_line of process
                float switch_value = (float)info.TriggerCount / (float)missionTemplate.TriggerConditionCount;

                // The progress ratio is capped at 1. For example, 3 of 5 triggers gives 0.6, which
                // is a 120-wide bar on a 200-wide background, and 7 of 5 gives the full width.
                if (switch_value > 1.0f)
                {
                    switch_value = 1.0f;
                }

                float width_changed_of_process = switch_value * m_ProcessBar_Back.GetComponent<RectTransform>().rect.width;

                //if MissionStatus_HASREWARED , set widtch = to full size of background
                if (info.MissionStatusType == MissionStatusType.MCT_UnFetchRewards)
                {
                    // In the MCT_UnFetchRewards state the bar fills the whole background, whatever
                    // the trigger count.
                    width_changed_of_process = m_ProcessBar_Back.GetComponent<RectTransform>().rect.width;
                }

                m_Process_Stat.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                                                        width_changed_of_process);

                //update get award button state
                if (info.MissionStatusType == MissionStatusType.MCT_Complete)
                {
                    // Only MCT_Complete shows the active reward button. Every other status shows
                    // the gray one, whose click explains why.
                    m_GetRewardBtn.SetActive(true);
                    m_GetRewardBtnGray.SetActive(false);
                }
                else
                {
                    m_GetRewardBtn.SetActive(false);
                    m_GetRewardBtnGray.SetActive(true);
                }
                
                
            }
            else
            {
                LogUtil.Error("The mission data not exsit in db");
            }
            

        }

        //call back for getawarded button
        public void setGetAwardButtonClicked(OnGetAwardClick click)
        {
            m_getAwardClick = click;
        }

        //call back for detail button
        public void setDetailInfoClicked(OnDetailInfoClick click)
        {
            m_detailInfoClick = click;
        }

        public void onDetailBtnClicked()
        {
            if(m_detailInfoClick !=null)
            {
                m_detailInfoClick(m_index,Data);
            }
        }

        public void onGetAwardButtonClicked()
        {
            if (m_getAwardClick != null)
            {
                m_getAwardClick(m_index,Data);
            }

        }

        /// <summary>
        /// Looks up the same first matching MissionInfo. MCT_UnFetchRewards prompts that the reward
        /// can't be taken twice, any other status prompts that the mission isn't complete, and no
        /// match shows nothing.
        /// </summary>
        public void onCannotGetAwardClicked()
        {
            LocalModels.Bean.Mission_Mission missionTemplate = (LocalModels.Bean.Mission_Mission)Data;

            if (missionTemplate == null)
                return;

            List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos.FindAll(p=>p.MissionTemplateId==missionTemplate.Id);
            StringTF tipsReward = new StringTF();
            if(missionInfos.Count > 0)
            {
                MissionInfo info = missionInfos[0];
                if (info.MissionStatusType == MissionStatusType.MCT_UnFetchRewards)
                {
                    //cannot get award twice
                    tipsReward.stringId = "CanNotGetRewardTwice";
                    GameUtil.showPrompt(tipsReward);
                }
                else
                {
                    //cannot get not complete
                    tipsReward.stringId = "MissionIsNotComplete";
                    GameUtil.showPrompt(tipsReward);
                }
            }
        }

        protected override void OnSetData(object data)
        {

        }
    }
}
