/// <summary>
/// System message events; showing the gold purchase view opens the shop, its data the ChargeType.
/// </summary>
public enum SystemMessageEventEID
{
    SME_ShowPurchaseGoldUIView = EventId.OpenShopView,
}

/// <summary>
/// What a charge is for; its value is the shop tab (ShopType) it opens.
/// </summary>
public enum ChargeType
{
    CHARGE_TYPE_SECONDS = 1,
}
