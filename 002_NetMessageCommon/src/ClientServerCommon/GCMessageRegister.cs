/*
 * Binds each listed NetMessageCommon.MessageType value to its message class by calling the
 * inherited Register<T> once per pair. Init holds the whole table, so adding a message means
 * adding its class, its enum value and one line here.
 */
using UnityEngine;

namespace ClientServerCommon
{
    /// <summary>
    /// A subclass of MessageRegister whose only work is the table in Init.
    /// </summary>
    public class GCMessageRegister : MessageRegister
    {
        public GCMessageRegister(){}


        /// <summary>
        /// The generic argument and the enum value on each line must name the same message, because
        /// that pair is all this method passes on.
        /// </summary>
        public override void Init()
        {
            // Account entry and room messages: test, register, login, entering a room, the room
            // list, table details and sitting down.
            Register<NetMessageCommon.GCTest>(NetMessageCommon.MessageType.GCTest); 
            Register<NetMessageCommon.GCRegister>(NetMessageCommon.MessageType.GCRegister); 
            Register<NetMessageCommon.GCLogin>(NetMessageCommon.MessageType.GCLogin); 
            Register<NetMessageCommon.GCEnterRoom>(NetMessageCommon.MessageType.GCEnterRoom); 
            Register<NetMessageCommon.GCRoomList>(NetMessageCommon.MessageType.GCRoomList); 
            Register<NetMessageCommon.GCTableDetailInfo>(NetMessageCommon.MessageType.GCTableDetailInfo); 
            Register<NetMessageCommon.GCSitDown>(NetMessageCommon.MessageType.GCSitDown); 
            // Prompts, questions, card moves and the start of a game, followed by per-turn player
            // and card-state updates.
            Register<NetMessageCommon.GCPrompt>(NetMessageCommon.MessageType.GCPrompt); 
            Register<NetMessageCommon.GCPromptBox>(NetMessageCommon.MessageType.GCPromptBox); 
            Register<NetMessageCommon.GCAsk>(NetMessageCommon.MessageType.GCAsk); 
            Register<NetMessageCommon.GCMoveCards>(NetMessageCommon.MessageType.GCMoveCards); 
            Register<NetMessageCommon.GCGameStart>(NetMessageCommon.MessageType.GCGameStart); 
            Register<NetMessageCommon.GCCurPlayer>(NetMessageCommon.MessageType.GCCurPlayer); 
            Register<NetMessageCommon.GCAllowActionsForSelectCards>(NetMessageCommon.MessageType.GCAllowActionsForSelectCards); 
            Register<NetMessageCommon.GCAttributeChange>(NetMessageCommon.MessageType.GCAttributeChange); 
            Register<NetMessageCommon.GCSyncCardsInfo>(NetMessageCommon.MessageType.GCSyncCardsInfo); 
            Register<NetMessageCommon.GCShowButton>(NetMessageCommon.MessageType.GCShowButton); 
            Register<NetMessageCommon.GCShowSelectCampPanel>(NetMessageCommon.MessageType.GCShowSelectCampPanel); 
            Register<NetMessageCommon.CGSelectCamp>(NetMessageCommon.MessageType.CGSelectCamp); 
            Register<NetMessageCommon.GCException>(NetMessageCommon.MessageType.GCException); 
            Register<NetMessageCommon.GCGameDealerComplete>(NetMessageCommon.MessageType.GCGameDealerComplete); 
            Register<NetMessageCommon.GCAllowSelectOpponentCaptures>(NetMessageCommon.MessageType.GCAllowSelectOpponentCaptures); 
            Register<NetMessageCommon.GCAttributeSync>(NetMessageCommon.MessageType.GCAttributeSync); 
            Register<NetMessageCommon.GCTrustAi>(NetMessageCommon.MessageType.GCTrustAi); 
            Register<NetMessageCommon.GCCurTargetPlayer>(NetMessageCommon.MessageType.GCCurTargetPlayer); 
            Register<NetMessageCommon.GCTrigger>(NetMessageCommon.MessageType.GCTrigger); 
            // Server readiness, round number, cached-message and countdown sync, and account data.
            Register<NetMessageCommon.GCGameServerReady>(NetMessageCommon.MessageType.GCGameServerReady); 
            Register<NetMessageCommon.GCRoundNumber>(NetMessageCommon.MessageType.GCRoundNumber); 
            Register<NetMessageCommon.GCSyncCachedMessage>(NetMessageCommon.MessageType.GCSyncCachedMessage); 
            Register<NetMessageCommon.GCSyncCountdownTime>(NetMessageCommon.MessageType.GCSyncCountdownTime); 
            Register<NetMessageCommon.GCPutCardTimes>(NetMessageCommon.MessageType.GCPutCardTimes); 
            Register<NetMessageCommon.GCAccountInfo>(NetMessageCommon.MessageType.GCAccountInfo); 
            // Token login and the in-game action, position, end-of-game, trim, discard and attack
            // messages.
            Register<NetMessageCommon.GCTokenLogin>(NetMessageCommon.MessageType.GCTokenLogin);
            Register<NetMessageCommon.GCActionDecided>(NetMessageCommon.MessageType.GCActionDecided);
            Register<NetMessageCommon.GCCurPosition>(NetMessageCommon.MessageType.GCCurPosition);
            Register<NetMessageCommon.GCGameEnd>(NetMessageCommon.MessageType.GCGameEnd);
            Register<NetMessageCommon.GCTrimCard>(NetMessageCommon.MessageType.GCTrimCard);
            Register<NetMessageCommon.GCShowDiscardCaptureView>(NetMessageCommon.MessageType.GCShowDiscardCaptureView);
            Register<NetMessageCommon.GCNormalAttackStart>(NetMessageCommon.MessageType.GCNormalAttackStart);
            Register<NetMessageCommon.GCNormalAttackEnd>(NetMessageCommon.MessageType.GCNormalAttackEnd);
            // Sound, head icon, matchmaking cancel, skill, quick chat and nickname messages.
            Register<NetMessageCommon.GCPlaySound>(NetMessageCommon.MessageType.GCPlaySound);
            Register<NetMessageCommon.GCPlayFangShouSound>(NetMessageCommon.MessageType.GCPlayFangShouSound);
            Register<NetMessageCommon.GCPlayDiscardSound>(NetMessageCommon.MessageType.GCPlayDiscardSound);
            Register<NetMessageCommon.GCHeadIconId>(NetMessageCommon.MessageType.GCHeadIconId);
            Register<NetMessageCommon.GCCancelMatchGame>(NetMessageCommon.MessageType.GCCancelMatchGame);
            Register<NetMessageCommon.GCAttackSkillId>(NetMessageCommon.MessageType.GCAttackSkillId);
            Register<NetMessageCommon.GCShowQuickChatMsg>(NetMessageCommon.MessageType.GCShowQuickChatMsg);
            Register<NetMessageCommon.GCNickName>(NetMessageCommon.MessageType.GCNickName);
            // Global and service info queries, card effects, shop items, match progress,
            // competition results and system messages.
            Register<NetMessageCommon.GCQueryGlobalGameInfo>(NetMessageCommon.MessageType.GCQueryGlobalGameInfo);
            Register<NetMessageCommon.GCQueryServiceInfo>(NetMessageCommon.MessageType.GCQueryServiceInfo);
            Register<NetMessageCommon.GCPlayCardEffect>(NetMessageCommon.MessageType.GCPlayCardEffect);
            Register<NetMessageCommon.GCShopItemIds>(NetMessageCommon.MessageType.GCShopItemIds);
            Register<NetMessageCommon.GCMatchGameProgressing>(NetMessageCommon.MessageType.GCMatchGameProgressing);
            Register<NetMessageCommon.GCCompetitionResult>(NetMessageCommon.MessageType.GCCompetitionResult);
            Register<NetMessageCommon.GCSystemErrorInfo>(NetMessageCommon.MessageType.GCSystemErrorInfo);
            Register<NetMessageCommon.GCSystemNotification>(NetMessageCommon.MessageType.GCSystemNotification);
            // Items, full game sync, CD keys, missions, client info, match info and quit
            // permission.
            Register<NetMessageCommon.GCSyncItemInfo>(NetMessageCommon.MessageType.GCSyncItemInfo);
            Register<NetMessageCommon.GCBuyItem>(NetMessageCommon.MessageType.GCBuyItem);
            Register<NetMessageCommon.GCUseItem>(NetMessageCommon.MessageType.GCUseItem);
            Register<NetMessageCommon.GCSyncAllGameInfo>(NetMessageCommon.MessageType.GCSyncAllGameInfo);
            Register<NetMessageCommon.GCExchangeCdKey>(NetMessageCommon.MessageType.GCExchangeCdKey);
            Register<NetMessageCommon.GCGetMissionReward>(NetMessageCommon.MessageType.GCGetMissionReward);
            Register<NetMessageCommon.GCSubmitClientInfo>(NetMessageCommon.MessageType.GCSubmitClientInfo);
            Register<NetMessageCommon.GCMatchGameInfo>(NetMessageCommon.MessageType.GCMatchGameInfo);
            Register<NetMessageCommon.GCQuitGameAllow>(NetMessageCommon.MessageType.GCQuitGameAllow);
            // Mail, relations, ranked accounts, betting, payment responses and chat groups.
            Register<NetMessageCommon.GCSyncMailInfo>(NetMessageCommon.MessageType.GCSyncMailInfo);
            Register<NetMessageCommon.GCSyncRelationInfo>(NetMessageCommon.MessageType.GCSyncRelationInfo);
            Register<NetMessageCommon.GCSortedAccountList>(NetMessageCommon.MessageType.GCSortedAccountList);
            Register<NetMessageCommon.GCTotalBetting>(NetMessageCommon.MessageType.GCTotalBetting);
            Register<NetMessageCommon.GCIapResponse>(NetMessageCommon.MessageType.GCIapResponse);
            Register<NetMessageCommon.GCNewChatGroup>(NetMessageCommon.MessageType.GCNewChatGroup);
            Register<NetMessageCommon.GCUpdateChatGroup>(NetMessageCommon.MessageType.GCUpdateChatGroup);
            Register<NetMessageCommon.GCUpdateChatRecord>(NetMessageCommon.MessageType.GCUpdateChatRecord);
            Register<NetMessageCommon.GCAccountInfos>(NetMessageCommon.MessageType.GCAccountInfos);
            Register<NetMessageCommon.GCIapAlipayPayResponse>(NetMessageCommon.MessageType.GCIapAlipayPayResponse);
            // Private cards are the last message type bound in the table.
            Register<NetMessageCommon.GCUsePrivateCard>(NetMessageCommon.MessageType.GCUsePrivateCard);
        }
    }
}
