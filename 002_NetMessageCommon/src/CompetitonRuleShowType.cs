/// <summary>
/// What the hall's competition rule panel shows: the award plan or the rules.
/// </summary>
public enum CompetitonRuleShowType
{
    Award,
    Rule,
}
