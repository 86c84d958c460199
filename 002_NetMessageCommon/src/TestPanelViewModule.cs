/// <summary>
/// 测试界面
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


using NetMessageCommon;

public class TestPanelViewModule : ViewModule
{
    /// <summary>
    /// Text shown in PG_TextTest: a placeholder set in OnOpen, later replaced by the last server
    /// response.
    /// </summary>
    private string m_userName;

    private InputField m_inputFieldTest;
    private Text m_textTest;

    public TestPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.TestPanelViewModule;
    }
    
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(32768, this);
        eventSystem.subscribeEvent(502, this);
    }
    
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            // The button raises event 32768 instead of sending directly. This handler does not
            // read the event data; it takes the request text from the input field's current value
            // and sends it as a CGTest.
            case 32768:

                CGTest cgTest = new CGTest();
                cgTest.request = m_inputFieldTest.text;

                SocketClient socketClient = GameUtil.GetSocketClient();
                socketClient.SendMessage(cgTest);

                break;
            case 502:

                var gcTest = eventObject.m_eventData as GCTest;
                // The response is written to the label here and again by Refresh through
                // m_userName, so later refreshes keep showing it.
                m_userName = gcTest.response;
                m_textTest.text = m_userName;

                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object bgSprite = ResourcesManager.Load("UI/TestPanel", typeof(GameObject), true);
        GameObject panel = (GameObject)Object.Instantiate(bgSprite);
        Dictionary<string, GameObject> objMap = ViewTools.collectAllGameObjects(panel);

        m_inputFieldTest = objMap["PG_InputFieldTest"].GetComponent<InputField>();
        m_textTest = objMap["PG_TextTest"].GetComponent<Text>();

        ViewTools.subscribeButtonEvent(objMap["PG_ButtonTest"], onButtonTest);

        return panel;
    }

    public override void OnOpen()
    {
        // Resets to the placeholder on every open, so a response from an earlier opening is not
        // shown.
        m_userName = "click & recevie from server";
        Refresh();
    }

    public override void OnClose()
    {
        m_inputFieldTest = null;
        m_textTest = null;
    }

    public void onButtonTest()
    {
        GameUtil.DispatchEvent(32768, m_inputFieldTest.text);

    }
    
    public override void OnRefresh()
    {
        m_textTest.text = m_userName;
    }
    
    public override void ClearAll()
    {
    }
}
