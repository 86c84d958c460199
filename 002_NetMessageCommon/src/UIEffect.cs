/*
 * Shows a particle prefab on a UI panel through a RenderTexture. Create reads UIEffectData from
 * the panel and instantiates the "UI/UIEffect/UIEffect" rig at m_studioPosition. It puts the
 * effect prefab under the rig's PG_EffectAnchor and points PG_UIEffectCamera at a new
 * RenderTexture. It then adds a RawImage to the panel that shows that texture with its own copy of
 * the UIEffectParticle material. Create must run before SetActive, RestartEffect or Destory, which
 * all use the objects it sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIEffect
{
    protected GameObject m_uiEffectGameObject;          // 特效对应的游戏对象，可对游戏对象操作
    protected GameObject m_uiEffectPanelGameObject;     // 特效加载的面板对应的对象
    protected GameObject m_effectGameObject;            // 特效对象（粒子）
    protected GameObject m_effectAnchor;                // 特效锚点对象（用于挂接特效）
    protected UIEffectData m_uiEffectData;              // 特效数据
    private RenderTexture m_renderTexture;
    private RawImage m_rawImage;                        // 显示RawImage的Image控件  

    public GameObject UIEffectGameObject
    {
        get { return m_uiEffectGameObject; }
    }

    /// <summary>
    /// Create a your own UIEffect
    /// </summary>
    /// <param name="uiEffectPanelGameObject">a GameObject with UIEffectData Component</param>
    /// <param name="uiEffectGameObjectName">name of the created effect GameObject, optional</param>
    public void Create(GameObject uiEffectPanelGameObject, string uiEffectGameObjectName = null)
    {
        this.m_uiEffectPanelGameObject = uiEffectPanelGameObject;
        // 获得UI特效面板中挂接的数据组件
        m_uiEffectData = uiEffectPanelGameObject.GetComponent<UIEffectData>();
        if (m_uiEffectData == null)
        {
            // Throws before anything is loaded or instantiated, so a failed Create leaves nothing
            // to clean up.
            throw new Exception("GameObject doesn't have UIEffectData");
        }

        // 创建特效的主节点 设置名称 设置位置信息
        UnityEngine.Object ojb1 = ResourcesManager.Load("UI/UIEffect/UIEffect", typeof(GameObject));
        m_uiEffectGameObject = GameObject.Instantiate(ojb1) as GameObject;
        if (string.IsNullOrEmpty(uiEffectGameObjectName))
        {
            // Instantiate names the copy with a "(Clone)" suffix, so the panel name is appended
            // after it, as in "UIEffect(Clone)MyPanel".
            m_uiEffectGameObject.name += uiEffectPanelGameObject.name;
        }
        else
        {
            m_uiEffectGameObject.name = uiEffectGameObjectName;
        }
        m_uiEffectGameObject.transform.position = m_uiEffectData.m_studioPosition;

        // 创建特效并挂到相应的锚点中
        UnityEngine.Object ojb2 = ResourcesManager.Load(m_uiEffectData.m_effectPrefabPath, typeof(GameObject));
        m_effectGameObject = GameObject.Instantiate(ojb2) as GameObject;
        m_effectAnchor = GameUtil.FindGameObjectByName(m_uiEffectGameObject, "PG_EffectAnchor");
        // With worldPositionStays false, the prefab keeps its own local transform relative to the
        // anchor.
        m_effectGameObject.transform.SetParent(m_effectAnchor.transform, false);

        // 创建渲染的贴图
        m_renderTexture = new RenderTexture(m_uiEffectData.m_renderTextureWidth, m_uiEffectData.m_renderTextureHight, 16, RenderTextureFormat.ARGB32);
        GameObject uiEffectCameraGameObject = GameUtil.FindGameObjectByName(m_uiEffectGameObject, "PG_UIEffectCamera");
        Camera uiEffectCamera = uiEffectCameraGameObject.GetComponent<Camera>();
        uiEffectCamera.targetTexture = m_renderTexture;

        // 创建一个Image渲染器将渲染的贴图显示出来（添加组件，设置特效贴图，创建一个Material添加到Image上）
        m_rawImage = uiEffectPanelGameObject.AddComponent<RawImage>();
        m_rawImage.texture = m_renderTexture;
        Material material = ResourcesManager.Load("UIEffect/UIEffectParticle", typeof(Material)) as Material;
        // The material is copied, so settings on one effect's material do not change the shared
        // asset.
        Material materialIns = UnityEngine.Object.Instantiate(material) as Material;
        m_rawImage.material = materialIns;
    }

    public void Destory()
    {
        // rawImage 销毁
        UnityEngine.Object.Destroy(m_rawImage);
        m_rawImage = null;

        // renderTexture 释放
        m_renderTexture.Release();
        m_renderTexture = null;

        UnityEngine.Object.Destroy(m_uiEffectGameObject);
        m_uiEffectGameObject = null;
        m_uiEffectPanelGameObject = null;
    }

    /// <summary>
    /// 设置UIEffect主体和UIEffectPanel
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        this.m_uiEffectGameObject.SetActive(active);
        // Rig and panel are toggled together. After Destory, the rig field is null and this
        // throws.
        this.m_uiEffectPanelGameObject.SetActive(active);
    }

    /// <summary>
    /// 重新加载特效（当一个特效的时间结束之后重新加载该特效）
    /// </summary>
    public void RestartEffect()
    {
        // Clears the anchor's children and then instantiates the prefab again. ResourcesManager
        // returns the cached prefab, so it is not loaded a second time.
        GameUtil.DestoryAllChildren(this.m_effectAnchor, null);
        UnityEngine.Object ojb2 = ResourcesManager.Load(m_uiEffectData.m_effectPrefabPath, typeof(GameObject));
        m_effectGameObject = GameObject.Instantiate(ojb2) as GameObject;
        m_effectGameObject.transform.SetParent(m_effectAnchor.transform, false);
    }
}
