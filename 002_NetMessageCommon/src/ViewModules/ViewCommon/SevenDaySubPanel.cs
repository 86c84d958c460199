/*
 * Day cell for a seven-day list. It shows the day label from `Data`, a check mark and a can-claim
 * frame. The two flags are plain fields, applied at each refresh.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;

namespace ViewModules.ViewCommon
{
    public class SevenDaySubPanel : RepeatViewItem
    {
        private GameObject m_DayNumber;
        private GameObject m_CheckMark;
        private GameObject m_CanGetReward;

        public bool m_showCheck = false;
        
        public bool m_showFrame = false;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_DayNumber = allGameObjects["PG_DayNumber"];
            m_CheckMark = allGameObjects["PG_CheckMark"];
            m_CanGetReward = allGameObjects["PG_CanGetReward"];
        }

        /// <summary>
        /// `Data` must be a string, or null. Any other type throws an `InvalidCastException`.
        /// </summary>
        protected override void OnRefresh()
        {
            m_DayNumber.GetComponent<Text>().text = (string)Data;

            if (m_showCheck)
            {
                m_CheckMark.SetActive(true);
            }
            else
            {
                m_CheckMark.SetActive(false);
            }

            if (m_showFrame)
            {
                m_CanGetReward.SetActive(true);
            }
            else
            {
                m_CanGetReward.SetActive(false);
            }

        }

        /// <summary>
        /// This setter and `setCanGetReward` only store a flag. Nothing changes on screen until the
        /// next `Refresh` or `SetData`.
        /// </summary>
        public void setShowCheck(bool isShow)
        {
            m_showCheck = isShow;
        }

        public void setCanGetReward(bool isShow)
        {
            m_showFrame = isShow;
        }

        protected override void OnSetData(object data)
        {
        }
    }
}
