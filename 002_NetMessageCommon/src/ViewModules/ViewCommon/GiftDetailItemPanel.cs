/*
 * Shows one gift record row: a user's nickname and a count. SetGiftInfo takes the nickname from
 * the account module's cache. When the user isn't cached, it shows a placeholder and requests that
 * account's info. SetGiftInfo only stores values, so the labels change on the next OnRefresh.
 */
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using UnityEngine;

namespace ViewModules.ViewCommon
{
    class GiftDetailItemPanel : RepeatViewItem
    {
        private GameObject m_objGetCount;
        private GameObject m_objNickName;
        private string m_nickName;
        private int m_getCount;
        public delegate void OnRepeatViewItemClick(int index,object data);
        public OnRepeatViewItemClick m_OnClick;
   
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objGetCount = allGameObjects["PG_CountText"];
            m_objNickName = allGameObjects["PG_NickNameText"];
        }
        
        protected override void OnRefresh()
        {
            // Without Data the labels stay unchanged. With Data, the labels are written from the
            // fields set by SetGiftInfo, not from the ChatRecordInfo.
            if (Data == null)
                return;
            ChatRecordInfo info = Data as ChatRecordInfo;
            bool isOwnerId = (info.SendUserId ==GameUtil.getAccountDataModule().UserId);
			ChatDataModule instance = GameUtil.getChatDataModule();
           
            m_objGetCount.GetComponent<Text>().text = m_getCount.ToString();
			m_objNickName.GetComponent<Text>().text = m_nickName;
        }
        
        protected override void OnSetData(object data)
        {
            
        }

        public void SetGiftInfo(long userId,int getCount)
        {
            AccountInfoForPublish LocalUser = GameUtil.getAccountDataModule().GetAccountInfoForPublish(userId);
            if(LocalUser != null)
            {
                m_nickName = LocalUser.nickName;
            }
            else
            {
                // The placeholder stays until a later SetGiftInfo call finds the user cached. The
                // request list holds only this one id.
                m_nickName = "Searching...";
                List<long> ids = new List<long>();
                ids.Add(userId);
                GameUtil.getAccountDataModule().SendRequestAccountInfos(ids);
            }
            m_getCount = getCount;
        }

        
    }
}
