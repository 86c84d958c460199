/*
 * Counts Record calls in a window that starts at the first call and restarts once
 * TimeUtil.TimeSpanInSecond reports more than 1 since the window start.
 */
using System;

namespace ServerCommon
{
    public class NetMessageStatisticsUnit
    {
        private int m_countInSecond = 0;
        public int CountInSecond
        {
            get
            {
                return m_countInSecond;
            }
        }

        /// <summary>最后统计周期开始的时间</summary>
        private DateTime m_lastCounterStartTime = DateTime.MinValue;

        /// <summary>
        /// The first call sets the start time and leaves the count at 1. Without further calls,
        /// CountInSecond keeps its last value, because only Record resets it.
        /// </summary>
        public void Record()
        {
            DateTime nowTime = TimeUtil.NowDateTime();
            if (DateTime.MinValue == m_lastCounterStartTime)
            {
                m_lastCounterStartTime = nowTime;
            }
            else if (TimeUtil.TimeSpanInSecond(m_lastCounterStartTime, nowTime) > 1)
            {
                m_countInSecond = 0;
                m_lastCounterStartTime = nowTime;
            }

            m_countInSecond++;
        }
    }
}
