/// <summary>
/// Which buttons and prices the confirm box shows.
/// </summary>
public enum AskMessegeType
{
    Normal,
    OnePrice,
    DoublePrice,
    OnePriceSmall,
    OnlyCancel,
    OnlyComfirm,
}
