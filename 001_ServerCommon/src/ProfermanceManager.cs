using System;
using System.Collections.Generic;

namespace CommonDll.CommonUtils.Profermance
{
    /// <summary>
    /// Named probes timing one owner's steps: StopProbe hands the time since StartProbe to
    /// ProfermanceStatisticsManger and ends the probe. Starting a running probe restarts it.
    /// </summary>
    public class ProfermanceManager
    {
        private readonly Dictionary<string, DateTime> m_probes = new Dictionary<string, DateTime>();

        public bool HasProbe(string name)
        {
            return m_probes.ContainsKey(name);
        }

        public void StartProbe(string name)
        {
            m_probes[name] = DateTime.UtcNow;
        }

        /// <summary>
        /// A probe that was not started is ignored.
        /// </summary>
        public void StopProbe(string name)
        {
            DateTime start;
            if (m_probes.TryGetValue(name, out start))
            {
                m_probes.Remove(name);
                ProfermanceStatisticsManger.Instance.AddRecord(name, (DateTime.UtcNow - start).TotalMilliseconds);
            }
        }
    }
}
