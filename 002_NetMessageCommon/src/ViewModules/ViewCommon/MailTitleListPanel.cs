/*
 * Shows one mail title taken from Data, which must be a string, plus a new-mail mark driven by
 * m_isNew. setIsNewMail stores the flag and calls Refresh at once, so the mark updates without
 * waiting for the list to refresh.
 */
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using UnityEngine;

namespace ViewModules.ViewCommon
{
    class MailTitleListPanel : RepeatViewItem
    {
        private GameObject m_MailTitleText;
        private GameObject m_NewMailMark;
        public bool m_isNew;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_MailTitleText = allGameObjects["PG_MailTitleText"];
            m_NewMailMark = allGameObjects["PG_NewMailMark"];
            // Every item starts as not new until setIsNewMail says otherwise.
            m_isNew = false;
        }

        protected override void OnRefresh()
        {
            m_MailTitleText.GetComponent<Text>().text = (string)Data;
            if (m_isNew)
            {
                m_NewMailMark.SetActive(true);
            }
            else
            {
                m_NewMailMark.SetActive(false);
            }
        }

        public void setIsNewMail(bool isNewMail)
        {
            m_isNew = isNewMail;
            Refresh();
        }

        protected override void OnSetData(object data)
        {

        }
    }
}
