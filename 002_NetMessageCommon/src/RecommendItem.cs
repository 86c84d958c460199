using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A badge object that is shown while RecommendDataModule has its type enabled, with the count in
/// its text when the badge has one; it follows RECOMMEND_STATE until destory.
/// </summary>
public class RecommendItem : EventObserver
{
    private GameObject m_gameObject;
    private RecommendType m_type;

    public RecommendItem(GameObject gameObject, RecommendType type)
    {
        m_gameObject = gameObject;
        m_type = type;
        Singleton<EventSystem>.getSingleton().subscribeEvent(EventId.RECOMMEND_STATE, this);
        Refresh();
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        if (eventObject.m_eventId == EventId.RECOMMEND_STATE && (RecommendType)eventObject.m_eventData == m_type)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        RecommendDataModule recommendDataModule = Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule);
        m_gameObject.SetActive(recommendDataModule.IsEnable(m_type));
        Text text = m_gameObject.GetComponentInChildren<Text>(true);
        if (text != null)
        {
            int count = recommendDataModule.GetCount(m_type);
            text.text = count > 0 ? count.ToString() : string.Empty;
        }
    }

    public void destory()
    {
        Singleton<EventSystem>.getSingleton().unsubscribeEvent(EventId.RECOMMEND_STATE, this);
        m_gameObject = null;
    }
}
