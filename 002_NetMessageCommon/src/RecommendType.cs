/// <summary>
/// The badges RecommendDataModule keeps on or off with a count.
/// </summary>
public enum RecommendType
{
    CanGetActivityReward,
    CanGetMissionReward,
    BrokeReward,
    Shop,
    UnReadMail,
    RelationShip,
}
