/*
 * Shows a panel listing the cards the local player has captured, and lets one of them be picked
 * again. showDiscardCapture and OnOpen both do nothing while the player's AI trust is running.
 * OnCreate loads the prefab and finds the card group, and OnRefresh rebuilds one
 * CardInCapturePanel per captured card under that group. Clicking a card dispatches
 * HistoryReCaptureCard with the card's TransferId and closes the panel. A DiscardCapture_Close
 * event also closes it, but only when its data is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameLogic;
using ViewModules.ViewCommon;

/// <summary>
/// 放弃抓对时显示的界面
/// </summary>
public class DiscardCapturePanelViewModule : ViewModule
{
    /// <summary>
    /// Parent object for the card items. It is set in OnCreate and nulled in OnClose, so OnRefresh
    /// only works between those two calls.
    /// </summary>
    private GameObject m_objCardGroup;

	/// <summary>
	/// Card items that are currently on screen. ClearAll destroys and empties them, so a refresh
	/// never leaves duplicates behind.
	/// </summary>
	private List<CardInCapturePanel> m_cardItemList = new List<CardInCapturePanel>();

	public DiscardCapturePanelViewModule()
	{

	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.DiscardCapturePanelViewModule;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventId.DiscardCapture_Close, this);
    }

	public override void OnHandleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
			case EventId.DiscardCapture_Close:
				// The event data is unboxed as a bool, so it must be a boxed bool. A null or
				// another type makes this line throw.
				bool needNotify = (bool)eventObject.m_eventData;
				if (needNotify)
				{
					CloseThisViewModule();
				}
				break;
		}
	}

	public void showDiscardCapture()
	{
		if (GameUtil.getGameDataModule().getSelf().TrustAiRunning == false)
		{
			OpenThisViewModule();
		}
	}

    public override GameObject OnCreate()
    {
        Object loadedObject = ResourcesManager.Load("UI/DiscardCapturePanel", typeof(GameObject), true);
        GameObject newObject = (GameObject)GameObject.Instantiate(loadedObject);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(newObject);

        m_objCardGroup = allGameObjects["PG_CardGroup"];

        return newObject;
    }

    public override void OnOpen()
    {
		if (GameUtil.getGameDataModule().getSelf().TrustAiRunning == false)
		{
			Refresh();
		}
    }

    public override void OnClose()
    {
	    m_objCardGroup = null;

    }

	public override void OnRefresh()
    {
		// Old items are removed first, so calling refresh again replaces the list instead of
		// adding to it.
		ClearAll();

        Player self = GameUtil.getGameDataModule().getSelf();

        List<Card> capturedCards = self.CardsCapture;
	    Object loadedObject = ResourcesManager.Load("UI/Component/CardInCapturePanel", typeof (GameObject), true);
	    // Items are created from the last captured card back to the first. With three cards, items
	    // are created for indices 2, 1 and 0, and each keeps its own list index as its click
	    // index.
	    for (int i = capturedCards.Count - 1; i >= 0; i--)
	    {
		    CardInCapturePanel cardInstance = new CardInCapturePanel();
		    cardInstance.Create(m_objCardGroup, loadedObject, i, onCardItemClicked, capturedCards[i]);
		    cardInstance.SetData(capturedCards[i]);
		    m_cardItemList.Add(cardInstance);
	    }
    }

	public override void ClearAll()
	{
		foreach (CardInCapturePanel cardItem in m_cardItemList)
		{
			cardItem.Destory();
		}
		m_cardItemList.Clear();
    }

	/// <summary>
	/// 点击历史记录的卡牌，发事件给牌桌，把这张牌重新摆过来
	/// </summary>
	public void onCardItemClicked(int index, object data)
	{
		// data is the Card that was handed to Create. The as-cast gives null for any other type,
		// and then reading TransferId throws.
		Card card = data as Card;
		LogUtil.Info("click CardInCapturePanel. index = " + index);
		GameUtil.DispatchEvent(EventId.HistoryReCaptureCard, card.TransferId);
		CloseThisViewModule();
	}
}
