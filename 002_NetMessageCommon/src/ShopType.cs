/// <summary>
/// The shops of the Shop_Shop table by Id (a tab's data is its shop id): gold, and the soft
/// currency (food) shop.
/// </summary>
public enum ShopType
{
    Gold = 1,
    SoftCurrency = 2,
}
