/// <summary>
/// Drawing order of the table's own objects, from the bottom up; each is given as its avatar id.
/// </summary>
public enum SortingOrder
{
    TableGround = 0,
    RubbishCardBook = 1,
    Dealer = 2,
}
