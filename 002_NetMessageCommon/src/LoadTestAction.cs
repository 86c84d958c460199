/// <summary>
/// Base for one load test step: DoAction runs the subclass's OnDoAction on a unit and returns the
/// step it yields.
/// </summary>
public abstract class LoadTestAction
    {
        protected LoadTestAction()
        {

        }

        protected abstract LoadTestStep OnDoAction(LoadTestUnit loadTestUnit);

        public LoadTestStep DoAction(LoadTestUnit loadTestUnit)
        {
            return OnDoAction(loadTestUnit);
        }
    }
