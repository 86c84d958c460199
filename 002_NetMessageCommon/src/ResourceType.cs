/// <summary>
/// A currency the charge buttons ask for; the values are the shop page numbers (1 food, 2 gold).
/// </summary>
public enum ResourceType
{
    Food = 1,
    Gold = 2,
}
