/*
 * Shows the end-of-game award popup for the happy-game mode. When the server's self-end message
 * arrives, OnHandleEvent only caches its bonus list and hint text, and nothing is displayed until
 * OnOpen calls Refresh. Refresh then shows any cached hint as a system prompt and writes the
 * ACCOUNT_ADD amount, or 100 when it is absent, into the award text. The return button closes the
 * panel, clears the hint and opens the hall panel.
 */
using GameLogic;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




#region 元素列表
// -----------------------元素-----------------------
// HappyGameAwardPanelViewModule
//                        |
//                             PopMessagePanel_Award
//                                         |
//                                             PG_AwardMessage
//                                         |
//                                             PG_ReturnButton
#endregion //元素列表




class HappyGameAwardPanelViewModule : ViewModule
{
    Dictionary<string, GameObject> allGameObjects = null;
    /// <summary>
    /// Bonus entries from the latest self-end message, keyed by attribute; cleared at the start of
    /// each such message.
    /// </summary>
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>  dicBounds =  new Dictionary<PlayerAttributeKey,PlayerAttributeKeyValue>();

    long m_AwardValue = 0;
    GameObject m_AwardMessage = null;
    string m_HintMessage = string.Empty;

    public override string OnGetModuleName()
    {
        return ViewModuleName.HappyGameAwardPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.ID_GC_HAPPYGAME_SELFEND, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.ID_GC_HAPPYGAME_SELFEND:
                var gcGameEnd= eventObject.m_eventData as GCGameEnd ;
                if (gcGameEnd != null)
                {
                    dicBounds.Clear();
                    m_HintMessage = string.Empty;
                    // On a duplicate key the stored pair object's value is overwritten, so the
                    // last value wins. For example, ACCOUNT_ADD 50 and then 80 leaves 80.
                    foreach (var pair in gcGameEnd.bounds)
                    {
                        if (dicBounds.ContainsKey(pair.key))
                            dicBounds[pair.key].value = pair.value;
                        else
                            dicBounds.Add(pair.key, pair);
                    }
                    // A null or empty hint leaves m_HintMessage at the empty string set above.
                    if (gcGameEnd.hintMessage != null && gcGameEnd.hintMessage.Length>0)
                        m_HintMessage = gcGameEnd.hintMessage;
                }
                break;
        }
    }
    public override GameObject OnCreate()
    {
        Object prefab = ResourcesManager.Load("UI/HappyGameAwardPanel", typeof(GameObject));
        GameObject parentGameObject = (GameObject)GameObject.Instantiate(prefab);
        allGameObjects = ViewTools.collectAllGameObjects(parentGameObject);
        m_AwardMessage = allGameObjects["PG_AwardMessage"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ReturnButton"], onReturnButtonClick);
        return parentGameObject;
    }
    public override void OnOpen()
    {
        GameUtil.PlaySound("UI/jiesuanyinxiao");
        Refresh();
    }
    public override void OnClose()
    {

    }
    public override void OnRefresh()
    {

        // m_HintMessage is only ever assigned string.Empty or a non-empty string, so it is never
        // null here.
        if(m_HintMessage.Length > 0)
        {
            GameUtil.showPromptForSystemMessage(m_HintMessage);
        }

        if (dicBounds.ContainsKey(PlayerAttributeKey.ACCOUNT_ADD))
            m_AwardValue = dicBounds[PlayerAttributeKey.ACCOUNT_ADD].value;
        else
            m_AwardValue = 100; // 如果没有 则显示默认奖励 
        // m_AwardMessage is assigned in OnCreate, so this needs OnCreate to have run first.
        m_AwardMessage.GetComponent<Text>().text = GameUtil.GetLocalString("GiveGoldVocherText",  m_AwardValue);
    }

    public override void ClearAll()
    {

    }
    public void onReturnButtonClick()
    {
        CloseThisViewModule();
        // Clearing the hint stops a later reopen without a new end message from prompting again;
        // dicBounds is kept, so the award amount would repeat.
        m_HintMessage = string.Empty;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }
}
