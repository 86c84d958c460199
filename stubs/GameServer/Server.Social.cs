// Stand-in for the game's server: chat groups and records (the world channel and groups of members), gift money
// in chat records, friends (requests, answers, deletes) and in-game mail, kept in memory and sent to the members
// and accounts that are online.
using System;
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;
using ProtoBuf;
using ServerCommon;

namespace GameServer
{
    public partial class Server
    {
        // Shown by the client as is (GCNewChatGroup.failReason).
        public const string TextChatGroupUnknownUser = "No such player.";
        public const string TextChatGroupTooFewMembers = "A chat needs at least two players.";
        public const string TextChatGroupSameMember = "That player is in the chat already.";

        partial class Account
        {
            public List<RelationInfo> Relations = new List<RelationInfo>();
            public List<MailInfo> Mails = new List<MailInfo>();
            public int NextMailIndex;
        }

        class ChatGroup
        {
            public int Index;
            public ChatGroupType Type;
            public string CreateTime;
            // Every account is in the world channel; the others hold their members.
            public List<Account> Members = new List<Account>();
            public List<ChatRecordInfo> Records = new List<ChatRecordInfo>();
        }

        readonly List<ChatGroup> m_chatGroups = new List<ChatGroup>();

        static string Now()
        {
            return TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
        }

        Account AccountById(long userId)
        {
            return m_accounts.Values.FirstOrDefault(a => a.UserId == userId);
        }

        // The world channel is group 0, made on first use.
        List<ChatGroup> ChatGroups
        {
            get
            {
                if (m_chatGroups.Count == 0)
                {
                    m_chatGroups.Add(new ChatGroup { Index = 0, Type = ChatGroupType.WorldChatGroup, CreateTime = Now() });
                }
                return m_chatGroups;
            }
        }

        ChatGroup FindChatGroup(int index, Account member)
        {
            return ChatGroups.FirstOrDefault(g => g.Index == index && IsMember(g, member));
        }

        static bool IsMember(ChatGroup group, Account account)
        {
            return group.Type == ChatGroupType.WorldChatGroup || group.Members.Contains(account);
        }

        IEnumerable<Session> OnlineMembers(ChatGroup group)
        {
            IEnumerable<Account> members = group.Type == ChatGroupType.WorldChatGroup ? m_accounts.Values : group.Members;
            return members.Select(Online).Where(s => s != null).ToList();
        }

        static ChatGroupInfo BuildChatGroupInfo(ChatGroup group)
        {
            ChatGroupInfo info = new ChatGroupInfo { GroupIndex = group.Index, ChatGroupType = group.Type, CreateTime = group.CreateTime };
            info.UserIdList.AddRange(group.Members.Select(m => m.UserId));
            info.NickNameList.AddRange(group.Members.Select(m => m.NickName));
            if (group.Records.Count > 0)
            {
                info.lastChatRecordInfo = Serializer.DeepClone(group.Records[group.Records.Count - 1]);
            }
            return info;
        }

        void SendChatGroup(ChatGroup group, IEnumerable<Session> sessions)
        {
            foreach (Session session in sessions)
            {
                GCUpdateChatGroup update = new GCUpdateChatGroup();
                update.chatGroupInfos.Add(BuildChatGroupInfo(group));
                session.sendMessage(update);
            }
        }

        void SendChatRecords(IEnumerable<ChatRecordInfo> records, IEnumerable<Session> sessions)
        {
            foreach (Session session in sessions)
            {
                GCUpdateChatRecord update = new GCUpdateChatRecord();
                update.chatRecordInfos.AddRange(records.Select(r => Serializer.DeepClone(r)));
                session.sendMessage(update);
            }
        }

        void On(Session session, CGGetChatGroup request)
        {
            GCUpdateChatGroup update = new GCUpdateChatGroup();
            update.chatGroupInfos.AddRange(ChatGroups.Where(g => IsMember(g, session.Account)).Select(BuildChatGroupInfo));
            session.sendMessage(update);
        }

        // The requester and the players named; a player named twice refuses it.
        void On(Session session, CGNewChatGroup request)
        {
            GCNewChatGroup reply = new GCNewChatGroup { failReason = "" };
            List<Account> members = new List<Account> { session.Account };
            foreach (long userId in request.userIds)
            {
                Account member = AccountById(userId);
                if (member == null)
                {
                    reply.failReason = TextChatGroupUnknownUser;
                }
                else if (members.Contains(member) && member != session.Account)
                {
                    reply.failReason = TextChatGroupSameMember;
                }
                else if (!members.Contains(member))
                {
                    members.Add(member);
                }
            }
            if (reply.failReason == "" && (members.Count < 2 || request.chatGroupType == ChatGroupType.WorldChatGroup || request.chatGroupType == ChatGroupType.WorldGroupTypeForTime))
            {
                reply.failReason = TextChatGroupTooFewMembers;
            }
            reply.result = reply.failReason == "";
            session.sendMessage(reply);
            if (reply.result)
            {
                ChatGroup group = new ChatGroup { Index = ChatGroups.Max(g => g.Index) + 1, Type = request.chatGroupType, CreateTime = Now(), Members = members };
                m_chatGroups.Add(group);
                SendChatGroup(group, OnlineMembers(group));
            }
        }

        // A member adds a player to a group of members.
        void On(Session session, CGJoinChatGroup request)
        {
            ChatGroup group = FindChatGroup(request.chatGroupIndex, session.Account);
            Account joiner = AccountById(request.userId);
            if (group == null || joiner == null || group.Type != ChatGroupType.CustomChatGroup || group.Members.Contains(joiner))
            {
                LogUtilServer.All.Info("Join chat group refused. group = " + request.chatGroupIndex + " userId = " + request.userId);
                return;
            }
            group.Members.Add(joiner);
            SendChatGroup(group, OnlineMembers(group));
        }

        // The requester leaves; the members left get the group without them.
        void On(Session session, CGQuitChatGroup request)
        {
            ChatGroup group = FindChatGroup(request.chatGroupIndex, session.Account);
            if (group == null || group.Type == ChatGroupType.WorldChatGroup || group.Type == ChatGroupType.WorldGroupTypeForTime)
            {
                LogUtilServer.All.Info("Quit chat group refused. group = " + request.chatGroupIndex);
                return;
            }
            group.Members.Remove(session.Account);
            SendChatGroup(group, OnlineMembers(group));
        }

        // A line, or gift money (GiftTotalDiamond in GiftCount packages) that leaves the sender's diamonds at once.
        void On(Session session, CGSendChatRecord request)
        {
            ChatRecordInfo sent = request.chatRecordInfo;
            ChatGroup group = FindChatGroup(sent.ChatGroupIndex, session.Account);
            Account sender = session.Account;
            if (group == null)
            {
                LogUtilServer.All.Info("Chat record to no group of " + sender.UserName + ". group = " + sent.ChatGroupIndex);
                return;
            }
            if (sent.GiftTotalDiamond > 0 && (sent.GiftCount < 1 || sent.GiftTotalDiamond < sent.GiftCount || sent.GiftTotalDiamond > sender.Attributes[PlayerAttributeKey.Diamond]))
            {
                LogUtilServer.All.Info("Gift refused. " + sender.UserName + " total = " + sent.GiftTotalDiamond + " count = " + sent.GiftCount);
                return;
            }
            ChatRecordInfo record = new ChatRecordInfo
            {
                ChatGroupIndex = group.Index,
                RecordIndex = group.Records.Count,
                SendUserId = sender.UserId,
                SenderNickName = sender.NickName,
                SenderHonorayTitleId = (int)sender.Attributes[PlayerAttributeKey.HonoraryTitleId],
                MessageText = sent.MessageText ?? "",
                SendTime = Now(),
                ChatMessageType = sent.ChatMessageType,
                ChatMessageStatus = sent.ChatMessageStatus,
                ChatGiftGiveMethodType = sent.ChatGiftGiveMethodType,
                GiftTotalDiamond = Math.Max(0, sent.GiftTotalDiamond),
                GiftCount = sent.GiftTotalDiamond > 0 ? sent.GiftCount : 0,
            };
            group.Records.Add(record);
            if (record.GiftTotalDiamond > 0)
            {
                sender.Attributes[PlayerAttributeKey.Diamond] -= record.GiftTotalDiamond;
                SendAccountInfo(session);
            }
            SendChatRecords(new[] { record }, OnlineMembers(group));
        }

        // The backwardCount records before currentRecordIndex (-1: the newest), oldest first.
        void On(Session session, CGGetBackwardChatRecordHistory request)
        {
            ChatGroup group = FindChatGroup(request.chatGroupIndex, session.Account);
            if (group == null)
            {
                return;
            }
            List<ChatRecordInfo> before = group.Records.Where(r => request.currentRecordIndex < 0 || r.RecordIndex < request.currentRecordIndex).ToList();
            SendChatRecords(before.Skip(Math.Max(0, before.Count - request.backwardCount)), new[] { session });
        }

        // A member takes one package of a gift, once: an equal share, the last package with the rest.
        void On(Session session, CGGetGiftRequest request)
        {
            ChatGroup group = FindChatGroup(request.chatGroupIndex, session.Account);
            ChatRecordInfo record = group == null ? null : group.Records.FirstOrDefault(r => r.RecordIndex == request.chatRecordIndex);
            if (record == null || record.GiftTotalDiamond <= 0)
            {
                return;
            }
            Account taker = session.Account;
            if (record.OpenedGiftUserIdList.Contains(taker.UserId) || record.OpenedGiftUserIdList.Count >= record.GiftCount)
            {
                SendChatRecords(new[] { record }, new[] { session });
                return;
            }
            int share = record.GiftTotalDiamond / record.GiftCount;
            if (record.OpenedGiftUserIdList.Count == record.GiftCount - 1)
            {
                share = record.GiftTotalDiamond - share * (record.GiftCount - 1);
            }
            record.OpenedGiftUserIdList.Add(taker.UserId);
            record.OpenedGiftCountList.Add(share);
            taker.Attributes[PlayerAttributeKey.Diamond] += share;
            SendAccountInfo(session);
            SendChatRecords(new[] { record }, OnlineMembers(group));
        }

        // Relations and mails go to the account at login (the client asks for neither) and after each change.
        void SendRelationAndMailInfo(Session session)
        {
            SendRelationInfo(session.Account);
            SendMailInfo(session.Account);
        }

        void SendRelationInfo(Account account)
        {
            Session session = Online(account);
            if (session != null)
            {
                GCSyncRelationInfo sync = new GCSyncRelationInfo { userName = account.UserName };
                sync.relationInfos.AddRange(account.Relations.Select(r => Serializer.DeepClone(r)));
                session.sendMessage(sync);
            }
        }

        void SendMailInfo(Account account)
        {
            Session session = Online(account);
            if (session != null)
            {
                GCSyncMailInfo sync = new GCSyncMailInfo { userName = account.UserName };
                sync.mailInfos.AddRange(account.Mails.Select(r => Serializer.DeepClone(r)));
                session.sendMessage(sync);
            }
        }

        static RelationInfo NewRelation(Account other, RelationType type)
        {
            return new RelationInfo { RelationUserId = other.UserId, RelationUserNickName = other.NickName, RelationType = type, StartTime = Now(), Enable = true };
        }

        // The target gets the request as an Applicative relation, unless the two are related already.
        void On(Session session, CGAddRelationInfoRequest request)
        {
            Account requester = session.Account;
            Account target = AccountById(request.targetUserId);
            if (target == null || target == requester || target.Relations.Any(r => r.RelationUserId == requester.UserId) || requester.Relations.Any(r => r.RelationUserId == target.UserId))
            {
                LogUtilServer.All.Info("Relation request refused. " + requester.UserName + " -> " + request.targetUserId);
                return;
            }
            target.Relations.Add(NewRelation(requester, RelationType.Applicative));
            SendRelationInfo(target);
            SendRelationInfo(requester);
        }

        // The request goes; agreed, both are friends.
        void On(Session session, CGAddRelationInfoResponse request)
        {
            Account responder = session.Account;
            Account requester = AccountById(request.requestUserId);
            RelationInfo application = responder.Relations.FirstOrDefault(r => r.RelationUserId == request.requestUserId && r.RelationType == RelationType.Applicative);
            if (requester == null || application == null)
            {
                return;
            }
            responder.Relations.Remove(application);
            if (request.agree)
            {
                responder.Relations.Add(NewRelation(requester, RelationType.Friends));
                requester.Relations.Add(NewRelation(responder, RelationType.Friends));
            }
            SendRelationInfo(responder);
            SendRelationInfo(requester);
        }

        // Both sides lose the relation.
        void On(Session session, CGDelRelationInfo request)
        {
            Account target = AccountById(request.targetUserId);
            session.Account.Relations.RemoveAll(r => r.RelationUserId == request.targetUserId);
            SendRelationInfo(session.Account);
            if (target != null)
            {
                target.Relations.RemoveAll(r => r.RelationUserId == session.Account.UserId);
                SendRelationInfo(target);
            }
        }

        // A player's mail to the receiver's mailbox; to an account that doesn't exist it goes nowhere.
        void On(Session session, CGSendMail request)
        {
            Account sender = session.Account;
            Account receiver = AccountById(request.mailInfo.ReceiverUserId);
            if (receiver == null)
            {
                LogUtilServer.All.Info("Mail to no account. " + sender.UserName + " -> " + request.mailInfo.ReceiverUserId);
                return;
            }
            receiver.Mails.Add(new MailInfo
            {
                MailIndex = receiver.NextMailIndex++,
                SenderUserId = sender.UserId,
                ReceiverUserId = receiver.UserId,
                SenderNickName = sender.NickName,
                Subject = request.mailInfo.Subject ?? "",
                Context = request.mailInfo.Context ?? "",
                SendTime = Now(),
                HasRead = false,
                IsSystemMail = false,
            });
            SendMailInfo(receiver);
        }

        void On(Session session, CGReadMail request)
        {
            MailInfo mail = session.Account.Mails.FirstOrDefault(m => m.MailIndex == request.mailIndex);
            if (mail != null)
            {
                mail.HasRead = true;
                SendMailInfo(session.Account);
            }
        }
    }
}
