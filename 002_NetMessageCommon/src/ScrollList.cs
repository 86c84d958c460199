using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical list on a ScrollRect whose rows are copies of one row template. The list object
/// (ScrollRect, ScrollList) holds the content as its first child, and the content holds the row
/// template, inactive, as its first child. Each row object is made once (OnCreateListItem wraps it
/// and gives its user data) and kept for reuse; every rebind hands the rows in use to
/// OnRefreshListItem with their item index, and hides the rest.
/// </summary>
public class ScrollList : MonoBehaviour
{
    public delegate void CreateListItemFunc(GameObject rootGameObject, out object userData);
    public delegate void RefreshListItemFunc(ListItem listItem);
    /// <summary>
    /// isTopOrBottom is true past the top edge, false past the bottom; overCount is in rows.
    /// </summary>
    public delegate void TheEndOfListFunc(bool isTopOrBottom, int overCount);

    public class ListItem
    {
        public int Index;
        public object UserData;
        public GameObject GameObject;
    }

    public CreateListItemFunc OnCreateListItem;
    public RefreshListItemFunc OnRefreshListItem;
    public TheEndOfListFunc OnTheEndOfListFunc;

    private List<ListItem> m_listItems = new List<ListItem>();
    private int m_itemCount = 0;

    public ScrollRect ScrollRect
    {
        get { return GetComponent<ScrollRect>(); }
    }

    /// <summary>
    /// Setting it rebinds the rows, keeping the scroll position.
    /// </summary>
    public int ItemCount
    {
        get { return m_itemCount; }
        set
        {
            m_itemCount = value;
            forceRefreshAll();
        }
    }

    /// <summary>
    /// How many rows the view shows at once (at least one).
    /// </summary>
    public int MaxItemCount
    {
        get { return System.Math.Max(1, (int)(ViewHeight / RowHeight)); }
    }

    private Transform Content
    {
        get { return transform.GetChild(0); }
    }

    private GameObject Template
    {
        get { return Content.GetChild(0).gameObject; }
    }

    private float ViewHeight
    {
        get { return GetComponent<RectTransform>().rect.height; }
    }

    private float RowHeight
    {
        get { return Template.GetComponent<RectTransform>().rect.height; }
    }

    private float MaxScrollPosition
    {
        get { return System.Math.Max(0, m_itemCount * RowHeight - ViewHeight); }
    }

    public void forceRefreshAll()
    {
        while (m_listItems.Count < m_itemCount)
        {
            GameObject row = Object.Instantiate(Template);
            row.transform.SetParent(Content, false);
            ListItem listItem = new ListItem();
            listItem.GameObject = row;
            listItem.Index = m_listItems.Count;
            OnCreateListItem(row, out listItem.UserData);
            m_listItems.Add(listItem);
        }
        for (int i = 0; i < m_listItems.Count; i++)
        {
            ListItem listItem = m_listItems[i];
            listItem.GameObject.SetActive(i < m_itemCount);
            if (i < m_itemCount)
            {
                listItem.Index = i;
                listItem.GameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * RowHeight);
                OnRefreshListItem(listItem);
            }
        }
    }

    /// <summary>
    /// Scrolls the content to that distance from the top. A position past an edge stops at the edge
    /// and tells OnTheEndOfListFunc how many rows it went over.
    /// </summary>
    public void setScrollContentPosition(float position)
    {
        float maxPosition = MaxScrollPosition;
        if ((position < 0 || position > maxPosition) && OnTheEndOfListFunc != null)
        {
            float over = position < 0 ? -position : position - maxPosition;
            OnTheEndOfListFunc(position < 0, (int)System.Math.Ceiling(over / RowHeight));
        }
        Content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, System.Math.Min(System.Math.Max(position, 0), maxPosition));
    }

    public void SetScrollContentToEnd()
    {
        setScrollContentPosition(MaxScrollPosition);
    }
}
