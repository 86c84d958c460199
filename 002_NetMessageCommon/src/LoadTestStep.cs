/// <summary>
/// The steps a load-test unit goes through; Init is where every unit starts.
/// </summary>
public enum LoadTestStep
{
    Init,
    ConnectServer,
    ConnectSuccess,
    ConnectFailed,
    Register,
    Login,
    LoginFailed,
    CurPosition,
    PrepareGame,
    DealerCard,
    GameEnd,
}
