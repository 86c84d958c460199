/// <summary>
/// 提示面板（单按钮版本）
/// 当前用于提示错误信息
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TipsPanelViewModule : ViewModule
{
    /// <summary>
    /// 提示内容
    /// </summary>
    protected string m_text;
    /// <summary>
    /// 界面的容器
    /// </summary>
    protected GameObject m_panelRoot;
    /// <summary>
    /// Text component under PG_Text that OnRefresh fills with m_text.
    /// </summary>
    protected Text m_textObj;

    /// <summary>
    /// 构造函数的时候一定要初始化界面的内容
    /// 这个是一个界面元素，一般就是一些显示元素
    /// </summary>
    public TipsPanelViewModule()
    {
    }
    
    /// <summary>
    /// 打开界面
    /// </summary>
    protected void showPrompt()
    {
        // Opens the module and then writes the current m_text, since the OnOpen override here does
        // nothing.
        OpenThisViewModule();
        Refresh();
    }
    
    private void Update()
    {   
    }
    
    public void onOpen()
    {
    }
    
    /// <summary>
    /// 关闭页面的时候只对页面进行销毁操作
    /// </summary>
    public void onClose()
    {   
        // Drops the references set by OnCreate. The OnClose override leaves them in place.
        m_panelRoot = null;
        m_textObj = null;
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/TipsPanel", typeof(GameObject), true)) as GameObject;
        Dictionary<string, GameObject> allChildren = ViewTools.collectAllGameObjects(m_panelRoot);
        var promptText = allChildren["PG_Text"];
        m_textObj = promptText.GetComponent<Text>();

        var buttonClose = allChildren["PG_Button"];
        // The PG_Button button closes the tip.
        ViewTools.subscribeButtonEvent(buttonClose, onButtonClose);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.TipsPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(32770, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 32770:
                // The event data is taken as a string and passed through
                // GameLocalString.getStringWithoutFormat before display. Only the latest message
                // is kept, so a later event replaces the text.
                string text = eventObject.m_eventData as string;
                m_text = GameLogic.GameLocalString.getStringWithoutFormat(text);
                showPrompt();
                break;
        }
    }

    public override void OnRefresh()
    {
        m_textObj.text = m_text;
    }
    
    public override void ClearAll()
    {
    }

    public void onButtonClose()
    {
        CloseThisViewModule();
    }
}
