using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the other views (GameUtil.showPromptForSystemMessage); its close button
/// closes it.
/// </summary>
public class PromptViewModule : ViewModule
{
    public string m_text;

    private Text m_textPrompt;

    public override string OnGetModuleName()
    {
        return ViewModuleName.PromptViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        GameObject panel = (GameObject)GameObject.Instantiate(ResourcesManager.Load("UI/PromptPanel", typeof(GameObject)));
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panel);
        m_textPrompt = allGameObjects["PG_TextPrompt"].GetComponent<Text>();
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], CloseThisViewModule);
        return panel;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_textPrompt = null;
    }

    /// <summary>
    /// A system notification that waited for this prompt shows now.
    /// </summary>
    public override void OnClosed()
    {
        Singleton<ViewModuleManager>.getSingleton().getViewModule<SystemNotificationPanelViewModule>(ViewModuleName.SystemNotificationPanelViewModule).PopCheck();
    }

    public override void OnRefresh()
    {
        m_textPrompt.text = m_text;
    }

    public override void ClearAll()
    {
    }
}
