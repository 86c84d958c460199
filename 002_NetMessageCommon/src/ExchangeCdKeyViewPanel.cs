/*
 * Shows a panel where the user types a CD key and sends it to the server for exchange. The OK
 * button checks that the input is not empty, then sends CGExchangeCdKey with the account's user
 * name and the typed key. The server reply comes back as a GCExchangeCdKey event, and the handler
 * shows either the localized fail reason or a success prompt. The close button and the background
 * mask both close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NetMessageCommon;

/// <summary>
/// 兑换Cdkey的界面
/// </summary>
class ExchangeCdKeyViewPanel : ViewModule
{
    /// <summary>
    /// Name-to-object map from the prefab, kept after OnCreate.
    /// </summary>
    Dictionary<string, GameObject> allGameObjects;
    protected GameObject m_OK_btn;
    protected GameObject m_BackBtn;
    protected GameObject m_CdKeyInpput;


    public ExchangeCdKeyViewPanel()
	{

	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.ExchangeCdKeyViewPanel;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventId.GCExchangeCdKey,this);
    }

	public override void OnHandleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
            case EventId.GCExchangeCdKey:
                // The as-cast gives null for any other data type, and then reading response.result
                // throws.
                GCExchangeCdKey response = eventObject.m_eventData as GCExchangeCdKey;

                if (! response.result)
				{
					// failReason is used as a localization key, not as display text.
					string showMessage = GameUtil.GetLocalString(response.failReason);
                    GameUtil.showPromptForSystemMessage(showMessage);
                }
                else
                {
                    string showMessage = GameUtil.GetLocalString("ExchangeCdKeySuccess");
                    GameUtil.showPromptForSystemMessage(showMessage);
                }
                
                break;
		}
	}

    public override GameObject OnCreate()
    {
        Object loadedObject = ResourcesManager.Load("UI/ExchangeCdKeyPanel", typeof(GameObject), true);
        GameObject newObject = (GameObject)GameObject.Instantiate(loadedObject);
        allGameObjects = ViewTools.collectAllGameObjects(newObject);
        m_OK_btn = allGameObjects["PG_OKBtn"];
        m_CdKeyInpput = allGameObjects["PG_CdKeyInput"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];
        ViewTools.subscribeButtonEvent(m_BackBtn, new UnityAction(onReturnButtonClick), true);
        // Tapping the background mask closes the panel the same way as the close button.
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], new UnityAction(onReturnButtonClick), true);
        ViewTools.subscribeButtonEvent(m_OK_btn, new UnityAction(onOKBtnClicked), true);
        return newObject;
    }

    public override void OnOpen()
    {
        // Each opening re-enables the input and clears it, so no key from an earlier visit
        // remains.
        m_CdKeyInpput.GetComponent<InputField>().enabled = true;
        m_CdKeyInpput.GetComponent<InputField>().text = string.Empty;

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
		string showMessage;
		// An empty input shows a prompt and returns without sending anything.
		if (m_CdKeyInpput.GetComponent <InputField>().text.Length <= 0)
		{
			showMessage = GameUtil.GetLocalString("PleaseInputCdKeyCode");
			GameUtil.showPromptForSystemMessage(showMessage);
			return;
		}


		NetMessageCommon.CGExchangeCdKey message = new NetMessageCommon.CGExchangeCdKey();
        // The user name comes from the account data module, not from this panel.
        message.userName=GameUtil.getAccountDataModule().UserName;
        message.cdKeyPwd = m_CdKeyInpput.GetComponent<InputField>().text;
        // The panel stays open after sending, and the outcome is reported only through the
        // GCExchangeCdKey handler.
        GameUtil.sendMessage(message);
    }
}
