/// <summary>
/// Sends a registration built from the unit's user name plus fixed values, then returns the unit's
/// current step unchanged.
/// </summary>
public class RegisterLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        loadTestUnit.GetAccountDataModule().SendRegister(loadTestUnit.UserName, "1", loadTestUnit.UserName, "loadtest", 0);
        return loadTestUnit.CurrentStep;
    }
}
