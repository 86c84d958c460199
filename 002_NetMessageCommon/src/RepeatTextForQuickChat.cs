/*
 * List item that shows a text label and a highlight image. The highlight starts hidden when the
 * item is created.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;
using ViewModules.ViewCommon;

class RepeatTextForQuickChat : RepeatViewItem
{
    Text m_textButton;
    GameObject m_ClickBackImg;

    /// <summary>
    /// The prefab must have children named "Text" and "PG_Clicked_BackImg", or the dictionary
    /// lookup throws. Only `showClickBackImg` turns the highlight on, and nothing in this class
    /// hides it again.
    /// </summary>
    protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
    {
        GameObject goText = allGameObjects["Text"];

        m_textButton = goText.GetComponent<Text>();

        m_ClickBackImg = allGameObjects["PG_Clicked_BackImg"];
        m_ClickBackImg.SetActive(false);
    }

    public void SetName(string name)
    {
        m_textButton.text = name;
    }

    public void showClickBackImg()
    {
        m_ClickBackImg.SetActive(true);
    }

    protected override void OnRefresh()
    {
    }


    protected override void OnSetData(object data)
    {
    }
}
