/*
 * Reads two XML lists into in-memory lists and offers lookups on them: one list of servers and one
 * of client versions. Each list loads from bytes, a stream or a file path, and all three overloads
 * end in the same walk over the root's Server or Version child elements. That walk appends one
 * parsed entry per element. Servers are found by id, by internal address and port, or at random
 * among GS entries. Version matching tries an exact full-version match first and then the
 * main-version form, and any count other than exactly one match counts as none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace ServerCommon
{
    // <Server serverId="0" serverType = "GS" internalDomain="127.0.0.1" externalDomain="127.0.0.1" port="8000" />
    public class ServerUnitConfig
    {
        /// <summary>
        /// Looked up by GetServerUnitConfigByServerId; uniqueness is not checked on load.
        /// </summary>
        public int serverId;
        public ServerType serverType;
        public string desc;
        public string internalDomain;
        public string externalDomain;
        public int port;

        public override string ToString()
        {
            return String.Format("[serverId = {0}, serverType = {1}, internalDomain = {2}, externalDomain = {3}, port = {4}, desc = {5}]", serverId, serverType, internalDomain, externalDomain, port, desc);
        }
    }

    public class ServerListConfig
    {
        // 服务器列表的配置
        private string m_configFilePath = null;

        /// <summary>
        /// Only ever appended to and never cleared, so loading twice keeps both sets of entries,
        /// and a lookup by id returns the earlier one.
        /// </summary>
        private List<ServerUnitConfig> m_serverUnitConfigList = new List<ServerUnitConfig>();

        public string ConfigFilePath
        {
            get { return m_configFilePath; }
        }

        public List<ServerUnitConfig> ServerUnitConfigList
        {
            get { return m_serverUnitConfigList; }
        }

        public bool LoadConfigFromXml(Byte[] xmlBytes)
        {
            // Byte and stream loads leave ConfigFilePath as it was, which is null unless a path
            // load ran earlier.
            Stream stream = new MemoryStream(xmlBytes);
            stream.Position = 0;

            return LoadConfigFromXml(stream);
        }

        public bool LoadConfigFromXml(Stream stream)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            xmldoc.XmlResolver = null;
            xmldoc.Load(stream);

            return LoadConfigFromXmlDoc(xmldoc);
        }

        // 从文件读取数据
        public bool LoadConfigFromXml(string configFilePath)
        {
            // The path is stored before Load, so it is kept even if the file then fails to load or
            // parse.
            m_configFilePath = configFilePath;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(m_configFilePath);

            return LoadConfigFromXmlDoc(xmldoc);
        }

        private bool LoadConfigFromXmlDoc(XmlDocument xmldoc)
        {
            XmlNodeList nodelist = xmldoc.DocumentElement.ChildNodes;
            // Children of the root that are not elements, such as comments, are skipped. Elements
            // not named Server are skipped.
            foreach (XmlElement element in nodelist.OfType<XmlElement>())
            {
                if (element.Name.Equals("Server"))
                {
                    ServerUnitConfig serverUnitConfig = null;
                    LoadServerUnitConfig(element, out serverUnitConfig);

                    ServerUnitConfigList.Add(serverUnitConfig);
                }
            }

            // Always true; a malformed document or attribute throws from Load or the parser
            // instead of returning false.
            return true;
        }

        // 解析
        private void LoadServerUnitConfig(XmlElement element, out ServerUnitConfig serverUnitConfig)
        {
            serverUnitConfig = new ServerUnitConfig();

            // serverId, serverType, internalDomain, externalDomain and port are required: for a
            // missing one the indexer returns null and the .Value read throws. Enum.Parse here
            // matches the enum name case-sensitively, e.g. GS.
            serverUnitConfig.serverId = Int32.Parse(element.Attributes["serverId"].Value);
            serverUnitConfig.serverType = (ServerType)Enum.Parse(typeof(ServerType), element.Attributes["serverType"].Value);
            // desc alone is optional and stays null when absent.
            serverUnitConfig.desc = element.HasAttribute("desc") ? element.Attributes["desc"].Value : null;
            serverUnitConfig.internalDomain = element.Attributes["internalDomain"].Value;
            serverUnitConfig.externalDomain = element.Attributes["externalDomain"].Value;
            serverUnitConfig.port = Int32.Parse(element.Attributes["port"].Value);
        }

        public ServerUnitConfig GetServerUnitConfigByServerId(int serverId)
        {
            // Returns the first entry with that id, or null when none matches.
            return ServerUnitConfigList.Find(p => p.serverId == serverId);
        }

        public ServerUnitConfig GetServerUnitConfigByIpAndPort(IPAddress ipAddress, int port)
        {
            string strIpAddress = ipAddress.ToString();
            return ServerUnitConfigList.Find(p => p.internalDomain.Equals(strIpAddress) && p.port == port);
        }

        public ServerUnitConfig GetRandomOne()
        {
            // The first pass counts GS entries only; other server types are never picked.
            int total = 0;

            foreach (ServerUnitConfig config in ServerUnitConfigList)
            {
                if (config.serverType == ServerType.GS)
                {
                    total++;
                }
            }

            if (total > 0)
            {
                // Example: with types [GS, other, GS, GS] total is 3, and a draw of 2 counts down
                // to 1 at the first GS and to 0 at the third entry, which is returned.
                int randomIndex = RandomUtil.Random(1, total);

                foreach (ServerUnitConfig config in ServerUnitConfigList)
                {
                    if (config.serverType == ServerType.GS)
                    {
                        // Decremented only on GS entries, so entries of other types do not use up
                        // the draw.
                        randomIndex--;

                        if (randomIndex == 0)
                        {
                            return config;
                        }
                    }
                }
            }

            // Null when the list holds no GS entry.
            return null;
        }

        public override string ToString()
        {
            string str = "config file path = " + ConfigFilePath + "\n";

            foreach (ServerUnitConfig config in ServerUnitConfigList)
            {
                str += "\t" + config.ToString() + "\n";
            }
            return str;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    public class VersionConfig
    {
        public string mainVersion;
        /// <summary>
        /// Read from the serverListConfigUrl attribute; ToString labels it gameconfigUrl.
        /// </summary>
        public string serverListConfigUrl;
        public bool lowKey;
        public string maintainAnnouncementContext;
        public string discussUrl;
        public string evaluateUrl;

        public override string ToString()
        {
            return String.Format("[mainVersion = {0}, gameconfigUrl = {1}, lowKey = {2}, maintainAnnouncementContext = {3}], discussUrl = {4}], evaluateUrl = {5}]", mainVersion, serverListConfigUrl, lowKey, maintainAnnouncementContext, discussUrl, evaluateUrl);
        }
    }

    public class VersionListConfig
    {
        public static readonly string ConfigFileName = "VersionListConfig.xml";
        /// <summary>
        /// Static, so the path from the most recent file load is shared by every VersionListConfig
        /// instance, while each instance keeps its own version list.
        /// </summary>
        static string m_configFilePath = null;

        private List<VersionConfig> m_versionConfigs = new List<VersionConfig>();

        public string ConfigFilePath
        {
            get { return m_configFilePath; }
        }

        public List<VersionConfig> VersionConfigs
        {
            get { return m_versionConfigs; }
        }

        public bool LoadConfigFromXml(Byte[] xmlBytes)
        {
            // Same byte and stream loading as ServerListConfig; these overloads do not touch the
            // shared path.
            Stream stream = new MemoryStream(xmlBytes);
            stream.Position = 0;

            return LoadConfigFromXml(stream);
        }

        public bool LoadConfigFromXml(Stream stream)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(stream);

            return LoadConfigFromXmlDoc(xmldoc);
        }

        // 从文件读取数据
        public bool LoadConfigFromXml(string configFilePath)
        {
            m_configFilePath = configFilePath;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(m_configFilePath);

            return LoadConfigFromXmlDoc(xmldoc);
        }

        /// <summary>
        /// Same rules as the server list: root children that are not elements are skipped, only
        /// Version elements are read, and repeated loads append.
        /// </summary>
        private bool LoadConfigFromXmlDoc(XmlDocument xmldoc)
        {
            XmlNodeList nodelist = xmldoc.DocumentElement.ChildNodes;
            foreach (XmlElement element in nodelist.OfType<XmlElement>())
            {
                if (element.Name.Equals("Version"))
                {
                    VersionConfig versionConfig = null;
                    LoadConnectConfig(element, out versionConfig);

                    VersionConfigs.Add(versionConfig);
                }
            }

            return true;
        }

        // 解析
        private void LoadConnectConfig(XmlElement element, out VersionConfig versionConfig)
        {
            versionConfig = new VersionConfig();
            // mainVersion and serverListConfigUrl are required; reading either when absent throws.
            versionConfig.mainVersion = element.Attributes["mainVersion"].Value;
            versionConfig.serverListConfigUrl = element.Attributes["serverListConfigUrl"].Value;

            if (element.HasAttribute("lowKey"))
            {
                // bool.Parse accepts only true or false, ignoring case and surrounding whitespace;
                // any other text throws.
                versionConfig.lowKey = bool.Parse(element.Attributes["lowKey"].Value);
            }
            else
            {
                versionConfig.lowKey = false;
            }

            // The remaining text attributes are optional and stay null when absent.
            if (element.HasAttribute("maintainAnnouncementContext"))
            {
                versionConfig.maintainAnnouncementContext = element.Attributes["maintainAnnouncementContext"].Value;
            }

            if (element.HasAttribute("discussUrl"))
            {
                versionConfig.discussUrl = element.Attributes["discussUrl"].Value;
            }

            if (element.HasAttribute("evaluateUrl"))
            {
                versionConfig.evaluateUrl = element.Attributes["evaluateUrl"].Value;
            }
        }

        public VersionConfig GetFullVersionSameOne(string fullVersion)
        {
            //不支持 1.2.0.3 match 1.2.0.2
            List<VersionConfig> matchList = VersionConfigs.FindAll(p => fullVersion.Equals(p.mainVersion));

            // Zero matches are logged as info and two or more as an error; both return null, so
            // duplicate Version entries for one version disable its lookup.
            if (0 == matchList.Count)
            {
                LogUtilServer.All.Info("Can't find same version from VersionConfigList.xml. version = " + fullVersion);
                return null;
            }
            else if (1 < matchList.Count)
            {
                LogUtilServer.All.Error("find same version from VersionConfigList.xml more than 1. version = " + fullVersion);
                return null;
            }
            else
            {
                return matchList[0];
            }
        }

        public VersionConfig GetMainVersionSameOne(string fullVersion)
        {
            string mainVersion = GameVersion.GetMainVersion(fullVersion);
            // Compares against the main-version form that GameVersion.GetMainVersion derives from
            // the input; the same one-match rule applies.
            List<VersionConfig> matchList = VersionConfigs.FindAll(p => p.mainVersion.Equals(mainVersion));

            if (0 == matchList.Count)
            {
                LogUtilServer.All.Info("Can't find same main version from VersionConfigList.xml. version = " + fullVersion);
                return null;
            }
            else if (1 < matchList.Count)
            {
                LogUtilServer.All.Error("find same main version from VersionConfigList.xml more than 1. version = " + fullVersion);
                return null;
            }
            else
            {
                return matchList[0];
            }
        }

        public VersionConfig MatchVersionConfig(string wantVersion)
        {
            // Looks up through the singleton, not this instance, so a list loaded into another
            // instance is not consulted.
            VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().GetFullVersionSameOne(wantVersion);
            if (null == versionConfig)
            {
                // Falls back only when the exact full-version lookup found no match or found
                // duplicates.
                versionConfig = Singleton<VersionListConfig>.getSingleton().GetMainVersionSameOne(wantVersion);
                if (null == versionConfig)
                {
                    LogUtilServer.All.Error("Didn't find mainVersion match is GameVersion from VersionListConfig. " + GameVersion.Version);
                    return null;
                }
                else
                {
                    LogUtilServer.All.Info("Get ServerConfigList from mainVersion = " + versionConfig.mainVersion);
                    return versionConfig;
                }
            }
            else
            {
                return versionConfig;
            }
        }

        public override string ToString()
        {
            string str = "config file path = " + ConfigFilePath + "\n";

            foreach (VersionConfig config in VersionConfigs)
            {
                str += "\t" + config.ToString() + "\n";
            }
            return str;
        }
    }
}
