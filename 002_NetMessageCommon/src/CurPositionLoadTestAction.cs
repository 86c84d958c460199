/// <summary>
/// Sends a current-position message through the unit's account data module, then returns the unit's
/// step unchanged.
/// </summary>
public class CurPositionLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        loadTestUnit.GetAccountDataModule().SendCurPosition();
        return loadTestUnit.CurrentStep;
    }
}
