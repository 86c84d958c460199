/*
 * Loading screen with a progress-bar animation and a random tip. ID_UI_LOADINGPANEL_FINISH opens
 * it when its bool payload is true and closes it when false, and other code also opens it
 * directly. On open it plays the bar's clip if the view manager already reports the panel open,
 * then shows a tip looked up as "LoadingHint_N". On close it stops the animation, drops the
 * reference and, in the new-old game type, dispatches the panel-exit event.
 */
using GameLogic;
using NetMessageCommon;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using LocalModels.LocalModel;
using UnityEngine;
using UnityEngine.UI;


#region 元素列表
// -----------------------元素-----------------------
// LoadingPanelViewModule
//                        |
//                             LoadingPanel
//                                      |
//                                          PG_FillMaskImage     悲观者入口界面 使用此界面，目前没并没有遮罩
//                                      |
//                                          PG_ProcessBar  
//                                              |
//                                                  PG_ProcessBarDirtyImage  
#endregion //元素列表




public class LoadingPanelViewModule : ViewModule
{
    protected Animation m_animation = null;
    GameObject m_HintArea = null;

    public override string OnGetModuleName()
    {
        return ViewModuleName.LoadingPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        //加载模块成功
        eventSystem.subscribeEvent(EventId.ID_UI_LOADINGPANEL_FINISH, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.ID_UI_LOADINGPANEL_FINISH:
                {
                    // The payload is unboxed as bool; a null or non-bool payload makes this cast
                    // throw.
                    bool isOpen = (bool)eventObject.m_eventData;
                    if (isOpen)
                        OpenThisViewModule();
                    else
                        CloseThisViewModule();

                }
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object prefab = ResourcesManager.Load("UI/LoadingPanel", typeof(GameObject));
        GameObject parentGameObject = (GameObject)GameObject.Instantiate(prefab);

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(parentGameObject);

        m_animation = allGameObjects["PG_ProcessBar"].GetComponent<Animation>();
        m_HintArea = allGameObjects["PG_HintArea"];
        return parentGameObject;
    }

    public override void OnOpen()
    {
        // The bar animation only starts when ViewModuleManager already lists this module as
        // opened.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()))
        {
            m_animation.Play(m_animation.clip.name);
        }


        // The key is built from this number, so every value Random can return must have a matching
        // "LoadingHint_" entry in the string table.
        int random = RandomUtil.Random(1, GameConstant.LOADING_TIPS_COUNT);
        string hint_content = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("LoadingHint_" + random).Value;
        m_HintArea.GetComponent<Text>().text = hint_content;
    }

    protected void showProcessEnd()
    {
        // Stops the bar and closes the panel, then cancels any pending Invoke of this method by
        // name so it does not run again.
        m_animation.Stop();
        CloseThisViewModule();

        CancelInvoke("showProcessEnd");
    }

    public override void OnClose()
    {
        // The exit event is sent only for GameType_NewOldState, after which the animation is
        // stopped.
        if (GameUtil.getGameDataModule().GameType == GameType.GameType_NewOldState)
        {
            GameUtil.DispatchEvent(EventId.ID_UI_NEWOLD_PANEL_EXIT, null);
        }

        m_animation.Stop();
        m_animation = null;
    }

    public override void OnRefresh()
    {

    }

    public override void ClearAll()
    {

    }
}
