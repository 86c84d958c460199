/// <summary>
/// Tries to connect the unit to the server and turns the outcome into the ConnectSuccess or
/// ConnectFailed step.
/// </summary>
public class ConnectServerLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        if (loadTestUnit.ConnectServer())
            return LoadTestStep.ConnectSuccess;

        return LoadTestStep.ConnectFailed;
    }
}
