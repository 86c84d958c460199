/*
 * Holds the sale channel setting, read from and written to an XML file named by ConfigFileName.
 * Load deserializes a temporary object and copies its values into the shared singleton through
 * Init.
 */
using System.Xml.Serialization;

public class SaleChannelConfig
{
    private string m_configFileName = "SaleChannelConfig.xml";

    /// <summary>
    /// Default kept when no config bytes are loaded.
    /// </summary>
    private string m_saleChannel = "official_app";

    public SaleChannelConfig()
    {
    }

    public void Init(SaleChannelConfig obj)
    {
        SaleChannel = obj.SaleChannel;

        LogUtilServer.All.Info("SaleChannelConfig : ");
        LogUtilServer.All.Info("  SaleChannel = " + SaleChannel);
    }

    public void Save()
    {
        // Serializes the shared singleton, not necessarily this instance, and writes it under the
        // bare file name.
        byte[] bytes = XmlUtil.serializeObject(Singleton<SaleChannelConfig>.getSingleton());
        FileUtil.saveFile(this.GetConfigFilePath(), bytes);
    }

    public void Load(byte[] bytes)
    {
        // Null bytes leave the singleton untouched.
        if (null != bytes)
        {
            SaleChannelConfig saleChannelConfig = (SaleChannelConfig)XmlUtil.deserializeObject(typeof(SaleChannelConfig), bytes);

            Singleton<SaleChannelConfig>.getSingleton().Init(saleChannelConfig);
        }
    }

    public string GetConfigFilePath()
    {
        return ConfigFileName;
    }

    public string ConfigFileName
    {
        get
        {
            return m_configFileName;
        }
    }

    public string SaleChannel
    {
        get { return m_saleChannel; }
        set { m_saleChannel = value; }
    }
}
