using System.Collections.Generic;
using NetMessageCommon;

namespace ServerCommon
{
    /// <summary>
    /// Per message type counters over a rolling second (one NetMessageStatisticsUnit per type).
    /// </summary>
    public class NetMessageStatistics
    {
        /// <summary>
        /// A unit is created on a type's first Record; a type never recorded counts 0.
        /// </summary>
        private Dictionary<MessageType, NetMessageStatisticsUnit> m_units = new Dictionary<MessageType, NetMessageStatisticsUnit>();

        public void Record(MessageType messageType)
        {
            lock (m_units)
            {
                NetMessageStatisticsUnit unit;
                if (!m_units.TryGetValue(messageType, out unit))
                {
                    unit = new NetMessageStatisticsUnit();
                    m_units.Add(messageType, unit);
                }
                // Units are only touched under m_units' lock here.
                unit.Record();
            }
        }

        public int CountInSecond(MessageType messageType)
        {
            lock (m_units)
            {
                NetMessageStatisticsUnit unit;
                return m_units.TryGetValue(messageType, out unit) ? unit.CountInSecond : 0;
            }
        }

        /// <summary>True when some message type counts more than limit; messageType names it.</summary>
        public bool HasOverReceiveFrequencyLimit(int limit, out MessageType messageType)
        {
            // Strictly more than limit: a count equal to limit passes. When several types are
            // over, which one is reported follows dictionary order.
            lock (m_units)
            {
                foreach (KeyValuePair<MessageType, NetMessageStatisticsUnit> kvp in m_units)
                {
                    if (kvp.Value.CountInSecond > limit)
                    {
                        messageType = kvp.Key;
                        return true;
                    }
                }
            }
            // messageType is only meaningful when true is returned.
            messageType = default(MessageType);
            return false;
        }
    }
}
