/*
 * Draws one chat record either as the player's own line or as the other side's line, chosen by
 * comparing the sender's id with the current account's id. Records that carry gift diamonds show a
 * gift button instead of text. OnRefresh rebuilds the texts and visibility from Data each time.
 * The two click handlers read the same Data, one to raise a user event and one to request gift
 * details and open the gift panel.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
namespace ViewModules.ViewCommon
{
    class ChatRecordItemPanel : RepeatViewItem
    {
        private GameObject m_objOtherMessage;
        private GameObject m_objOtherNickName;

        private GameObject m_objSelfMessage;
        private GameObject m_objSelfNickName;

        private GameObject m_objGiftInfoButton;

        public delegate void OnRepeatViewItemClick(int index, object data);
        public OnRepeatViewItemClick m_OnClick;

        public ChatRecordItemPanel()
        {
        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objOtherMessage = allGameObjects["PG_OtherMessageText"];
            m_objOtherNickName = allGameObjects["PG_OhterNickNameText"];

            m_objSelfMessage = allGameObjects["PG_SelfMessageText"];
            m_objSelfNickName = allGameObjects["PG_SelfNickNameText"];

            m_objGiftInfoButton = allGameObjects["PG_GiftInfoButton"];

            // Only the other side's nickname is clickable; the player's own nickname has no
            // handler.
            ViewTools.subscribeButtonEvent(m_objOtherNickName, OnOtherNickNameClicked);
            ViewTools.subscribeButtonEvent(m_objGiftInfoButton, OnGiftInfoButtonClicked);
        }

        protected override void OnRefresh()
        {
            // With no record set, the previous texts and visibility stay as they were.
            if (Data == null)
                return;

            var record = Data as ChatRecordInfo;

            bool isSelf = (record.SendUserId == GameUtil.getAccountDataModule().UserId);
            
            ChatDataModule chatDataModule = GameUtil.getChatDataModule();
            string senderNickNameShowText = string.Empty;
            // A title id above zero prefixes the name with the localized HonorayTitleId_ text in
            // brackets; id 5 reads the key HonorayTitleId_5.
            if(record.SenderHonorayTitleId > 0)
            {
                
                string HonorayName = GameLogic.GameLocalString.getStringWithoutFormat("HonorayTitleId_" + record.SenderHonorayTitleId);
                senderNickNameShowText = "<color=#911403>【" + HonorayName + "】</color>" + record.SenderNickName;
            }
            else
            {
                senderNickNameShowText = record.SenderNickName;
            }
            if (isSelf)
            {
                // Only the active side's texts are written. The other side's objects are hidden
                // just below.
                m_objSelfMessage.GetComponent<Text>().text = StringUtil.CutOff(record.MessageText, chatDataModule.CHAT_RECORD_LEN_LIMIT, "...");
                m_objSelfNickName.GetComponent<Text>().text = senderNickNameShowText;
            }
            else
            {
                m_objOtherMessage.GetComponent<Text>().text = StringUtil.CutOff(record.MessageText, chatDataModule.CHAT_RECORD_LEN_LIMIT, "...");
                m_objOtherNickName.GetComponent<Text>().text = senderNickNameShowText;
            }
            
            m_objOtherNickName.SetActive(!isSelf);
            m_objSelfNickName.SetActive(isSelf);

            // A gift record hides both message texts and shows the gift button instead. The
            // nickname visibility set above still applies.
            if (record.GiftTotalDiamond > 0)
            {
                m_objGiftInfoButton.SetActive(true);
                m_objOtherMessage.SetActive(false);
                m_objSelfMessage.SetActive(false);
            }
            else
            {
                m_objGiftInfoButton.SetActive(false);
                m_objOtherMessage.SetActive(!isSelf);
                m_objSelfMessage.SetActive(isSelf);
            }
        }

        protected override void OnSetData(object data)
        {

        }
        protected void OnOtherNickNameClicked()
        {
            var record = Data as ChatRecordInfo;
            // Raises event 32814 with the sender's user id.
            GameUtil.DispatchEvent(32814, record.SendUserId);
           
        }

        protected void OnGiftInfoButtonClicked()
        {
            var record = Data as ChatRecordInfo;
            // The gift request is sent and the record is handed to the gift panel before the panel
            // is opened, so the panel already holds the record when it appears.
            GameUtil.getChatDataModule().SendGetGiftRequest(record.ChatGroupIndex,record.RecordIndex);
            GiftDetailPanelViewModule giftDetailPanel = Singleton<ViewModuleManager>.getSingleton().getViewModule<GiftDetailPanelViewModule>(ViewModuleName.GiftDetailPanelViewModule);
            giftDetailPanel.SetChatRecordInfo(record);
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GiftDetailPanelViewModule);

        }
    }
}
