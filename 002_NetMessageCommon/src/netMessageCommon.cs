using NetMessageCommon;

/// <summary>
/// Event ids under the names the account info view uses; same numbering as EventId.
/// </summary>
public static class netMessageCommon
{
    public const int SC_ANSWER_USE_PRIVATE_CARD = (int)MessageType.GCUsePrivateCard;
    public const int SC_RESPONSE_ACCOUNTINFO = EventId.GCAccountInfo;
    public const int SHOW_SHOP_VIEW = EventId.OpenShopView;
}
