using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The box the server raises during a game (GCPromptBox, replayed on reconnect from the game sync);
/// its OK button confirms it to the server and closes it.
/// </summary>
public class PromptBoxPanelViewModule : ViewModule
{
    private string m_message;
    private Text m_textMessage;

    public string Message
    {
        get { return m_message; }
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.PromptBoxPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GCPromptBox, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.GCPromptBox:
                GCPromptBox gcPromptBox = eventObject.m_eventData as GCPromptBox;
                m_message = GameLocalString.getStringFromStringTF(gcPromptBox.message);
                OpenThisViewModule();
                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {
        // The message is stored before opening, because OnOpen refreshes the text from it.
        GameObject panel = (GameObject)GameObject.Instantiate(ResourcesManager.Load("UI/PromptBoxPanel", typeof(GameObject), true));
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panel);
        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<Text>();
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonOk"], onButtonOkClicked);
        return panel;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        // Only OnCreate sets this again, and OnRefresh writes through it.
        m_textMessage = null;
    }

    public override void OnRefresh()
    {
        m_textMessage.text = m_message;
    }

    public override void ClearAll()
    {
    }

    public void onButtonOkClicked()
    {
        // The confirmation is sent before the box closes, once per click.
        GameUtil.sendMessage(new CGPromptBoxConfirm());
        CloseThisViewModule();
    }
}
