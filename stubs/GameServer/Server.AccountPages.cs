// Stand-in for the game's server: the ranking (CGRequestRankingInfos), public account infos (CGRequestAccountInfos)
// and the default card (CGUsePrivateCard); the account's items and default cards, and an API to set attributes and give items.
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        partial class Account
        {
            // The default cards' template ids (GCAccountInfo.usePrivateCardTemplateIds).
            public List<int> UsePrivateCardTemplateIds = new List<int>();
        }

        // Every account sorted by the request's key (best first, then by user id), from startIndex, at most needCount.
        void On(Session session, CGRequestRankingInfos request)
        {
            GCSortedAccountList reply = new GCSortedAccountList { rankingType = request.rankingType };
            IEnumerable<Account> sorted = m_accounts.Values.OrderByDescending(a => RankingKey(a, request.rankingType)).ThenBy(a => a.UserId);
            reply.accountInfos.AddRange(sorted.Skip(request.startIndex).Take(request.needCount).Select(Publish));
            session.sendMessage(reply);
        }

        void On(Session session, CGRequestAccountInfos request)
        {
            GCAccountInfos reply = new GCAccountInfos();
            reply.accountInfos.AddRange(m_accounts.Values.Where(a => request.userIds.Contains(a.UserId)).Select(Publish));
            session.sendMessage(reply);
        }

        // Setting a default card replaces the previous one; removing drops it.
        void On(Session session, CGUsePrivateCard request)
        {
            Account account = session.Account;
            account.UsePrivateCardTemplateIds.Remove(request.privateCardId);
            if (!request.isRemove)
            {
                account.UsePrivateCardTemplateIds.Clear();
                account.UsePrivateCardTemplateIds.Add(request.privateCardId);
            }
            session.sendMessage(new GCUsePrivateCard { userName = account.UserName, privateCardId = request.privateCardId, isRemove = request.isRemove });
        }

        // Score and gold as held; wins over games played for WINNING_RATE.
        static double RankingKey(Account account, RankingSortType type)
        {
            switch (type)
            {
                case RankingSortType.GOLD_TO_PAY:
                    return account.Attributes[PlayerAttributeKey.Gold];
                case RankingSortType.WINNING_RATE:
                    long wins = account.Attributes[PlayerAttributeKey.WINCOUNT];
                    long games = wins + account.Attributes[PlayerAttributeKey.FAILCOUNT] + account.Attributes[PlayerAttributeKey.DRAWCOUNT];
                    return games == 0 ? 0 : (double)wins / games;
                default:
                    return account.Attributes[PlayerAttributeKey.Score];
            }
        }

        static AccountInfoForPublish Publish(Account account)
        {
            return new AccountInfoForPublish
            {
                userId = account.UserId,
                nickName = account.NickName,
                score = account.Attributes[PlayerAttributeKey.Score],
                gold = account.Attributes[PlayerAttributeKey.Gold],
                diamond = account.Attributes[PlayerAttributeKey.Diamond],
                goldVocher = account.Attributes[PlayerAttributeKey.GOLDVOCHER],
                winCount = account.Attributes[PlayerAttributeKey.WINCOUNT],
                lostCount = account.Attributes[PlayerAttributeKey.FAILCOUNT],
                drawCount = account.Attributes[PlayerAttributeKey.DRAWCOUNT],
            };
        }

        // For tests and tries (the game's GM commands do this in the real server); the account sees it at its next login.
        public void SetAttribute(string userName, PlayerAttributeKey key, long value)
        {
            m_accounts[userName].Attributes[key] = value;
        }

        public void GiveItem(string userName, int itemTemplateId)
        {
            GiveItem(m_accounts[userName], itemTemplateId, 1);
        }
    }
}
