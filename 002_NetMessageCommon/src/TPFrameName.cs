/// <summary>
/// 引导用到的cardUI源文件名
/// </summary>
public class TPFrameName
{
    /// <summary>
    /// 手牌
    /// </summary>
    public static string CardInHandInScene = "CardInHandInScene";

    /// <summary>
    /// 捕获牌
    /// </summary>
    public static string CardInCaptureInScene = "CardInCaptureInScene";

    /// <summary>
    /// 策略信息提示图标
    /// </summary>
    public static string StrategyEffectName = "StrategyEffectName";

    /// <summary>
    /// 数字
    /// </summary>
    public static string NumberInScene = "NumberInScene";

    /// <summary>
    /// 荷官数字
    /// </summary>
    public static string DealerNumberInScene = "DealerNumberInScene";

    /// <summary>
    /// 策略牌
    /// </summary>
    public static string StrategyBoardInScene = "StrategyBoardInScene";

    /// <summary>
    /// 功法牌
    /// </summary>
    public static string PassiveSkillBoardInScene = "PassiveSkillBoardInScene";

    /// <summary>
    /// Used as a key prefix when loading frame data, so it must match the resource part names.
    /// </summary>
    public static string CardInHandInUI = "CardInHandInUI";
}
