using System;
using System.Collections.Generic;

namespace CommonDll.CommonUtils.Profermance
{
    /// <summary>
    /// Gathers timings by name: how many, their total and the largest.
    /// </summary>
    public class ProfermanceStatisticsManger
    {
        /// <summary>
        /// Figures for one name.
        /// </summary>
        private class Record
        {
            public int count;
            public double total;
            public double max;
        }

        public static readonly ProfermanceStatisticsManger Instance = new ProfermanceStatisticsManger();

        private readonly Dictionary<string, Record> m_records = new Dictionary<string, Record>();

        public void AddRecord(string name, double milliseconds)
        {
            // One lock covers all names, so AddRecord can be called from any thread.
            lock (m_records)
            {
                Record record;
                if (!m_records.TryGetValue(name, out record))
                {
                    record = new Record();
                    m_records.Add(name, record);
                }

                record.count++;
                record.total += milliseconds;
                // max starts at 0 and never goes below it. Example: 3 ms then 5 ms gives count 2,
                // total 8, max 5.
                record.max = Math.Max(record.max, milliseconds);
            }
        }
    }
}
