/// <summary>
/// The Mission table's MissionActivityType column: daily activities (1) and scenario missions (2).
/// </summary>
public enum MissionActivityType
{
    Daily = 1,
    Scenario = 2,
}
