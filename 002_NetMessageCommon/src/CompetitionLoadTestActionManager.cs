/// <summary>
/// Each step listed here gets one action. Result steps such as ConnectSuccess and ConnectFailed
/// have no action registered here.
/// </summary>
public class CompetitionLoadTestActionManager : LoadTestActionManager
{
    public override void OnRegisterAction()
    {
        Register(LoadTestStep.Init, new InitLoadTestAction());
        Register(LoadTestStep.ConnectServer, new ConnectServerLoadTestAction());
        Register(LoadTestStep.Login, new LoginLoadTestAction());
        Register(LoadTestStep.Register, new RegisterLoadTestAction());
        Register(LoadTestStep.LoginFailed, new LoginFailedLoadTestAction());
        Register(LoadTestStep.CurPosition, new CurPositionLoadTestAction());
        Register(LoadTestStep.PrepareGame, new PrepareGameLoadTestAction());
        Register(LoadTestStep.DealerCard, new DealerCardLoadTestAction());
        Register(LoadTestStep.GameEnd, new GameEndLoadTestAction());
    }
}
