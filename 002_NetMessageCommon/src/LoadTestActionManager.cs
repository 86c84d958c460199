/*
 * Maps each LoadTestStep to the action that runs it and moves one unit into a step, timing every
 * step with a probe named after it. Subclasses fill the map in OnRegisterAction, which Init calls.
 */
using System;

public abstract class LoadTestActionManager : RegisterAble<LoadTestStep, LoadTestAction>
    {
        protected LoadTestActionManager()
        {
        }

        public abstract void OnRegisterAction();

        public void Init()
        {
            OnRegisterAction();
        }

        public LoadTestStep DoAction(LoadTestStep loadTestStep, int loadTestUnitId)
        {
            // While the test is stopped, no action runs, no probe changes and Init is returned.
            if (!Singleton<LoadTestUnitManager>.getSingleton().LoadTestRunning)
            {
                return LoadTestStep.Init;
            }

            // The id must belong to an existing unit; an unknown id gives null, and reading
            // CurrentStep below then throws.
            var loadTestUnit = LoadTestUtil.GetLoadTestUnit(loadTestUnitId);
            var execAction = this.getByKey(loadTestStep);
            string stepName;
            // The probe for the step being left is stopped first. For example, a unit at
            // ConnectSuccess has its ConnectSuccess probe stopped before the probe for the new
            // step starts. Init never has a probe to stop.
            if (loadTestUnit.CurrentStep != LoadTestStep.Init)
            {
                stepName = Enum.GetName(typeof(LoadTestStep), loadTestUnit.CurrentStep);
                if (loadTestUnit.ProfermanceManager.HasProbe(stepName))
                {
                    loadTestUnit.ProfermanceManager.StopProbe(stepName);
                }
            }
            loadTestUnit.CurrentStep = loadTestStep;
            stepName = Enum.GetName(typeof(LoadTestStep), loadTestUnit.CurrentStep);
            loadTestUnit.ProfermanceManager.StartProbe(stepName);

            return execAction.DoAction(loadTestUnit);
        }
}
