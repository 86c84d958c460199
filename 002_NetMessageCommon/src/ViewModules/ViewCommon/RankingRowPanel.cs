using System.Collections.Generic;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// One row of the ranking list. Data is an AccountInfoForPublish; the last two columns follow
    /// the sort type (grade and score, gold and food, games and win rate). The player's own row is
    /// marked, and shows no rank when the player is outside the list.
    /// </summary>
    public class RankingRowPanel : RepeatViewItem
    {
        private Text[] m_columns;
        private GameObject m_SelfMark;
        private RankingSortType m_type;
        private bool m_isSelf;
        private bool m_selfInRange;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_columns = new Text[5];
            for (int i = 0; i < m_columns.Length; i++)
            {
                m_columns[i] = allGameObjects["PG_Column" + i].GetComponent<Text>();
            }
            m_SelfMark = allGameObjects["PG_SelfMark"];
        }

        protected override void OnRefresh()
        {
            AccountInfoForPublish info = (AccountInfoForPublish)Data;
            m_columns[0].text = (m_isSelf && !m_selfInRange) ? "未上榜" : (Index + 1).ToString();
            m_columns[1].text = info.userId.ToString();
            m_columns[2].text = info.nickName;
            switch (m_type)
            {
                case RankingSortType.SCORE:
                    m_columns[3].text = GameUtil.getAccountDataModule().FindGradeTemplate(info.score).Title;
                    m_columns[4].text = info.score.ToString();
                    break;
                case RankingSortType.GOLD_TO_PAY:
                    m_columns[3].text = info.gold.ToString();
                    m_columns[4].text = info.diamond.ToString();
                    break;
                case RankingSortType.WINNING_RATE:
                    long gameCount = info.winCount + info.lostCount + info.drawCount;
                    m_columns[3].text = gameCount.ToString();
                    m_columns[4].text = (gameCount != 0 ? info.winCount * 100 / gameCount : 0) + "%";
                    break;
            }
            m_SelfMark.SetActive(m_isSelf);
        }

        /// <summary>
        /// Set before Create, which draws the row.
        /// </summary>
        public void setType(RankingSortType type)
        {
            m_type = type;
        }

        public void setIsSelfUserId(bool isSelf, bool selfInRange)
        {
            m_isSelf = isSelf;
            m_selfInRange = selfInRange;
        }

        protected override void OnSetData(object data)
        {
        }
    }
}
