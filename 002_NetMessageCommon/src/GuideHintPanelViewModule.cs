using System;
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

public class GuideHintPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;

    protected List<GameObject> m_objHintList = new List<GameObject>();
    protected List<GameObject> m_objTargetUiList = new List<GameObject>();

    public int m_guideTemplateId;


    public GuideHintPanelViewModule()
    {
    }


    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            m_panelRoot = UnityEngine.Object.Instantiate(ResourcesManager.Load("UI/GuideHintPanel", typeof (GameObject)) as GameObject) as GameObject;
        #else
            m_panelRoot = GameObject.Instantiate( ResourcesManager.Load( "UI/GuideHintPanel" , typeof(GameObject) ) ) as GameObject;
        #endif
        }

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        return m_panelRoot;
    }


    public override void OnOpen()
    {
        this.Refresh();
    }


    public override void OnClose()
    {
        m_panelRoot = null;

        m_objTargetUiList.Clear();

        foreach (var item in m_objHintList)
        {
            GameObject.Destroy(item);
        }
        m_objHintList.Clear();
    }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideHintPanelViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int) GameEventType.GameGuide_ShowHint, this);
        eventSystem.subscribeEvent((int) GameEventType.GameGuide_HideHint, this);
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int) GameEventType.GameGuide_ShowHint:
                {
                    m_guideTemplateId = (int) eventObject.m_eventData;
                    StartCoroutine("delayOneFrame", m_guideTemplateId);
                    break ;
                }

            case (int) GameEventType.GameGuide_HideHint:
                {
                    int guideTemplateId = (int) eventObject.m_eventData;
                    if (m_guideTemplateId != guideTemplateId)
                    {
                        throw  new System.Exception() ;
                    }

                    CloseThisViewModule();
                    break ;
                }
        }
    }


    public IEnumerator delayOneFrame(int guideTemplateId)
    {
        yield return null;

        if (guideTemplateId != m_guideTemplateId)
        {
            LogUtil.Error("GuideHint failed. because delay execute, discover the id change. m_guideTemplateId = " + m_guideTemplateId + " guideTemplateId = " + guideTemplateId);
            throw new System.Exception() ;
        }

        OpenThisViewModule();
    }


    public override void OnRefresh()
    {
        // from template
        Guide_Guide guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == m_guideTemplateId);

        BuildHint(guideTemplate);
    }


    public void BuildHint(Guide_Guide guideTemplate)
    {
        foreach ( GameObjectType hintType in Enum.GetValues(typeof(GameObjectType)))
        {
            if (hintType == GameObjectType.GameObjectTypeUndefined)
            {
                continue;
            }

            if (!HasHintType(guideTemplate, hintType))
            {
                continue;
            }

            switch (hintType)
            {
                case GameObjectType.GameObjectTypeUI:
                    {
                        BuildHintUI(guideTemplate);
                        break ;
                    }

                case GameObjectType.GameObjectTypeCard:
                    {
                        BuildHintCardInScene(guideTemplate);
                        break ;
                    }

                case GameObjectType.GameObjectTypeInScene:
                    {
                        BuildHintGameObjectInScene(guideTemplate);
                        break ;
                    }

                default:
                    {
                        LogUtil.Error("GameObjectType didn't implement code. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                        break;
                    }
            }
        }
    }


    public override void ClearAll()
    {
    }


    private bool HasHintType(Guide_Guide guideTemplate, GameObjectType hintType)
    {
        switch (hintType)
        {
            case GameObjectType.GameObjectTypeUI:
                {
                    if (guideTemplate.HintUINodeNames.Length == 0)
                    {
                        return false;
                    }

                    if (guideTemplate.HintUINodeNames.Length != guideTemplate.HintUINodePrefabs.Length)
                    {
                        LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                    }

                    break ;
                }

            case GameObjectType.GameObjectTypeCard:
                {
                    if (guideTemplate.HintActionCardIds.Length == 0)
                    {
                        return false;
                    }

                    if (guideTemplate.HintActionCardIds.Length != guideTemplate.HintActionCardPrefabs.Length)
                    {
                        LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                    }

                    break ;
                }

            case GameObjectType.GameObjectTypeInScene:
                {
                    if (guideTemplate.HintGameObjectInSceneNames.Length == 0)
                    {
                        return false;
                    }

                    if (guideTemplate.HintGameObjectInSceneNames.Length != guideTemplate.HintGameObjectInScenePrefabs.Length)
                    {
                        LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                    }

                    break ;
                }

            default:
                {
                    LogUtil.Error("GameObjectType didn't implement code. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                    return false;
                }
        }

        return true;
    }


    protected void BuildHintUI(Guide_Guide guideTemplate)
    {
        for (int i = 0; i < guideTemplate.HintUINodeNames.Length; ++i)
        {
            // from template
            string hintUINodeName = guideTemplate.HintUINodeNames[i];
            string hintUINodePrefab = guideTemplate.HintUINodePrefabs[i];

            GameObject objTargetUI = FindTargetUI(hintUINodeName);
            if (objTargetUI == null)
            {
                continue;
            }

            GameObject objHint;
            MountUiHintPrefab(hintUINodePrefab, objTargetUI, out objHint);
            m_objTargetUiList.Add(objTargetUI);
            m_objHintList.Add(objHint);
        }
    }


    protected void BuildHintCardInScene(Guide_Guide guideTemplate)
    {
        for (int i = 0; i < guideTemplate.HintActionCardIds.Length; ++i)
        {
            // from template
            int ActionCardId = guideTemplate.HintActionCardIds[i];
            string hintCardNodePrefab = guideTemplate.HintActionCardPrefabs[i];

            CardAvatar objTargetUI = FindTargetCardInScene(ActionCardId);
            if (objTargetUI == null)
            {
                continue;
            }

            GameObject tt = objTargetUI.gameObject;

            GameObject objHint;
            MountHintPrefabGameObjectInScene(hintCardNodePrefab, objTargetUI.gameObject, out objHint);
            m_objTargetUiList.Add(tt);
            m_objHintList.Add(objHint);
        }
    }


    protected void BuildHintGameObjectInScene(Guide_Guide guideTemplate)
    {
        for (int i = 0; i < guideTemplate.HintGameObjectInSceneNames.Length; ++i)
        {
            // from template
            string hintUINodeName = guideTemplate.HintGameObjectInSceneNames[i];
            string hintUINodePrefab = guideTemplate.HintGameObjectInScenePrefabs[i];

            GameObject objTargetUI = GameObject.Find(hintUINodeName);
            if (objTargetUI == null)
            {
                continue;
            }

            GameObject objHint;
            MountHintPrefabGameObjectInScene(hintUINodePrefab, objTargetUI, out objHint);
            m_objTargetUiList.Add(objTargetUI);
            m_objHintList.Add(objHint);
        }
    }


    protected GameObject FindTargetUI(string hintUINodeName)
    {
        GameObject obj = GameObject.Find(hintUINodeName);
        if (obj == null)
        {
            LogUtil.Error("didn't find target UI. name = " + hintUINodeName);
            return null;
        }

        return obj;
    }


    protected CardAvatar FindTargetCardInScene(int ActionCardId)
    {
        CardAvatar obj = GameUtil.GetGameTableInScene().FindCardAvatarByTemplateId(ActionCardId);
        if (obj == null)
        {
            LogUtil.Error("didn't find card in Scene. cardTemplateId = " + ActionCardId);
            return null;
        }

        return obj;
    }


    protected void MountUiHintPrefab(string hintPrefabName, GameObject objTargetUI, out GameObject objHint)
    {
        var hintPrefab = ResourcesManager.Load(hintPrefabName, typeof (GameObject));
    #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
        objHint = UnityEngine.Object.Instantiate(hintPrefab) as GameObject;
    #else
        objHint = GameObject.Instantiate( hintPrefab ) as GameObject;
    #endif


        objHint.transform.SetParent(m_panelRoot.transform);
        objHint.transform.position = objTargetUI.transform.position;
    }


    protected void MountHintPrefabGameObjectInScene(string hintPrefabName, GameObject objTargetUI, out GameObject objHint)
    {
        var hintPrefab = ResourcesManager.Load(hintPrefabName, typeof (GameObject));
    #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
        objHint = UnityEngine.Object.Instantiate(hintPrefab) as GameObject;
    #else
        objHint = GameObject.Instantiate( hintPrefab ) as GameObject;
    #endif

        objHint.transform.SetParent(m_panelRoot.transform);

        Rect rect = GameUtil.GetGameObjectRectOnScreen(objTargetUI);
        objHint.transform.position = rect.center;
    }
}
