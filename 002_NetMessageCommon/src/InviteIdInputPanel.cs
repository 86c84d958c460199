/*
 * Popup where the player types a numeric invite code to join a match. Opening re-enables and
 * clears the input field. OK checks that the text is non-empty and parses as an int, then sends a
 * CGMatchGame carrying the account user name, gameConfigId -1 and the invite id through the socket
 * client, and closes the panel. The close button and the mask only close it. The panel subscribes
 * to no events.
 */
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



#region 元素列表
// -----------------------元素-----------------------
// InviteIdInputPanel
//                        |
//                             Main
//                                         |
//                                             MaskPanel  
//                                         |
//                                             OKBtn
//                                         |
//                                             CloseBtn
//                                         |
//                                             InviteIdInput
#endregion //元素列表



class InviteIdInputPanel : ViewModule
{
    /// <summary>
    /// Prefab object map built in OnCreate; each later lookup by name depends on it.
    /// </summary>
    Dictionary<string, GameObject> allGameObjects = null;
	// tmpl_add_object_begin
	protected GameObject m_OK_btn;
	protected GameObject m_BackBtn;
    protected GameObject m_InviteIdInput;
    // tmpl_add_object_end

	public override string OnGetModuleName()
    {
        return ViewModuleName.InviteIdInputPanel;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
    }
    public override GameObject OnCreate()
    {
        Object prefab = ResourcesManager.Load("UI/InviteIdInputPanel", typeof(GameObject));
        GameObject parentGameObject = (GameObject)GameObject.Instantiate(prefab);
        allGameObjects = ViewTools.collectAllGameObjects(parentGameObject);
		// tmpl_assign_object_begin
		m_OK_btn = allGameObjects["PG_OKBtn"];
        m_InviteIdInput = allGameObjects["PG_InviteIdInput"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];
		ViewTools.subscribeButtonEvent(m_BackBtn ,onReturnButtonClick );
		ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"] ,onReturnButtonClick );
		ViewTools.subscribeButtonEvent(m_OK_btn, onOKBtnClicked);
		// tmpl_assign_object_end
		return parentGameObject;
    }
    public override void OnOpen()
    {
        // Enabling and clearing on every open stops a previous entry from carrying over. This
        // needs OnCreate to have set m_InviteIdInput.
        m_InviteIdInput.GetComponent<InputField>().enabled = true;
        m_InviteIdInput.GetComponent<InputField>().text = string.Empty;
        Refresh();
    }
    public override void OnClose()
    {

    }
    public override void OnRefresh()
    {

    }

    public override void ClearAll()
    {

    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }
    public void onOKBtnClicked()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // The empty case gets the same prompt as a parse failure, and the panel stays open.
        if (m_InviteIdInput.GetComponent<InputField>().text.Length <= 0 )
        {
            string strPromote = GameUtil.GetLocalString("PleaseInputInviteIdCode");
            GameUtil.showPromptForSystemMessage(strPromote);
            return;
        }

        CGMatchGame newGameArchive = new CGMatchGame();
        newGameArchive.userName = GameUtil.getAccountDataModule().UserName;
        // gameConfigId is fixed at -1 for every invite request sent from this panel.
        newGameArchive.gameConfigId = -1;
        int inviteId;
        // TryParse rejects text such as "12a" and values beyond int range such as "99999999999". A
        // signed entry like "-5" parses and is sent as -5.
        if (!int.TryParse(m_InviteIdInput.GetComponent<InputField>().text, out inviteId))
        {
            GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString("PleaseInputInviteIdCode"));
            return;
        }
        newGameArchive.inviteId = inviteId;
        // The panel closes right after sending; any reply is not handled here.
        GameUtil.GetSocketClient().SendMessage(newGameArchive);

        CloseThisViewModule();
    }
    
}
