/// <summary>
/// The Shop_SalePackage table's PayType column; RMB (1) is paid with real money through the store.
/// </summary>
public enum ShopPayType
{
    RMB = 1,
}
