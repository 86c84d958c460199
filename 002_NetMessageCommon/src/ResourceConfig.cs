using System.Collections.Generic;

/// <summary>
/// One group of common assets built into its own asset bundle ("&lt;group&gt;_Common").
/// </summary>
public class BuildUnitInfo
{
}

/// <summary>
/// The asset bundle build units by group name; ResourcesExt loads the common bundle of each.
/// </summary>
public class ResourceConfig
{
    public static Dictionary<string, BuildUnitInfo> m_allBuildUnits = new Dictionary<string, BuildUnitInfo>();
}
