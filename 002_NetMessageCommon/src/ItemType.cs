/// <summary>
/// Values of the item table's ItemType column.
/// </summary>
public enum ItemType
{
    AttackCard = 2,
}
