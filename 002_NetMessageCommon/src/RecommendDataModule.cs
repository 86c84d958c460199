/*
 * Records which recommendation types are on, each with an optional count, and announces every
 * change. SetEnable adds, updates or removes the entry for a type and then dispatches
 * RECOMMEND_STATE with that type. IsEnable and GetCount read the same list by linear search. The
 * module subscribes to no events and its handler is empty, so state changes only through direct
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecommendInfo
{
    public RecommendType type;
    public int count;
}

public class RecommendDataModule : DataModule
{
    /// <summary>
    /// Holds at most one entry per type, as long as the list is changed only through SetEnable.
    /// </summary>
    public List<RecommendInfo> m_recommendTypeEnableList = new List<RecommendInfo>();

    public override string OnGetModuleName()
    {
        return DataModuleName.RecommendDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public void SetEnable(RecommendType type, bool enable, int count = -1)
    {
        int index = -1; 
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                index = i;
                break;
            }
        }

        // Enabling a type that is already present only overwrites its count; disabling an absent
        // type changes nothing.
        if (enable)
        {
            if (index == -1)
            {
                RecommendInfo recommendInfo = new RecommendInfo();
                recommendInfo.type = type;
                recommendInfo.count = count;
                m_recommendTypeEnableList.Add(recommendInfo);
            }
            else
            {
                RecommendInfo recommendInfo = m_recommendTypeEnableList[index];
                recommendInfo.count = count;
            }
        }
        else
        {
            if (index != -1)
            {
                m_recommendTypeEnableList.RemoveAt(index);
            }
        }
        // Dispatched on every call, even when the list did not change.
        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(EventId.RECOMMEND_STATE,type));
    }

    public bool IsEnable(RecommendType type)
    {
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                return true;
            }
        }
        return false;
    }

    public int GetCount(RecommendType type)
    {
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                return m_recommendTypeEnableList[i].count;
            }
        }
        // Returns -1 both for an absent type and for a type enabled with the default count, so
        // IsEnable is needed to tell the two apart.
        return -1;
    }

    public override void OnHandleEvent(EventObject eventObject)
    {

    }
}
