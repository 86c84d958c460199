using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI layers from back to front; an open view's panel sits under its layer's root.
/// </summary>
public enum ViewLayer
{
    VL_NORMAL,
    VL_POPUP,
    VL_LOADING,
}

/// <summary>
/// Holds the view modules by name. A module is a component on the launcher, subscribed to the
/// global EventSystem from registration on, and enabled only while its view is open. Opening
/// creates the panel under the module's layer; closing destroys it.
/// </summary>
public class ViewModuleManager : RegisterAble<string, ViewModule>
{
    private GameObject m_gameLauncher;
    private GameObject m_uiRoot;
    private Dictionary<ViewLayer, GameObject> m_layerRoots = new Dictionary<ViewLayer, GameObject>();
    private Dictionary<string, ViewLayer> m_viewLayers = new Dictionary<string, ViewLayer>();
    private Dictionary<string, GameObject> m_openedPanels = new Dictionary<string, GameObject>();
    private bool m_isAllRefreshStop = false;

    public ViewModuleManager()
    {
    }

    /// <summary>
    /// While true, ViewModule.Refresh does nothing (set while every view is being closed).
    /// </summary>
    public bool IsAllRefreshStop
    {
        get { return m_isAllRefreshStop; }
    }

    public void Init(GameObject gameLauncher)
    {
        m_gameLauncher = gameLauncher;
        m_uiRoot = new GameObject("UIRoot");
        m_uiRoot.AddComponent<Canvas>();
        GameObject.DontDestroyOnLoad(m_uiRoot);
        foreach (ViewLayer layer in System.Enum.GetValues(typeof(ViewLayer)))
        {
            GameObject layerRoot = new GameObject(layer.ToString());
            layerRoot.transform.SetParent(m_uiRoot.transform, false);
            m_layerRoots.Add(layer, layerRoot);
        }
    }

    public GameObject getLayerRoot(ViewLayer layer)
    {
        return m_layerRoots[layer];
    }

    public void registerViewModule<T>(ViewLayer layer) where T : ViewModule
    {
        T viewModule = m_gameLauncher.AddComponent<T>();
        viewModule.enabled = false;
        register(viewModule.OnGetModuleName(), viewModule);
        m_viewLayers[viewModule.OnGetModuleName()] = layer;
        viewModule.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }

    public T getViewModule<T>(string name) where T : ViewModule
    {
        return getByKey(name) as T;
    }

    public bool isOpened(string name)
    {
        return m_openedPanels.ContainsKey(name);
    }

    /// <summary>
    /// The module is marked open before OnOpen runs. Opening an open view refreshes it, since its
    /// callers store the new content before they open it (a guide dialog, the card's action panel).
    /// </summary>
    public void openView(string name)
    {
        if (isOpened(name))
        {
            getByKey(name).Refresh();
            return;
        }
        ViewModule viewModule = getByKey(name);
        if (viewModule == null)
        {
            LogUtil.Error("openView: view module not registered. name = " + name);
            return;
        }
        GameObject panel = viewModule.Create();
        panel.transform.SetParent(m_layerRoots[m_viewLayers[name]].transform, false);
        m_openedPanels.Add(name, panel);
        viewModule.enabled = true;
        viewModule.Open();
    }

    public void closeView(string name)
    {
        GameObject panel;
        if (!m_openedPanels.TryGetValue(name, out panel))
        {
            return;
        }
        ViewModule viewModule = getByKey(name);
        viewModule.Close();
        m_openedPanels.Remove(name);
        viewModule.enabled = false;
        GameObject.Destroy(panel);
        viewModule.OnClosed();
    }

    /// <summary>
    /// Closes every open view, with refreshes stopped meanwhile.
    /// </summary>
    public void closeAllView()
    {
        m_isAllRefreshStop = true;
        foreach (string name in new List<string>(m_openedPanels.Keys))
        {
            closeView(name);
        }
        m_isAllRefreshStop = false;
    }

    public bool isVisible(string name)
    {
        GameObject panel;
        return m_openedPanels.TryGetValue(name, out panel) && panel.activeSelf;
    }

    public void setVisible(string name, bool visible)
    {
        GameObject panel;
        if (m_openedPanels.TryGetValue(name, out panel))
        {
            panel.SetActive(visible);
        }
    }

    public void setVisible(bool visible)
    {
        foreach (GameObject panel in m_openedPanels.Values)
        {
            panel.SetActive(visible);
        }
    }
}
