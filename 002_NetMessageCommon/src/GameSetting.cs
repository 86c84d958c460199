/*
 * Holds the game's runtime settings (game server address, debug display switches, login name and
 * password, mail server) and stores them as an XML file under the extended data path.
 * LoadGameSetting reads that file, deserializes a fresh GameSetting and copies its fields into the
 * shared singleton through Init, which also logs every value. SaveGameSetting serializes the
 * singleton rather than the instance it is called on, so both methods act on the singleton
 * whichever instance calls them. When LoadFile returns null, nothing is copied and the current
 * values stay.
 */
using System.Linq;

public class GameSetting
{
    /// <summary>
    /// All three debug switches start off until a loaded file turns them on.
    /// </summary>
    private bool m_showDebugGUI = false;
    private bool m_openDebugGUI = false;
    private bool m_log2Screen = false;
    //gameServcer dns   
    private string m_gameServerDomain;
    //gameServcer port   
    private int m_gameServerPort;
    private string m_userName;
    private string m_password;
    //mail server of the suggestion and system-info reports
    private string m_mailServerDomain;
    //mail server port, -1 keeps MailSender's default
    private int m_mailServerPort = -1;

    //xml config filename
    private string m_configFileName = "gamesetting.xml";

    public GameSetting()
    {
    }

    public string ConfigFileName
    {
        get { return m_configFileName; }
    }

    public bool ShowDebugGUI
    {
        get { return m_showDebugGUI; }
        set { m_showDebugGUI = value; }
    }

    public bool OpenDebugGUI
    {
        get { return m_openDebugGUI; }
        set { m_openDebugGUI = value; }
    }

    public bool Log2Screen
    {
        get { return m_log2Screen; }
        set { m_log2Screen = value; }
    }

    public string GameServerDomain
    {
        get { return m_gameServerDomain; }
        set { m_gameServerDomain = value; }
    }

    public int GameServerPort
    {
        get { return m_gameServerPort; }
        set { m_gameServerPort = value; }
    }

    public string UserName
    {
        get { return m_userName; }
        set { m_userName = value; }
    }

    public string Password
    {
        get { return m_password; }
        set { m_password = value; }
    }

    public string MailServerDomain
    {
        get { return m_mailServerDomain; }
        set { m_mailServerDomain = value; }
    }

    public int MailServerPort
    {
        get { return m_mailServerPort; }
        set { m_mailServerPort = value; }
    }

    // 初期化
    public void Init(GameSetting obj)
    {
        // Copies every settable field one by one. ConfigFileName has no setter, so it keeps this
        // instance's value.
        this.GameServerDomain = obj.GameServerDomain;
        this.GameServerPort = obj.GameServerPort;
        this.ShowDebugGUI = obj.ShowDebugGUI;
        this.OpenDebugGUI = obj.OpenDebugGUI;
        this.Log2Screen = obj.Log2Screen;
        this.UserName = obj.UserName;
        this.Password = obj.Password;
        this.MailServerDomain = obj.MailServerDomain;
        this.MailServerPort = obj.MailServerPort;

        LogUtilServer.All.Info("GameSetting : ");
        LogUtilServer.All.Info("  GameServerDomain = " + this.GameServerDomain);
        LogUtilServer.All.Info("  GameServerPort = " + this.GameServerPort);
        LogUtilServer.All.Info("  ShowDebugGUI = " + this.ShowDebugGUI);
        LogUtilServer.All.Info("  OpenDebugGUI = " + this.OpenDebugGUI);
        LogUtilServer.All.Info("  Log2Screen = " + this.Log2Screen);
        LogUtilServer.All.Info("  UserName = " + this.UserName);
        LogUtilServer.All.Info("  MailServerDomain = " + this.MailServerDomain);
        LogUtilServer.All.Info("  MailServerPort = " + this.MailServerPort);
        // Only a mask is logged: "******" when a password is set and an empty string when it is
        // null or empty. The log therefore shows only whether a password exists.
        LogUtilServer.All.Info("  Password = " + (string.IsNullOrEmpty(this.Password) ? "" : "******"));
    }

    public void SaveGameSetting()
    {
        // object to bytes
        byte[] bytes = XmlUtil.serializeObject(Singleton<GameSetting>.getSingleton());
        // Writes to the same path that LoadGameSetting reads, so a later load restores what is
        // saved here.
        FileUtil.saveFile(GetGameSettingFilePath(), bytes);
    }

    public void LoadGameSetting()
    {
        var xmlFilePath = GetGameSettingFilePath();
        byte[] bytes = FileUtil.LoadFile(xmlFilePath);
        if (bytes != null)
        {
            var obj = (GameSetting)XmlUtil.deserializeObject(typeof(GameSetting), bytes);
            // The result goes into the singleton, not into this instance, so callers should read
            // settings through the singleton afterwards.
            Singleton<GameSetting>.getSingleton().Init(obj);

            LogUtilServer.GameLogic.Info("load " + ConfigFileName + ".xml from " + xmlFilePath);
        }
    }

    public string GetGameSettingFilePath()
    {
        // With the default name, this gives the extended data path followed by "/gamesetting.xml".
        return GameUtil.getExtendDataPath() + "/" + ConfigFileName;
    }
}
