/// <summary>
/// Ids of the GameConfig table that the code names: the senior and elite battle rooms.
/// </summary>
public enum GameConfigIdDefine
{
    BattleRoom_Senior = 2003,
    BattleRoom_Elite = 2004,
}
