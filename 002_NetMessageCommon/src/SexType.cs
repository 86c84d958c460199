/// <summary>
/// A card's sex (Card table, Sex column).
/// </summary>
public enum SexType
{
    Male = 1,
    Female = 2,
}
