/// <summary>
/// The panels of DebugGUI, one tab each, in the order the tabs are drawn; the first is shown at start.
/// </summary>
public enum DebugGuiPanelType
{
    SwitchServerPanel,
    SwitchPanel,
    AnimationPanel,
    GmCommandPanel,
    LoadTestPanel,
    OtherPanel,
}
