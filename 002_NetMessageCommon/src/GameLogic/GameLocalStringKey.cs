namespace GameLogic
{
    /// <summary>
    /// Ids of rows in the LocalString_ChineseSimple table that the code names by constant.
    /// </summary>
    public class GameLocalStringKey
    {
        public static readonly string BAN_SHU_INFO = "BanShuInfo";
        public static readonly string CONNECT_SERVER_FAILED = "ConnectServerFailed";
        public static readonly string LOGIN_PANEL_WAIT_LOADING_CONFIG = "LoginPanelWaitLoadingConfig";
        public static readonly string LOGIN_PANEL_WAIT_LOAD_CONFIG_FAILED = "LoginPanelWaitLoadConfigFailed";
        public static readonly string SYSTEM_MAINTAIN_ANNOUNCEMENT_TITLE = "SystemMaintainAnnouncementTitle";
    }
}
