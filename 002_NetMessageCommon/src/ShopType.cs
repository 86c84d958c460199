/// <summary>
/// The shops of the Shop_Shop table by Id (a tab's data is its shop id): the soft currency (food)
/// shop and the gold shop, the page numbers the charge buttons ask for.
/// </summary>
public enum ShopType
{
    SoftCurrency = 1,
    Gold = 2,
}
