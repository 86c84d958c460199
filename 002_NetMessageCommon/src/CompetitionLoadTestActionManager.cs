/// <summary>
/// Maps each load-test step to the action object that handles it by registering one new instance
/// per step when OnRegisterAction is called. Nine steps get an action here, from Init through
/// GameEnd, each keyed by its LoadTestStep value.
/// </summary>
public class CompetitionLoadTestActionManager : LoadTestActionManager
{
    public override void OnRegisterAction()
    {
        register(LoadTestStep.Init, new InitLoadTestAction());
        register(LoadTestStep.ConnectServer, new ConnectServerLoadTestAction());
        register(LoadTestStep.Login, new LoginLoadTestAction());
        register(LoadTestStep.Register, new RegisterLoadTestAction());
        register(LoadTestStep.LoginFailed, new LoginFailedLoadTestAction());
        register(LoadTestStep.CurPosition, new CurPositionLoadTestAction());
        register(LoadTestStep.PrepareGame, new PrepareGameLoadTestAction());
        register(LoadTestStep.DealerCard, new DealerCardLoadTestAction());
        register(LoadTestStep.GameEnd, new GameEndLoadTestAction());
    }
}
