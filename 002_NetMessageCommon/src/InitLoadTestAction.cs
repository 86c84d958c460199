/// <summary>
/// Calls Init on the load-test unit and keeps it on its current step.
/// </summary>
public class InitLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        loadTestUnit.Init();
        return loadTestUnit.CurrentStep;
    }
}
