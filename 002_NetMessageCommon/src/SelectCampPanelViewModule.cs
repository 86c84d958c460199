/*
 * Asks the player to pick one of three camps for a strategy and sends the choice to the server as
 * a CGSelectCamp message. showSelectCampPanel opens the view only when the local player's
 * TrustAiRunning flag is off; it stores the strategy id, blocks socket receive dispatch and fires
 * the select-camp trigger. OnClose lifts the block, so incoming messages wait until the view is
 * gone. OnRefresh titles the panel from the strategy id, and game over, round reset and action
 * events close it.
 */
using GameLogic;
using NetMessageCommon;
using UnityEngine;
using ViewModules;
using UnityEngine.UI;


//选择阵营界面
public class SelectCampPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot = null;
    protected GameObject m_buttonCampsWei = null;
    protected GameObject m_buttonCampsShu = null;
    protected GameObject m_buttonCampsWu = null;

    protected GameObject m_promptText = null;

    protected GameObject m_Title_ZZ = null;
	protected GameObject m_Title_JZ = null;
	protected GameObject m_Title_FJ = null;

    /// <summary>
    /// Strategy whose name fills the prompt; its id also picks which title object is shown.
    /// </summary>
    protected int m_StrategyId = 0;

	public virtual void onButtonWei()
	{
	    selectCampButton(CampType.Wei);
	}

	public virtual void onButtonShu()
	{
	    selectCampButton(CampType.Shu);
	}

	public virtual void onButtonWu()
	{
	    selectCampButton(CampType.Wu);
	}

    public void showSelectCampPanel(int StrategyId)
    {
        if(false == GameUtil.getGameDataModule().getSelf().TrustAiRunning)
        {
            
			m_StrategyId = StrategyId;
			OpenThisViewModule();

			// Stays blocked until OnClose, whether the view closes from a camp button or from an
			// event.
			GameUtil.setSocketClientBlockReciveDispatch(true);

			Singleton<TriggerHandlerManager>.getSingleton().Trigger(TriggerType.TriggerTypeSelectCamp);
        }
    }

    public void selectCampButton(CampType campType)
    {
        CGSelectCamp selectCamp = new CGSelectCamp();
        selectCamp.campSelected = campType;
        GameUtil.sendMessage(selectCamp);
        // Closing after sending runs OnClose, which re-enables receive dispatch.
        this.CloseThisViewModule();
    }

	//接口方法实现
	public override GameObject OnCreate()
	{
		// Reuses the root if still set; OnClose clears it, so a later open instantiates a new
		// panel.
		if(null == m_panelRoot)
		{
			m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/SelectCampPanel", typeof(GameObject)) as GameObject) as GameObject;
		}
		var allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
		m_buttonCampsWei = allGameObjects["PG_CampButtonWei"];
		m_buttonCampsShu = allGameObjects["PG_CampButtonShu"];
		m_buttonCampsWu = allGameObjects["PG_CampButtonWu"];

        m_promptText = allGameObjects["PG_TextMesssage"];
        m_Title_ZZ = allGameObjects["PG_Strategy_ZZ"];
        m_Title_JZ = allGameObjects["PG_Strategy_JZ"];
		m_Title_FJ = allGameObjects["PG_Strategy_FJ"];

		ViewTools.subscribeButtonEvent(m_buttonCampsWei, onButtonWei);
		ViewTools.subscribeButtonEvent(m_buttonCampsShu, onButtonShu);
		ViewTools.subscribeButtonEvent(m_buttonCampsWu, onButtonWu);

		return m_panelRoot;
	}

	public override void OnOpen()
	{
		this.Refresh();
	}

	public override void OnClose()
	{
		m_panelRoot = null;
		m_buttonCampsWei = null;
		m_buttonCampsShu = null;
		m_buttonCampsWu = null;



		GameUtil.setSocketClientBlockReciveDispatch(false);
	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.SelectCampPanelViewModule;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventId.EventId_GameOver, this);
		eventSystem.subscribeEvent(EventId.EventId_ResetRound, this);
        eventSystem.subscribeEvent(EventId.EventId_DoAction, this);
	}

	public override void OnHandleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
			case EventId.EventId_GameOver:
				var onlyClearStageRes = (bool)eventObject.m_eventData;
				if (onlyClearStageRes)
				{
					CloseThisViewModule();
				}
				break;
			case EventId.EventId_ResetRound:
				CloseThisViewModule();
				break;
            case EventId.EventId_DoAction:
                CloseThisViewModule();
                break;
		}
	}

	public override void OnRefresh()
	{

        // All titles are hidden first so only the one matching this strategy id remains.
        m_Title_ZZ.SetActive(false);
        m_Title_JZ.SetActive(false);
		m_Title_FJ.SetActive(false);


		var StrategyName = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(m_StrategyId).Name;
		StringTF stringTFMessage = GameLocalString.getStringTF("WhichCampWantToSelect", StrategyName);
		string message = GameLocalString.getStringFromStringTF(stringTFMessage);
		// Only ids 6, 16 and 9 set the prompt text and a title; any other id leaves the prompt as
		// it was and every title hidden.
		switch (m_StrategyId)
		{
		case 6:
			m_promptText.GetComponent<Text>().text = message;
			m_Title_ZZ.SetActive(true);
			break;
		case 16:
			m_promptText.GetComponent<Text>().text = message;
			m_Title_JZ.SetActive(true);
			break;
		case 9:
			m_promptText.GetComponent<Text>().text = message;
			m_Title_FJ.SetActive(true);
			break;

		}

	}

	public override void ClearAll()
	{
        
	}
}
