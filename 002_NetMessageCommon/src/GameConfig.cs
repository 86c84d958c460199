/*
 * Holds game settings with defaults set in field initializers, and moves them between an XML file
 * and the shared Singleton<GameConfig> instance. loadGameConfig reads a file, deserializes it into
 * a temporary GameConfig and passes that to the singleton's init, which copies every settable
 * value across and logs the result. saveGameConfig goes the other way: it serializes the
 * singleton, not the instance it is called on, to the local config path.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GameConfig
{
    public int GameConfigId;
    public bool DebugDealerForceOn;

    public bool AutoSelectTable;

    /// <summary>
    /// These two names have no setters and init does not copy them, so every instance resolves to
    /// the same pair of paths.
    /// </summary>
    private string m_configFileName = "gameconfig.xml";
    private string m_configFileNameRemote = "gameconfig_remote.xml";

    //要想更改config文件的路径 需要先修改下面两个方法
    public string ConfigFileName{
        get{ 
            return m_configFileName;
        }
    }

    public string ConfigFileNameRemote{
        get{ 
            return m_configFileNameRemote;
        }
    }

    /// <summary>
    /// Joins the extended data directory and the file name with a forward slash, e.g. a data path D
    /// gives D/gameconfig.xml; the remote variant gives D/gameconfig_remote.xml.
    /// </summary>
    public string GetGameConfigFilePath(){
        return GameUtil.getExtendDataPath () + "/" + ConfigFileName;
    }

    public string GetGameConfigFilePathRemote(){
        return GameUtil.getExtendDataPath () + "/" + ConfigFileNameRemote;
    }


    /// <summary>
    /// Default endpoints that stay in use until a setter or init replaces them; all five have
    /// public setters, so a loaded config can override each one.
    /// </summary>
    string _GameConfigUrl = "https://config.example:8443/gameconfig.xml";
    string _VersionListConfigUrl = "https://config.example:8443/VersionListConfig.xml";
    string _ServerListUrl = "https://config.example:8443/ServerListConfig.xml";
	string _ServerListUrlDev = "https://config-dev.example:8443/ServerListConfig.xml";
	string _ServerListUrlDebug = "https://config-debug.example:8443/ServerListConfig.xml";


    public string GameConfigUrl{
        get{ 
            return _GameConfigUrl;
        }

        set
        {
            _GameConfigUrl = value;
        }
    }

    public string VersionListConfigUrl{
        get{ 
            return _VersionListConfigUrl;
        }

        set
        {
            _VersionListConfigUrl = value;
        }
    }

    public string ServerListUrl{
        get{ 
            return _ServerListUrl;
        }

        set
        {
            _ServerListUrl = value;
        }
    }
	public string ServerListUrlDev{
		get{ 
			return _ServerListUrlDev;
		}

		set
		{
			_ServerListUrlDev = value;
		}
	}
	public string ServerListUrlDebug{
		get{ 
			return _ServerListUrlDebug;
		}

		set
		{
			_ServerListUrlDebug = value;
		}
	}

    private NetMessageCommon.LogLevel _LogLevel = NetMessageCommon.LogLevel.Info;
    public NetMessageCommon.LogLevel LogLevel
    {
        get
        {
            return _LogLevel;
        }
        set
        {
            _LogLevel = value;
        }
    }

    /// <summary>
    /// These public fields keep their initializer values until init copies a loaded config over
    /// them.
    /// </summary>
    public int GameTableCount = 100;

    public bool TestEnabled = true;
    public int TargetFrameRate = 30;

    public float DefaultAudioEffectFactor = 1.0f;
    public float BackgroundMusicFactor = 1.0f;

    public GameConfig()
    {
    }

    /// <summary>
    /// Copies each of the fourteen public settable fields and properties from obj, so obj must not
    /// be null; the two file names are left as they are.
    /// </summary>
    public void init(GameConfig obj)
    {
        GameConfigUrl = obj.GameConfigUrl;
        VersionListConfigUrl = obj.VersionListConfigUrl;
        ServerListUrl = obj.ServerListUrl;
        ServerListUrlDev = obj.ServerListUrlDev;
        ServerListUrlDebug = obj.ServerListUrlDebug;
        TestEnabled = obj.TestEnabled;
        DebugDealerForceOn = obj.DebugDealerForceOn;
        TargetFrameRate = obj.TargetFrameRate;
        AutoSelectTable = obj.AutoSelectTable;
        LogLevel = obj.LogLevel;
        GameConfigId = obj.GameConfigId;

        DefaultAudioEffectFactor = obj.DefaultAudioEffectFactor;
        BackgroundMusicFactor = obj.BackgroundMusicFactor;
        GameTableCount = obj.GameTableCount;

        // Logged after the copy, so the output shows this instance's final values.
        LogUtilServer.All.Info("GameConfig : ");
        LogUtilServer.All.Info("  GameConfigUrl = " + GameConfigUrl);
        LogUtilServer.All.Info("  VersionListConfigUrl = " + VersionListConfigUrl);
        LogUtilServer.All.Info("  ServerListUrl = " + ServerListUrl);
        LogUtilServer.All.Info("  ServerListUrlDev = " + ServerListUrlDev);
        LogUtilServer.All.Info("  ServerListUrlDebug = " + ServerListUrlDebug);
        LogUtilServer.All.Info("  TestEnabled = " + TestEnabled);
        LogUtilServer.All.Info("  DebugDealerForceOn = " + DebugDealerForceOn);
        LogUtilServer.All.Info("  TargetFrameRate = " + TargetFrameRate);
        LogUtilServer.All.Info("  AutoSelectTable = " + AutoSelectTable);
        LogUtilServer.All.Info("  LogLevel = " + LogLevel);
        LogUtilServer.All.Info("  GameConfigId = " + GameConfigId);
        LogUtilServer.All.Info("  GameTableCount = " + GameTableCount);
        LogUtilServer.All.Info("  DefaultAudioEffectFactor = " + DefaultAudioEffectFactor);
        LogUtilServer.All.Info("  BackgroundMusicFactor = " + BackgroundMusicFactor);
    }

    /// <summary>
    /// Serializes Singleton&lt;GameConfig&gt;.getSingleton() rather than this, so calling it on any
    /// instance writes the shared settings.
    /// </summary>
    public void saveGameConfig()
    {
        byte[] data = XmlUtil.serializeObject(Singleton<GameConfig>.getSingleton());

        FileUtil.saveFile(GetGameConfigFilePath(), data);
    }

    /// <summary>
    /// A null filePath falls back to the local config path.
    /// </summary>
    public void loadGameConfig(string filePath = null)
    {
        if (filePath == null)
        {
            filePath = GetGameConfigFilePath();  
        }

        byte[] data = FileUtil.LoadFile(filePath);

        // When no data comes back, the singleton keeps its current values and nothing is logged.
        if (data != null)
        {
            // The file becomes a separate object whose values init copies into the singleton, so
            // existing references to the singleton keep pointing at the updated settings.
            GameConfig obj = XmlUtil.deserializeObject(typeof(GameConfig), data) as GameConfig;
            Singleton<GameConfig>.getSingleton().init(obj);

            LogUtilServer.GameLogic.Info("load gameconfig.xml from " + filePath);
        }
    }
}
