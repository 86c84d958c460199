/*
 * Keeps the client's chat state, made of the list of chat groups and the chat records received for
 * each group, up to date from server events, and sends chat requests over a socket client.
 * OnHandleEvent is where incoming data enters. Group updates are merged by GroupIndex and record
 * updates are upserted by RecordIndex, and both paths re-sort so the world group stays first and
 * the other groups follow by latest activity. The Send methods build request messages and hand
 * them to a socket client, which LoadTestUnitId takes either from the game or from a load-test
 * unit. Group data is present only after a GCUpdateChatGroup event, which InitChatGroupInfo
 * requests.
 */
using UnityEngine;
using System.Collections.Generic;
using NetMessageCommon;

public class ChatDataModule : DataModule,Module,EventObserver {
    public readonly int CHAT_RECORD_LEN_LIMIT = 60;
    public readonly int CHAT_GROUP_NAME_LEN_LIMIT = 25;
    public readonly int CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT = 30;

    /// <summary>
    /// -1 selects the game's own socket client and account module; any other value is used as a
    /// load-test unit id by the two private properties below.
    /// </summary>
    private int m_loadTestUnitId = -1;
    private List<ChatGroupInfo> m_chatGroupInfos = new List<ChatGroupInfo>();
    /// <summary>
    /// Becomes true on the first GCUpdateChatGroup event and is never cleared here, so
    /// InitChatGroupInfo stops requesting groups after that.
    /// </summary>
    private bool m_hasInitChatGroupInfo = false;

    ///<summary>
    /// key=chatGroupIndex,value=记录，时间顺序排好
    private Dictionary<int, List<ChatRecordInfo>> m_groupChatRecordInfos = new Dictionary<int, List<ChatRecordInfo>>();
    public ChatDataModule() {
    }

    /// <summary>
    /// Resolved on every access rather than cached, so changing LoadTestUnitId redirects all later
    /// sends.
    /// </summary>
    private SocketClient SocketClient{
        get{
            if(LoadTestUnitId == -1)
            {
                SocketClient socketClient = GameUtil.GetSocketClient();
                return socketClient;
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
        }
    }

    /// <summary>
    /// Follows the same -1 rule as SocketClient.
    /// </summary>
    private AccountDataModule AccountDataModule{
        get{
            if(LoadTestUnitId == -1)
            {
                return GameUtil.getAccountDataModule();   
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetAccountDataModule() ;
        }
    }

    public int LoadTestUnitId{
        get{
            return m_loadTestUnitId;
        }
        set{
            m_loadTestUnitId = value;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy; SortChatGroup and the event handlers reorder it in place,
    /// so callers holding it see those changes.
    /// </summary>
    public List<ChatGroupInfo> ChatGroupInfos{
        get{
            return m_chatGroupInfos;
        }
    }

    public bool HasInitChatGroupInfo{
        get{
            return m_hasInitChatGroupInfo;
        }
    }

    public Dictionary<int, List<ChatRecordInfo>> GroupChatRecordInfos{
        get{
            return m_groupChatRecordInfos;
        }
    }

    public override string OnGetModuleName()
    {    
        return DataModuleName.ChatDataModule;
    }
             
    /// <summary>
    /// OnHandleEvent's switch handles just these three ids.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {

        eventSystem.subscribeEvent( EventId.GCNewChatGroup, this);
        eventSystem.subscribeEvent( EventId.GCUpdateChatGroup, this);        
        eventSystem.subscribeEvent( EventId.GCUpdateChatRecord, this);        
    }
    
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch( eventId )
        {
        case EventId.GCNewChatGroup:
            GCNewChatGroup newChatGroup = eventObject.m_eventData as GCNewChatGroup;
            // Only a failure is acted on, by showing the server's reason; a success changes no
            // state in this handler.
            if( !newChatGroup.result)
            {
                GameUtil.showPromptForSystemMessage(newChatGroup.failReason);
            }
            break;
        case EventId.GCUpdateChatGroup:
            // Set before the merge, so the flag is true even when the update carries no groups.
            m_hasInitChatGroupInfo = true;
            GCUpdateChatGroup updateChatGroup = eventObject.m_eventData as GCUpdateChatGroup;
            foreach(ChatGroupInfo o in updateChatGroup.chatGroupInfos)
            {
                // Merge by GroupIndex: an existing entry is replaced by the incoming object and
                // moved to the end of the list, and a new one is appended; SortChatGroup
                // afterwards restores the order.
                ChatGroupInfo foundInfo = m_chatGroupInfos.Find((p)=>{
                    return p.GroupIndex == o.GroupIndex;
                });
                if(foundInfo != null)
                {
                    m_chatGroupInfos.Remove(foundInfo);
                    m_chatGroupInfos.Add(o);
                }
                else{
                    m_chatGroupInfos.Add(o);
                }
            }
            // Runs after the merge loop and adds each group's latest record to the record store,
            // without sorting that group's records.
            foreach(ChatGroupInfo info in updateChatGroup.chatGroupInfos)
            {
                if(info.lastChatRecordInfo != null)
                {
                    AddChatRecord(info.lastChatRecordInfo);
                }
            }
            SortChatGroup();
            
            break;
        case EventId.GCUpdateChatRecord:
            GCUpdateChatRecord updateChatRecord = eventObject.m_eventData as GCUpdateChatRecord;
            foreach(ChatRecordInfo recordInfo in updateChatRecord.chatRecordInfos)
            {
                AddChatRecord(recordInfo);   
            }
            // Only the group of the first record is re-sorted and has its latest record refreshed,
            // so the batch is handled as if it belonged to one group.
            if(updateChatRecord.chatRecordInfos.Count >0)
            {   
                int chatGroupIndex = updateChatRecord.chatRecordInfos[0].ChatGroupIndex;
                SortChatRecords(chatGroupIndex);

                // Can be null if records arrive for a group not in the list; the group is then
                // left for a later group update.
                ChatGroupInfo chatGroup = GetChatGroup(chatGroupIndex);
                if(chatGroup != null)
                {
                    // The highest RecordIndex held for the group becomes the group's latest.
                    List<ChatRecordInfo> groupRecords = m_groupChatRecordInfos[chatGroupIndex];
                    chatGroup.lastChatRecordInfo = groupRecords[groupRecords.Count-1];
                    SortChatGroup();
                }
    
            }
            break;
        }
    }
    /// <summary>
    /// Upsert keyed by ChatGroupIndex, then RecordIndex: a record with a RecordIndex already held
    /// replaces it in place, and any other record is appended at the end. The list is ordered only
    /// after SortChatRecords runs; with records 4 and 7 held, adding 5 gives 4, 7, 5 until sorted.
    /// </summary>
    private void AddChatRecord(ChatRecordInfo info)
    {
        List<ChatRecordInfo> chatRecords;
        if(!m_groupChatRecordInfos.ContainsKey(info.ChatGroupIndex))
        {
            chatRecords = new List<ChatRecordInfo>();
            m_groupChatRecordInfos.Add(info.ChatGroupIndex, chatRecords);
        }
        else
        {   
            chatRecords = m_groupChatRecordInfos[info.ChatGroupIndex];
        }
        int findIndex = chatRecords.FindIndex((p)=>{
            return p.RecordIndex == info.RecordIndex;
        });
        if(findIndex == -1)
        {
            chatRecords.Add(info);       
        }
        else{
            chatRecords[findIndex] = info;
        }
    }

    /// <summary>
    /// Puts the world group at index 0 if there is one, then orders the rest newest first by
    /// activity time. A group's activity time is its last record's SendTime, or its CreateTime when
    /// it has no last record.
    /// </summary>
    private void SortChatGroup()
    {
        ChatGroupInfo worldCGInfo = ChatGroupInfos.Find((p)=>{
            return p.ChatGroupType == ChatGroupType.WorldChatGroup;
        });
        if(worldCGInfo != null)
        {
            ChatGroupInfos.Remove(worldCGInfo);
            ChatGroupInfos.Insert(0,worldCGInfo);   
        }
        bool isChanged = false;
        // Exchange sort starting at 1, so slot 0 is never moved; with fewer than three groups the
        // outer loop does not run. Example with times 5, 9, 7 in slots 1 to 3: i=1 swaps 5 and 9,
        // then keeps 9 before 7; i=2 swaps 5 and 7, giving 9, 7, 5.
        for(int i=1;i<ChatGroupInfos.Count-1;i++)
        {
            for(int j=i+1;j<ChatGroupInfos.Count;j++)
            {
                ChatGroupInfo cgInfo1 = ChatGroupInfos[i];
                ChatGroupInfo cgInfo2 = ChatGroupInfos[j];
                bool isToExchange = false;
                if(cgInfo1.lastChatRecordInfo != null && cgInfo2.lastChatRecordInfo != null)
                {
                    if(cgInfo1.lastChatRecordInfo.SendTime.CompareTo(cgInfo2.lastChatRecordInfo.SendTime) < 0)
                    {
                        isToExchange = true;
                    }
                }
                else if(cgInfo1.lastChatRecordInfo == null && cgInfo2.lastChatRecordInfo != null)
                {
                    if(cgInfo1.CreateTime.CompareTo(cgInfo2.lastChatRecordInfo.SendTime) < 0)
                    {
                        isToExchange = true;   
                    }
                }
                else if(cgInfo1.lastChatRecordInfo != null && cgInfo2.lastChatRecordInfo == null)
                {
                    if(cgInfo1.lastChatRecordInfo.SendTime.CompareTo(cgInfo2.CreateTime) < 0)
                    {
                        isToExchange = true;   
                    }                    
                }
                else if(cgInfo1.lastChatRecordInfo == null && cgInfo2.lastChatRecordInfo == null)
                {
                    if(cgInfo1.CreateTime.CompareTo(cgInfo2.CreateTime) < 0)
                    {
                        isToExchange = true;       
                    }
                }
                if(isToExchange)
                {
                    ChatGroupInfos[i] = cgInfo2;
                    ChatGroupInfos[j] = cgInfo1;
                    isChanged = true;
                }
            }
        }
        // The change event fires only when a swap happened; moving the world group to the front or
        // merging entries does not raise it by itself.
        if(isChanged)
        {
            GameUtil.DispatchEvent(EventId.ChatChatGroupInfoChanged,null);           
        }
    }
    /// <summary>
    /// Linear search by GroupIndex; returns null when no group matches.
    /// </summary>
    public ChatGroupInfo GetChatGroup(int groupIndex)
    {
        int findIndex = ChatGroupInfos.FindIndex((p)=>{
            return p.GroupIndex == groupIndex;
        });
        if(findIndex == -1)
        {
            return null;
        }
        return ChatGroupInfos[findIndex];  
    }
    /// <summary>
    /// Exchange sort of one group's records into ascending RecordIndex, so the last element holds
    /// the highest index. The key must already exist; OnHandleEvent calls this only after
    /// AddChatRecord has created it.
    /// </summary>
    private void SortChatRecords(int chatGroupIndex)
    {
        List<ChatRecordInfo> chatRecords = m_groupChatRecordInfos[chatGroupIndex];
        for(int i=0;i<chatRecords.Count-1;i++)
        {
            for(int j=i+1;j<chatRecords.Count;j++)
            {
                ChatRecordInfo c1 =  chatRecords[i];
                ChatRecordInfo c2 = chatRecords[j];
                if(c1.RecordIndex > c2.RecordIndex)
                {
                    chatRecords[j] = c1;
                    chatRecords[i] = c2;
                }
            }
        }
    }
    /// <summary>
    /// Finds a held private or custom group whose members equal userIds; world groups never match.
    /// Returns null when none does.
    /// </summary>
    public ChatGroupInfo GetChatGroupByUserIds(List<long> userIds)
    {
        ChatGroupInfo chatGroup = ChatGroupInfos.Find((p)=>{
            return (p.ChatGroupType == ChatGroupType.PrivateChatGroup || p.ChatGroupType == ChatGroupType.CustomChatGroup) && IsSameMembersInGroup(p, userIds);
        });
        return chatGroup;
    }

    /// <summary>
    /// Order does not matter, so members [3, 5] match ids [5, 3]. Counts must be equal and every
    /// group member must appear in userIds.
    /// </summary>
    private bool IsSameMembersInGroup(ChatGroupInfo gi, List<long> userIds)
    {
        if(gi.UserIdList.Count != userIds.Count)
        {
            return false;
        }
        foreach(long userId in gi.UserIdList)
        {
            if(userIds.FindIndex((p)=>{
                return p == userId;
            }) == -1)
            {
                return false;
            }
        }
        return true;
    }

    public  void SendGetChatGroup()
    {
        CGGetChatGroup msg = new CGGetChatGroup();
        SocketClient.SendMessage(msg);    
    }

    /// <summary>
    /// A currentRecordIndex of 0 sends nothing; otherwise it asks for up to wantToCount records, 10
    /// by default, going back from currentRecordIndex.
    /// </summary>
    public void SendGetChatRecord(int chatGroupIndex, int currentRecordIndex, int wantToCount = 10)
    {
        if(currentRecordIndex == 0)
        {
            return;
        }   
        CGGetBackwardChatRecordHistory msg = new CGGetBackwardChatRecordHistory();
        msg.chatGroupIndex = chatGroupIndex;
        msg.currentRecordIndex = currentRecordIndex;
        msg.backwardCount = wantToCount;
        SocketClient.SendMessage(msg);        
    }

    public void SendNewChatGroup(ChatGroupType chatGroupType, List<long> userIds)
    {
        CGNewChatGroup msg = new CGNewChatGroup();
        msg.chatGroupType = chatGroupType;
        msg.userIds.AddRange(userIds);
        SocketClient.SendMessage(msg);       
    }

    /// <summary>
    /// Builds a text record in sending status with the diamond gift method and the caller's group
    /// index. No RecordIndex is set here, and this method adds nothing to the local record store.
    /// </summary>
    public void SendPrivateChat(string messageText,int chatGroupIndex, int giftTotalDiamond, int giftCount)
    {
        CGSendChatRecord chat = new CGSendChatRecord();

        chat.chatRecordInfo = new ChatRecordInfo();
        chat.chatRecordInfo.ChatMessageType = ChatMessageType.TextMessageType;
        chat.chatRecordInfo.ChatMessageStatus = ChatMessageStatus.SendingMessageStatus;
        chat.chatRecordInfo.ChatGiftGiveMethodType = ChatGiftGiveMethodType.DiamondForSend;
           
        chat.chatRecordInfo.MessageText = messageText;
        chat.chatRecordInfo.ChatGroupIndex = chatGroupIndex;
        chat.chatRecordInfo.GiftTotalDiamond = giftTotalDiamond;
        chat.chatRecordInfo.GiftCount = giftCount;
        
        SocketClient.SendMessage(chat);
    }

    /// <summary>
    /// Only the world group type resolves to a group. For any other type, or when no world group is
    /// held, nothing is sent.
    /// </summary>
    public void SendPublicChat(string messageText, ChatGroupType chatGroupType, int giftTotalDiamond,int giftCount)
    {
        ChatGroupInfo chatGroupInfo = null;
        if(chatGroupType == ChatGroupType.WorldChatGroup)
        {
            chatGroupInfo = ChatGroupInfos.Find((p)=>{
                return p.ChatGroupType == chatGroupType;
            });
            
        }
        if(chatGroupInfo != null)
        {
            CGSendChatRecord chat = new CGSendChatRecord();

            chat.chatRecordInfo = new ChatRecordInfo();
            chat.chatRecordInfo.ChatMessageType = ChatMessageType.TextMessageType;
            chat.chatRecordInfo.ChatMessageStatus = ChatMessageStatus.SendingMessageStatus;
            chat.chatRecordInfo.ChatGiftGiveMethodType = ChatGiftGiveMethodType.DiamondForSend;
               
            chat.chatRecordInfo.MessageText = messageText;
            chat.chatRecordInfo.ChatGroupIndex = chatGroupInfo.GroupIndex;
            chat.chatRecordInfo.GiftTotalDiamond = giftTotalDiamond;
            chat.chatRecordInfo.GiftCount = giftCount;
            
            SocketClient.SendMessage(chat);    
        }
    }

    /// <summary>
    /// Routes by the held group's type: private and custom groups go through SendPrivateChat and
    /// all others through SendPublicChat. An index not in ChatGroupInfos sends nothing.
    /// </summary>
    public void SendChat(string messageText, int chatGroupIndex, int giftTotalGold, int giftCount)
    {
        ChatGroupInfo chatGroupInfo= ChatGroupInfos.Find((p)=>{
            return p.GroupIndex == chatGroupIndex;
        }) ;      
        if(chatGroupInfo != null)
        {
            if(chatGroupInfo.ChatGroupType == ChatGroupType.PrivateChatGroup 
                || chatGroupInfo.ChatGroupType == ChatGroupType.CustomChatGroup){
                SendPrivateChat(messageText, chatGroupIndex, giftTotalGold, giftCount);
            }else{
                SendPublicChat(messageText, chatGroupInfo.ChatGroupType, giftTotalGold, giftCount);    
            }
        }
    }
    /// <summary>
    /// Requests groups only while no group update has arrived, so each call made before the first
    /// reply sends another request.
    /// </summary>
    public void InitChatGroupInfo()
    {
        if(m_hasInitChatGroupInfo == false)
        {
            SendGetChatGroup();
        }
    }
    /// <summary>
    /// World groups show the localized ChatChannelWorld string. Other groups join NickNameList with
    /// commas, so [a, b] gives a,b, and an empty list gives an empty string.
    /// </summary>
    public string getGroupNameShowText(ChatGroupInfo info)
    {
        string groupName = string.Empty;
        if (info.ChatGroupType == ChatGroupType.WorldChatGroup)
        {
            groupName = GameUtil.GetLocalString("ChatChannelWorld");
        }
        else
        {
            string names = string.Empty;
            foreach(string name in info.NickNameList)
            {
                names = names + name+",";
            }
            groupName = names.TrimEnd(',');
        }
        return groupName;
    }
    public void SendJoinChatGroup(int chatGroupIndex, long userId)
    {
        CGJoinChatGroup joinChatGroupMsg = new CGJoinChatGroup();
        joinChatGroupMsg.chatGroupIndex = chatGroupIndex; 
        joinChatGroupMsg.userId = userId;
        SocketClient.SendMessage(joinChatGroupMsg);
    }
    /// <summary>
    /// Removes the group locally and refreshes the groups panel before sending the quit request, so
    /// the panel updates without waiting for a reply. The group's records stay in
    /// GroupChatRecordInfos.
    /// </summary>
    public void SendQuitChatGroup(int chatGroupIndex, long requestUserId)
    {
        ChatGroupInfos.RemoveAll((p)=>{
             return p.GroupIndex == chatGroupIndex;
        });
        ChatGroupsPanelViewModule vm = Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatGroupsPanelViewModule>(ViewModuleName.ChatGroupsPanelViewModule);
        vm.Refresh();
        
        CGQuitChatGroup quitChatGroupMsg = new CGQuitChatGroup();
        quitChatGroupMsg.chatGroupIndex = chatGroupIndex; 
        quitChatGroupMsg.requestUserId = requestUserId;
        SocketClient.SendMessage(quitChatGroupMsg);
    }

    /// <summary>
    /// Only builds and sends the message; local state is left unchanged.
    /// </summary>
    public void SendGetGiftRequest(int chatGroupIndex, int chatRecordIndex)
    {
        CGGetGiftRequest getrov = new CGGetGiftRequest();
        getrov.chatGroupIndex = chatGroupIndex;
        getrov.chatRecordIndex = chatRecordIndex;
        SocketClient.SendMessage(getrov);
    }
}
