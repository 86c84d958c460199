using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideDialogPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;

    protected Text m_ContentTitleText;
    protected Text m_ContentDetailText;

    protected GameObject m_objNextButton;

    protected GameObject m_DialogBackImg;

    protected int m_guideTemplateId;
    protected string m_titleText;
    protected string m_detailText;


    public GuideDialogPanelViewModule()
    {
    }


    public virtual void onButtonOkClicked()
    {
        Singleton<GuideHandlerManager>.getSingleton().End(m_guideTemplateId);
    }


    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/GuideDialogPanel", typeof (GameObject)) as GameObject) as GameObject;
        #else
            m_panelRoot = GameObject.Instantiate( ResourcesManager.Load( "UI/GuideDialogPanel" , typeof(GameObject) ) ) as GameObject;
        #endif
        }

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_objNextButton = allGameObjects["PG_CloseDlgBtn"];
        m_DialogBackImg = allGameObjects["PG_DialogBackImg"];
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonOkClicked, true);

        m_ContentTitleText = allGameObjects["PG_ContentTitle"].GetComponent<Text>();
        m_ContentDetailText = allGameObjects["PG_ContentDetail"].GetComponent<Text>();

        registFadeOutAnimEvent();

        return m_panelRoot;
    }


    public override void OnOpen()
    {
        this.Refresh();
    }


    public override void OnClose()
    {
        m_panelRoot = null;

        m_ContentTitleText = null;
        m_ContentDetailText = null;

        m_objNextButton = null;
    }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideDialogPanelViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int) GameEventType.GameGuide_ShowDialog, this);
        eventSystem.subscribeEvent((int) GameEventType.GameGuide_HideDialog, this);
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int) GameEventType.GameGuide_ShowDialog:
                {
                    m_guideTemplateId = (int) eventObject.m_eventData;
                    LocalModels.Bean.Guide_Guide guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == m_guideTemplateId);
                    m_titleText = guideTemplate.DialogContentTitle;
                    m_detailText = guideTemplate.DialogContentDetail;

                    OpenThisViewModule();

                    //hide nextbutton,avoid user click it too earlier
                    m_objNextButton.SetActive(false);

                    AnimationClip clip = m_DialogBackImg.GetComponent<Animation>().GetClip("fadein");
                    m_DialogBackImg.GetComponent<Animation>().Play(clip.name);

                    CancelInvoke();
                    Invoke("ShowNextButton" , 3f);

                    float delayCloseMask = (guideTemplate.TalkShowNextButtonDelayTime > 0) ?  guideTemplate.TalkShowNextButtonDelayTime : 0.5f;
                    Invoke("delayCloseGuideClickMask", delayCloseMask);

                    
                    break;
                }

            case (int) GameEventType.GameGuide_HideDialog:
                {
                    int templateId = (int)eventObject.m_eventData;
                    if (m_guideTemplateId != templateId)
                    {
                        throw  new System.Exception();
                    }
                    AnimationClip clip = m_DialogBackImg.GetComponent<Animation>().GetClip("fadeout");
                    m_DialogBackImg.GetComponent<Animation>().Play(clip.name);

                    break;
                }
        }
    }


    public override void OnRefresh()
    {
        m_ContentTitleText.text = m_titleText;
        m_ContentDetailText.text = m_detailText;
    }

    public void delayCloseGuideClickMask()
    {
        Singleton<ViewModuleManager>.getSingleton().
               closeView(ViewModuleName.GuideClickPreventViewModule) ; 
    }

    private void registFadeOutAnimEvent()
    {
        AnimationClip clip = m_DialogBackImg.GetComponent<Animation>().GetClip("fadeout");
        AnimationUtil.registAnimationEvent(m_DialogBackImg,"fadeout" , doCloseThisView , clip.length);
    }

    private void doCloseThisView()
    {
        CancelInvoke();
        CloseThisViewModule();
    }


    public override void ClearAll()
    {
    }




    protected void ShowNextButton()
    {
        if (m_objNextButton != null)
        {
            m_objNextButton.SetActive(true);
        }
    }
}
