using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

public class GiftMoneyInputPanelViewModule : ViewModule
{
    Dictionary<string, GameObject> allGameObjects;

    protected GameObject m_OK_btn;
    protected GameObject m_BackBtn;
    protected GameObject m_totalDiamondInput;
    protected GameObject m_countInput;

    private int m_groupIndex = -1;

    private int m_totalDiamond;
    private int m_count;


    public GiftMoneyInputPanelViewModule()
    {
    }

    #region Getter

    public int GroupIndex
    {
        get
        {
            return m_groupIndex;
        }
    }


    public int TotalDiamond
    {
        get
        {
            return m_totalDiamond;
        }
    }


    public int Count
    {
        get
        {
            return m_count;
        }
    }


    #endregion


    public override string OnGetModuleName()
    {
        return ViewModuleName.GiftMoneyInputPanelViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }


    public override void OnHandleEvent(EventObject eventObject)
    {
    }


    public override GameObject OnCreate()
    {
        var prefab = ResourcesManager.Load("UI/GiftMoneyInputPanel", typeof (GameObject)) as GameObject;
        var inst =
        #if UNITY_5_4 || UNITY_5_5 || UNITY_5_6 || UNITY_5_2
            Object.Instantiate(prefab) as GameObject;
        #else
            Object.Instantiate( prefab ) as GameObject;
        #endif

        allGameObjects = ViewTools.collectAllGameObjects(inst);

        m_OK_btn = allGameObjects["PG_OKBtn"];
        m_totalDiamondInput = allGameObjects["PG_TotalDiamondInputBox"];
        m_countInput = allGameObjects["PG_CountInputBox"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];

        ViewTools.subscribeButtonEvent(m_BackBtn, onReturnButtonClick, true);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], onReturnButtonClick, true);
        ViewTools.subscribeButtonEvent(m_OK_btn, onOKBtnClicked, true);

        return inst;
    }


    public override void OnOpen()
    {
        m_totalDiamondInput.GetComponent<InputField>().enabled = true;
        m_totalDiamondInput.GetComponent<InputField>().text = string.Empty;
        m_countInput.GetComponent<InputField>().enabled = true;
        m_countInput.GetComponent<InputField>().text = string.Empty;

        this.Refresh();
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
        string str;
        GameUtil.PlaySound("UI/U02_anniu");
        if (m_totalDiamondInput.GetComponent<InputField>().text.Length <= 0)
        {
            str = GameUtil.GetLocalString("GiftMoneyMustInputTotalDiamond");
            GameUtil.showPromptForSystemMessage(str);
            return;
        }

        if (m_countInput.GetComponent<InputField>().text.Length <= 0)
        {
            str = GameUtil.GetLocalString("GiftMoneyMustInputCount");
            GameUtil.showPromptForSystemMessage(str);
            return;
        }

        m_totalDiamond = int.Parse(m_totalDiamondInput.GetComponent<InputField>().text);
        m_count = int.Parse(m_countInput.GetComponent<InputField>().text);

        if (m_totalDiamond < 1)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("GiftMoneyTotalDiamondMustMoreThanOne"));
            return;
        }

        if (m_count < 1)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("GiftMoneyCountMustMoreThanOne"));
            return;
        }

        if (m_totalDiamond < m_count)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("GiftMoneyPerPackageMustMoreThanOne"));
            return;
        }

        if (m_totalDiamond > GameUtil.getAccountDataModule().Diamond)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("GiftMoneyOverOwn"));
            return;
        }

        CloseThisViewModule();

        var giftMoneyView = Singleton<ViewModuleManager>.getSingleton().getViewModule<GiftMoneyInputPanelViewModule>(ViewModuleName.GiftMoneyInputPanelViewModule);
        GameUtil.getChatDataModule().SendChat(string.Empty, GroupIndex, giftMoneyView.TotalDiamond, giftMoneyView.Count);
        giftMoneyView.ClearInput();
    }
    #region Setter

    public void SetChatGroupIndex(int groupIndex)
    {
        m_groupIndex = groupIndex;
    }

    public void ClearInput()
    {
        m_totalDiamond = 0;
        m_count = 0;
    }

    #endregion
}
