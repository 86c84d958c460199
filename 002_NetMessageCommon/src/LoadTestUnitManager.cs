/*
 * Creates and holds every load test unit, numbering them from a counter, and pumps them all
 * through Update. It also holds the running flag that LoadTestActionManager checks before it runs
 * any step.
 */
using System.Collections.Generic;

public class LoadTestUnitManager
    {
        private bool m_loadTestRunning;
        private List<LoadTestUnit> m_loadTestInfos = new List<LoadTestUnit>();

        private int m_idCounter = 1;

        public LoadTestUnitManager()
        {

        }

        public bool LoadTestRunning
        {
            get
            {
                return m_loadTestRunning;
            }
            set
            {
                m_loadTestRunning = value;
            }
        }

        /// <summary>
        /// Sets the next id: for example, Init(100) makes the next two units 100 and 101. Calling
        /// it after units exist can repeat ids, and Get then returns the first match.
        /// </summary>
        public void Init(int counter)
        {
            m_idCounter = counter;
        }

        public LoadTestUnit NewOne(string userName)
        {
            var item = new LoadTestUnit(m_idCounter, userName);
            m_idCounter++;
            m_loadTestInfos.Add(item);

            return item;
        }

        public List<LoadTestUnit> GetAll()
        {
            // Returns the live list rather than a copy.
            return m_loadTestInfos;
        }

        public LoadTestUnit Get(int id)
        {
            return m_loadTestInfos.Find(p => p.Id == id);
        }

        public void Update()
        {
            // Adding a unit from inside a unit's Update changes the list in the middle of this
            // loop, and the enumerator then throws.
            foreach (var item in m_loadTestInfos)
            {
                item.Update();
            }
        }
}
