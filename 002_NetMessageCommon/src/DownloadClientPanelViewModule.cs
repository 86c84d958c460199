/*
 * Shows a panel with client and server version strings, a download address and a localized info
 * text. A button on the panel opens that address. Callers fill the public version fields before
 * opening, because OnOpen refreshes and OnRefresh copies the fields into the text labels. The
 * panel subscribes to no events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NetMessageCommon;

public class DownloadClientPanelViewModule : ViewModule
{
    /// <summary>
    /// Set by the caller before opening. It is displayed only when OnRefresh runs.
    /// </summary>
    public string m_clientVersion;
    public string m_serverVersion;

    /// <summary>
    /// Default download address, copied into the URL label on each refresh.
    /// </summary>
    public string m_url = "http://www.download.example/download.html";//下载地址

    private Text m_textUrl;
    private Text m_textClientVersion;
    private Text m_textServerVersion;
    private Text m_showInfoText;

	public DownloadClientPanelViewModule()
	{

	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.DownloadClientPanelViewModule;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
	}

	public override void OnHandleEvent(EventObject eventObject)
	{
	}

    public override GameObject OnCreate()
    {
        Object loadedObject = ResourcesManager.Load("UI/DownloadClientPanel", typeof(GameObject), true);
        GameObject newObject = (GameObject)GameObject.Instantiate(loadedObject);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(newObject);

        m_textUrl = allGameObjects["PG_UrlText"].GetComponent<Text>();
        m_textClientVersion = allGameObjects["PG_ClientVersionText"].GetComponent<Text>();
        m_textServerVersion = allGameObjects["PG_ServerVersionText"].GetComponent<Text>();
        m_showInfoText = allGameObjects["PG_ShowInfo"].GetComponent<Text>();

        // The download button is the only button bound here.
        ViewTools.subscribeButtonEvent(allGameObjects["PG_DownloadButton"], new UnityAction(onButtonDownload), true);

        return newObject;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        // The labels are created only in OnCreate, so a refresh after close needs a new OnCreate
        // first.
        m_textUrl = null;
        m_textClientVersion = null;
        m_textServerVersion = null;
    }
    
    public void onButtonDownload()
    {
        // Opens the address shown in the label, not m_url directly. After a refresh the two hold
        // the same value.
        Application.OpenURL(m_textUrl.text);
    }

    public override void OnRefresh()
    {
        m_textUrl.text = m_url;
        m_textClientVersion.text = m_clientVersion;
        m_textServerVersion.text = m_serverVersion;
        // The info text comes from the localization key GameVersionUpInfo.
        m_showInfoText.text =GameUtil.GetLocalString("GameVersionUpInfo");
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    public override void ClearAll()
    {

    }
}
