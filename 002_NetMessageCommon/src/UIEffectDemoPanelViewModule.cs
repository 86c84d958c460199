/// <summary>
/// 测试界面
/// </summary>
using UnityEngine;
using System.Collections.Generic;


using NetMessageCommon;

public class UIEffectDemoPanelViewModule : ViewModule
{
    private GameObject m_effectUIPanel;
    /// <summary>
    /// Effect built on the PG_UIEffect child. It stays null when the panel has no such child.
    /// </summary>
    private UIEffect m_uiEffect;

    public UIEffectDemoPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.UIEffectDemoPanelViewModule;
    }
    
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }
    
    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        Object bgSprite = ResourcesManager.Load("UI/UIEffectDemoPanel", typeof(GameObject), true);
        GameObject panel = (GameObject)Object.Instantiate(bgSprite);
        Dictionary<string, GameObject> objMap = ViewTools.collectAllGameObjects(panel);

        // The effect and its host object are set only when PG_UIEffect exists.
        if (objMap.ContainsKey("PG_UIEffect"))
        {
            m_uiEffect = new UIEffect();
            m_effectUIPanel = objMap["PG_UIEffect"];
            m_uiEffect.Create(m_effectUIPanel);
        }

        return panel;
    }

    public override void OnOpen()
    {
        // Shows the effect and its host each time the panel opens.
        m_uiEffect.SetActive(true);
        m_effectUIPanel.SetActive(true);
    }

    public override void OnClose()
    {
        m_effectUIPanel = null;
        // The effect is destroyed only if it was created. The host reference is dropped either
        // way.
        if (m_uiEffect != null)
        {
            m_uiEffect.Destory();
        }
    }

    public override void OnRefresh()
    {
        throw new System.Exception("The method or operation is not implemented.");
    }
    
    public override void ClearAll()
    {
    }
}
