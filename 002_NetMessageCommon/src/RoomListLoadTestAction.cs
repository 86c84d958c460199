/// <summary>
/// Sends a room-list message through the unit's account data module and returns the unit's step
/// unchanged.
/// </summary>
public class RoomListLoadTestAction : LoadTestAction
{
    protected override LoadTestStep OnDoAction(LoadTestUnit loadTestUnit)
    {
        loadTestUnit.GetAccountDataModule().SendRoomList();
        return loadTestUnit.CurrentStep;
    }
}
