/*
 * Builds text reports over the units held by the LoadTestUnitManager singleton: either one unit's
 * own ToString, or a summary that groups unit ids by their current step.
 */
using System;

public class LoadTestReporter
    {
        public LoadTestReporter()
        {

        }

        private LoadTestUnitManager LoadTestUnitManager
        {
            get { return Singleton<LoadTestUnitManager>.getSingleton(); }
        }

        public string LoadTestUnitStatistic(int id)
        {
            var unit = LoadTestUnitManager.Get(id);
            return unit.ToString();
        }

        public string AllLoadTestSummary()
        {
            var s = "Count = " + LoadTestUnitManager.GetAll().Count + "\n";
            // Every step is listed, even one with no units. For example, units 1 and 3 at
            // ConnectSuccess give the line "count = 2" followed by an indented line "1 3 ".
            foreach (var v in Enum.GetValues(typeof(LoadTestStep)))
            {
                int count = 0;
                var ss = "\t\t";
                foreach (var unit in LoadTestUnitManager.GetAll())
                {
                    if ((LoadTestStep)v == unit.CurrentStep)
                    {
                        ss += unit.Id + " ";
                        count++;
                    }
                }
                s += "\t Step = " + (LoadTestStep)v + " count = " + count + "\n";
                s += ss + "\n";
            }
            return s;
        }
    }
