/*
 * Builds the client-to-server message table by pairing each CG message class with a numeric type
 * code through the inherited generic Register call. The constructor does no work, so the table is
 * filled only when Init runs. Codes fall in two bands, one below 100 and one from 501 up, and the
 * list is not sorted by code.
 */
using System.Xml.Serialization;
using NetMessageCommon;

namespace ClientServerCommon
{
    /// <summary>
    /// Everything this subclass adds is the list in Init; storage and lookup belong to
    /// MessageRegister.
    /// </summary>
    public class CGMessageRegister : MessageRegister
    {
        /// <summary>
        /// The constructor registers nothing; a new instance has no CG entries from this class
        /// until Init is called.
        /// </summary>
        public CGMessageRegister()
        {
        }
        /// <summary>
        /// Each of the 50 calls below passes a distinct code, so changing or adding an entry means
        /// checking that the new number is not already used in this list.
        /// </summary>
        public override void Init()
        {
            // The integer is cast to MessageType, and C# accepts the cast even when the enum has
            // no named member with that value, so a mistyped number still compiles.
            base.Register<CGTest>((NetMessageCommon.MessageType)501);
            base.Register<CGRegister>((NetMessageCommon.MessageType)503);
            base.Register<CGLogin>((NetMessageCommon.MessageType)505);
            // Entries are grouped by feature rather than by number: 509 is registered here before
            // 507 on the next line.
            base.Register<CGEnterRoom>((NetMessageCommon.MessageType)509);
            base.Register<CGRoomList>((NetMessageCommon.MessageType)507);
            base.Register<CGSelectTable>((NetMessageCommon.MessageType)511);
            base.Register<CGSitDown>((NetMessageCommon.MessageType)513);
            // The codes from here on drop into the band below 100, interleaved with codes from 501
            // up, so the numeric range says nothing about where an entry sits in the list.
            base.Register<CGPromptBoxConfirm>((NetMessageCommon.MessageType)21);
            base.Register<CGAskReply>((NetMessageCommon.MessageType)17);
            base.Register<CGDecideSelectCardsAndAction>((NetMessageCommon.MessageType)26);
            base.Register<CGSelectAttackPlayer>((NetMessageCommon.MessageType)27);
            base.Register<CGEndTurn>((NetMessageCommon.MessageType)29);
            base.Register<CGCancel>((NetMessageCommon.MessageType)30);
            base.Register<CGSelectCamp>((NetMessageCommon.MessageType)32);
            base.Register<CGDecideSelectOpponentCapture>((NetMessageCommon.MessageType)36);
            base.Register<CGGM>((NetMessageCommon.MessageType)537);
            base.Register<CGTrustAi>((NetMessageCommon.MessageType)39);
            base.Register<CGGameClientReady>((NetMessageCommon.MessageType)544);
            base.Register<CGTimeOut>((NetMessageCommon.MessageType)48);
            base.Register<CGTokenLogin>((NetMessageCommon.MessageType)551);
            base.Register<CGCurPosition>((NetMessageCommon.MessageType)553);
            base.Register<CGLeaveRoom>((NetMessageCommon.MessageType)556);
            base.Register<CGMatchGame>((NetMessageCommon.MessageType)558);
            base.Register<CGCancelMatchGame>((NetMessageCommon.MessageType)568);
            base.Register<CGQuickChat>((NetMessageCommon.MessageType)71);
            base.Register<CGSubmitClientInfo>((NetMessageCommon.MessageType)578);
            base.Register<CGRequestShopItems>((NetMessageCommon.MessageType)579);
            base.Register<CGQueryMatchGameProgressing>((NetMessageCommon.MessageType)583);
            base.Register<CGBuyItem>((NetMessageCommon.MessageType)587);
            base.Register<CGUseItem>((NetMessageCommon.MessageType)589);
            base.Register<CGUsePrivateCard>((NetMessageCommon.MessageType)593);
            base.Register<CGExchangeCdKey>((NetMessageCommon.MessageType)595);
            base.Register<CGGetMissionReward>((NetMessageCommon.MessageType)597);
            base.Register<CGRequestQuitGame>((NetMessageCommon.MessageType)79);
            base.Register<CGSendMail>((NetMessageCommon.MessageType)601);
            base.Register<CGReadMail>((NetMessageCommon.MessageType)602);
            base.Register<CGRequestRankingInfos>((NetMessageCommon.MessageType)606);
            base.Register<CGIapRequest>((NetMessageCommon.MessageType)608);
            base.Register<CGNewChatGroup>((NetMessageCommon.MessageType)610);
            base.Register<CGGetChatGroup>((NetMessageCommon.MessageType)613);
            base.Register<CGGetBackwardChatRecordHistory>((NetMessageCommon.MessageType)614);
            base.Register<CGSendChatRecord>((NetMessageCommon.MessageType)616);
            base.Register<CGRequestAccountInfos>((NetMessageCommon.MessageType)617);
            base.Register<CGAddRelationInfoRequest>((NetMessageCommon.MessageType)619);
            base.Register<CGAddRelationInfoResponse>((NetMessageCommon.MessageType)621);
            base.Register<CGDelRelationInfo>((NetMessageCommon.MessageType)622);
            base.Register<CGJoinChatGroup>((NetMessageCommon.MessageType)623);
            base.Register<CGQuitChatGroup>((NetMessageCommon.MessageType)624);
            base.Register<CGGameMatchInviteIdRequest>((NetMessageCommon.MessageType)625);
            // Code 626 is the highest in the table; the last entries run 621 to 626 with only 620
            // unused.
            base.Register<CGGetGiftRequest>((NetMessageCommon.MessageType)626);
        }
    }
}
