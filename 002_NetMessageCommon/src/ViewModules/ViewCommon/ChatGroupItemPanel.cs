/*
 * Fills one chat group row with the group's name, its most recent message and that message's time,
 * all read from the chat data module when data is set. OnSetData does all the work and OnRefresh
 * is empty. GetLastChatMessageText supplies the newest record stored under the group's index.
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
    class ChatGroupItemPanel : RepeatViewItem
    {
        private GameObject m_GroupTitle;
        private GameObject m_RecentMsgTime;
        private GameObject m_RecentMsg;

        public delegate void OnRepeatViewItemClick(int index, object data);
        public OnRepeatViewItemClick m_OnClick;

        public ChatGroupItemPanel()
        {
        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_GroupTitle = allGameObjects["PG_GroupTitleText"];
            m_RecentMsgTime = allGameObjects["PG_RecentMsgTime"];
            m_RecentMsg = allGameObjects["PG_RecentMsg"];
        }

        protected override void OnRefresh()
        {
        }

        protected override void OnSetData(object data)
        {
            ChatDataModule chatDataModule = GameUtil.getChatDataModule();
            Text groupTitleText = m_GroupTitle.GetComponent<Text>(); 
            groupTitleText.text = string.Empty;
            ChatGroupInfo chatGroupInfo = data as ChatGroupInfo;

            //先设置小组名称
            groupTitleText.text = "【"+GameUtil.getChatDataModule().getGroupNameShowText(chatGroupInfo)+"】";
            // The name is wrapped in 【】 before cutting, so the brackets count toward
            // CHAT_GROUP_NAME_LEN_LIMIT.
            groupTitleText.text = StringUtil.CutOff(groupTitleText.text, chatDataModule.CHAT_GROUP_NAME_LEN_LIMIT, "...");

            //再设置该小组的最近聊天记录
            ChatRecordInfo chatRecordInfo = GetLastChatMessageText(chatGroupInfo);
            if (chatRecordInfo != null)
            {
                string connect = " ： ";
                // The message gets the record limit minus the nickname length and the separator
                // length. With a limit of 20, a 4-character nickname and the 3-character
                // separator, CutOff receives 13.
                string sendMessage = StringUtil.CutOff(chatRecordInfo.MessageText, chatDataModule.CHAT_RECORD_LEN_LIMIT - chatRecordInfo.SenderNickName.Length - connect.Length, "...");
                m_RecentMsg.GetComponent<Text>().text = "<color=#911403>"+chatRecordInfo.SenderNickName+"</color>" + connect + sendMessage;

                System.DateTime date = TimeUtil.StringToDateTime(chatRecordInfo.SendTime);
                // The send time string is parsed by TimeUtil and shown as month, day and
                // hours:minutes.
                m_RecentMsgTime.GetComponent<Text>().text =  string.Format("{0:MM月dd日 HH:mm}", date);
            }
            else
            {
                // When the group has no record, the localized DonotHaveChatMsg text is shown and
                // the time is blanked.
                m_RecentMsg.GetComponent<Text>().text = GameUtil.GetLocalString("DonotHaveChatMsg");
                m_RecentMsgTime.GetComponent<Text>().text = string.Empty;
            }


        }

        /// <summary>
        /// Returns the last record stored for the group's index. Returns null when the index has no
        /// entry or its list is empty.
        /// </summary>
        private ChatRecordInfo GetLastChatMessageText(ChatGroupInfo info)
        {
            if (GameUtil.getChatDataModule().GroupChatRecordInfos.ContainsKey(info.GroupIndex))
            {
                var infos = GameUtil.getChatDataModule().GroupChatRecordInfos[info.GroupIndex];
                if (infos.Count > 0)
                {
                    ChatRecordInfo messageInfo = infos[infos.Count - 1];
                    return messageInfo;
                }
            }
            return null;
        }
    }
}
