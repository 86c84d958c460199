/*
 * List item for one relation entry. It shows the other user's nickname and, for pending requests,
 * agree and disagree buttons. Each button sends a reply through the account data module, carrying
 * that entry's user id and a true or false answer.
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

namespace ViewModules.ViewCommon
{
    class RelationShipItemPanel : RepeatViewItem
    {
        public delegate void OnRepeatViewItemClick(int index, object data);

        NetMessageCommon.RelationInfo m_info;
        private GameObject m_NickName;
        protected GameObject m_gameObjectAgreeButton;
        protected GameObject m_gameObjectDisagreeButton;

        public RelationShipItemPanel.OnRepeatViewItemClick m_OnClick;

        /// <summary>
        /// The prefab must have children named "PG_NickNameText", "PG_AgreeButton" and
        /// "PG_DisagreeButton", or the dictionary lookup throws. The button handlers are subscribed
        /// once, here.
        /// </summary>
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_NickName = allGameObjects["PG_NickNameText"];
            m_gameObjectAgreeButton = allGameObjects["PG_AgreeButton"];
            m_gameObjectDisagreeButton = allGameObjects["PG_DisagreeButton"];

            ViewTools.subscribeButtonEvent(m_gameObjectAgreeButton, OnAgreeButtonClicked);
            ViewTools.subscribeButtonEvent(m_gameObjectDisagreeButton, OnDisagreeButtonClicked);
        }

       

        protected override void OnRefresh()
        {
        }


        /// <summary>
        /// The base `Create` does not call this, so the nickname and buttons are set only once
        /// `SetData` runs. Data is cast with `as`, so anything other than a `RelationInfo` leaves
        /// `m_info` null and the next line throws. The `Applicative` type appends a localized
        /// suffix to the name and shows both buttons. Every other type hides them.
        /// </summary>
        protected override void OnSetData(object data)
        {
            Text textNickname = m_NickName.GetComponent<Text>();
            m_info = data as RelationInfo;
            textNickname.text = m_info.RelationUserNickName;

            if (m_info.RelationType == RelationType.Applicative)
            {
                textNickname.text += GameLocalString.getStringWithoutFormat("RelationShipRequestAdd");
                m_gameObjectAgreeButton.SetActive(true);
                m_gameObjectDisagreeButton.SetActive(true);
            }
            else
            {
                m_gameObjectAgreeButton.SetActive(false);
                m_gameObjectDisagreeButton.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the `m_info` stored by the latest `SetData`. It is null if `SetData` has not run
        /// yet.
        /// </summary>
        public void OnAgreeButtonClicked()
        {
            AccountDataModule accountData = GameUtil.getAccountDataModule();

            accountData.SendAddRelationInfoResponse(m_info.RelationUserId, true);
        }

        public void OnDisagreeButtonClicked()
        {
            AccountDataModule accountData = GameUtil.getAccountDataModule();

            accountData.SendAddRelationInfoResponse(m_info.RelationUserId, false);
        }
    }
}
