/// <summary>
/// Sends the client info first and then a login with the unit's user name and a fixed string,
/// keeping the unit's current step.
/// </summary>
public class LoginLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        loadTestUnit.GetAccountDataModule().SendSubmitClientInfo();
        loadTestUnit.GetAccountDataModule().SendLogin(loadTestUnit.UserName, "1");
        return loadTestUnit.CurrentStep;
    }
}
