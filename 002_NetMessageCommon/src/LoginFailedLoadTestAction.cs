/// <summary>
/// Does nothing for this step and returns the unit's current step unchanged.
/// </summary>
public class LoginFailedLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        return loadTestUnit.CurrentStep;
    }
}
