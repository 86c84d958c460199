/*
 * A shared confirmation dialog. A caller fills it through showMessageBox with a localized message,
 * a layout type, up to two prices, OK and Cancel callbacks and a data object, and the dialog then
 * opens itself. Either button calls its callback with a ConfirmDelegateData holding the layout
 * type and that data object, and then closes the dialog. In Block mode, socket message dispatch is
 * held while the dialog is open and released in OnClose. The dialog also closes itself on a
 * successful phone verification, a phone bind reply or a completed disconnect.
 */
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using NetMessageCommon;
using GameLogic;

/// <summary>
/// Passed to both callbacks; carries the layout type the dialog was shown with.
/// </summary>
public class ConfirmDelegateData
{
    public AskMessegeType MsgType;
}

public class ConfirmBoxViewModule : ViewModule
{
    public delegate void DelegateButtonOk(ConfirmDelegateData userData, object data);
    public delegate void DelegateButtonCancel(ConfirmDelegateData userData, object data);

    protected ConfirmDelegateData m_userData;
    protected DelegateButtonOk m_delegateButtonOk;
    protected DelegateButtonCancel m_delegateButtonCancel;
    protected GameObject m_panelRoot;
    protected Text m_textMessage;
    protected Text m_textPrice1;
    protected Text m_textPrice2;

    protected AskMessegeType m_msgType;
    protected MessageBlockType m_blockType;
    protected int m_price1;
    protected int m_price2;

    protected String m_message;
    private object m_data;    
    public string Message
    {
        get { return m_message; }
    }
    public object Data 
    {
        get { return m_data; }
    }
    private Dictionary<string, GameObject> allGameObjects;

    public ConfirmBoxViewModule()
    {

    }

    /// <summary>
    /// The callback runs before the dialog closes; OnClose then drops both callbacks.
    /// </summary>
    public void onButtonOkClicked()
    {
        if (m_delegateButtonOk != null)
        {
            m_delegateButtonOk(m_userData,Data);
        }

        CloseThisViewModule();
    }

    public void onButtonCancelClicked()
    {
        if (m_delegateButtonCancel != null)
        {
            m_delegateButtonCancel(m_userData, Data);
        }

        CloseThisViewModule();
    }

    public void showMessageBox(StringTF stringTF,AskMessegeType msgType,MessageBlockType blockType = MessageBlockType.Block,int price1 = 0,int price2 = 0,DelegateButtonOk delegateOk = null, DelegateButtonCancel delegateCancel = null, bool notForGame = false, object data = null)
    {
        m_message = GameLogic.GameLocalString.getStringFromStringTF(stringTF);
        m_userData = new ConfirmDelegateData();
        m_userData.MsgType = msgType;
        m_msgType = msgType;
        m_blockType = blockType;
        m_price1 = price1;
        m_price2 = price2;
        m_data = data;

        // A null callback argument leaves the current one in place. Since OnClose clears both,
        // after a close a null argument means no callback for that button.
        if (delegateOk != null)
        {
            m_delegateButtonOk = null;
            m_delegateButtonOk += delegateOk;
        }

        if (delegateCancel != null)
        {
            m_delegateButtonCancel = null;
            m_delegateButtonCancel += delegateCancel;
        }

        // notForGame opens the dialog at once and skips both the trust AI check and the socket
        // block.
        if (notForGame)
        {
            OpenThisViewModule();
            return;
        }

        // While the own player's TrustAiRunning is set, nothing is opened, so neither button
        // callback runs for this message.
        if (!GameUtil.getGameDataModule().getSelf().TrustAiRunning)
        {
            OpenThisViewModule();
            if (m_blockType == MessageBlockType.Block)//确认框打开时候阻止socket的消息分发
            {
                GameUtil.setSocketClientBlockReciveDispatch(true);
            }
        }
    }

    public override GameObject OnCreate()
    {
        // An existing root is reused; OnClose clears it, so the next creation after a close
        // instantiates a fresh prefab.
        if(m_panelRoot == null)
        {
            m_panelRoot = Instantiate(ResourcesManager.Load("UI/ConfirmBoxPanel", typeof(GameObject), true)) as GameObject;
        }

        allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonOk"], onButtonOkClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonCancel"], onButtonCancelClicked);

        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<Text>();
        m_textPrice1 = allGameObjects["PG_TextPrice1"].GetComponent<Text>();
        m_textPrice2 = allGameObjects["PG_TextPrice2"].GetComponent<Text>();
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_textMessage = null;
        m_delegateButtonOk = null;
        m_delegateButtonCancel = null;
        // Releases the socket block whenever the type is Block, matching the hold taken in
        // showMessageBox.
        if (m_blockType == MessageBlockType.Block)
        {
            GameUtil.setSocketClientBlockReciveDispatch(false);
        }
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ConfirmBoxViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.VerifyPhoneResult, this);
        eventSystem.subscribeEvent(EventId.ReturnPhoneBind, this);
        eventSystem.subscribeEvent(EventId.DisconnectToServerOk, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.VerifyPhoneResult:
                // Only a true verification result closes the dialog.
                bool result = (bool)eventObject.m_eventData;
                if (result)
                {
                    CloseThisViewModule();
                }
                break;
            case EventId.ReturnPhoneBind:
                CloseThisViewModule();
                break;
            case EventId.DisconnectToServerOk:
                CloseThisViewModule();
                break;
        }   
    }

    /// <summary>
    /// All six optional parts are hidden first, and each layout type turns back on only its own; a
    /// type not listed leaves them all hidden. For example, OnePrice shows OK, Cancel, the normal
    /// background and the first price moved to (0, 14). DoublePrice shows Cancel without OK, the
    /// small background and both prices.
    /// </summary>
    public override void OnRefresh()
    {
        m_textMessage.text = m_message;
        m_textPrice1.text = m_price1.ToString();
        m_textPrice2.text = m_price2.ToString();

        allGameObjects["PG_Price1Back"].SetActive(false);
        allGameObjects["PG_Price2Back"].SetActive(false);
        allGameObjects["PG_NormalBack"].SetActive(false);
        allGameObjects["PG_SmallBack"].SetActive(false);
        allGameObjects["PG_ButtonOk"].SetActive(false);
        allGameObjects["PG_ButtonCancel"].SetActive(false);
        switch (m_msgType)
        {
            case AskMessegeType.Normal:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_NormalBack"].SetActive(true);
                break;
            case AskMessegeType.OnePrice:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price1Back"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 14);
                break;
            case AskMessegeType.DoublePrice:
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_SmallBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price2Back"].SetActive(true);
                break;
            case AskMessegeType.OnePriceSmall:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_SmallBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price1Back"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 14); 
                break;
            // With a single button, that button is moved to (0, -60).
            case AskMessegeType.OnlyCancel:
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60); 
                break;
            case AskMessegeType.OnlyComfirm:
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonOk"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60); 
                break;
        }
    }

    public override void ClearAll()
    {
    }
}
