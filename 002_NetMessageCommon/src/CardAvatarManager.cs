/*
 * Keeps one CardAvatarAsset per cardTransferId in the registry inherited from RegisterAble.
 * Creation builds the card from the InScene/Card prefab and registers it. Lookups, removal and
 * clearing go through that registry. The bulk methods walk every key to refresh the can-select
 * markers or hide highlights on all live cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CommonDll;

  
public class CardAvatarManager : RegisterAble<int, CardAvatarAsset>
{
    #region Cards

    /// <summary>
    /// 创建战库内的牌
    /// </summary>
    /// <param name="cardInfo"></param>
    /// <param name="cardPositionType"></param>
    public CardAvatarAsset CreateCardAvatarAsset(NetMessageCommon.CommonCardInfo cardInfo, NetMessageCommon.CardPositionType cardPositionType)
    {
        // A transfer id may be registered only once; a second create for it throws rather than
        // replacing the live avatar.
        CardAvatarAsset cardAvatarAsset = getByKey(cardInfo.cardTransferId);
        if (cardAvatarAsset != null)
        {
            throw new Exception("CreateCardAvatar has exist. cardTransferId = " + cardInfo.cardTransferId);
        }
        var go = (GameObject)GameObject.Instantiate(ResourcesManager.Load("InScene/Card", typeof(GameObject), true));
        cardAvatarAsset = go.AddComponent<CardAvatarAsset>();
        // Order matters: Init, then SetCommonCardInfo, then Show, and the asset is registered only
        // after all three return, so a throw before this point leaves the id unregistered.
        cardAvatarAsset.Init(cardInfo, go);  // 在setcommoncard前init。
        cardAvatarAsset.SetCommonCardInfo(cardInfo);  // 必须先设置基础数据，再进行show。
        cardAvatarAsset.Show(cardPositionType);
        register(cardInfo.cardTransferId, cardAvatarAsset);
        return cardAvatarAsset;
    }

    public CardAvatarAsset GetCardAvatarAsset(int cardTransferId)
    {
        CardAvatarAsset cardAvatarAsset = getByKey(cardTransferId);
        if (cardAvatarAsset == null)
        {
            // Unlike IsExist, a missing id here throws.
            throw new Exception("CreateCardAvatar has not exist. cardTransferId = " + cardTransferId);
        }
        return cardAvatarAsset;
    }

    public void RemoveCardAvatarAll(int cardTransferId)
    {
        // Expects the id to be registered; the asset is destroyed before its key is dropped.
        var ca = getByKey(cardTransferId);
        ca.Destory();
        unregister(cardTransferId);
    }
    public bool IsExist(int cardTransferId)
    {
        CardAvatarAsset cardAvatarAsset = getByKey(cardTransferId);
        return cardAvatarAsset != null;
    }

    /// <summary>
    /// 使用次方法需要遍历，时间复杂度较大。除非在寻找一个战场中并不存在的资源才使用该方法
    /// 编辑器模式下的cardtransferid均为无效
    /// </summary>
    /// <param name="cardTemplateId"></param>
    /// <returns></returns>
    public CardAvatarAsset GetCardAvatarAssetByTemplateId(int cardTemplateId)
    {
        LogUtil.Warning("Have used GetCardAvatarAssetByTemplateId(). This function only allow in AnimationEditor or Guide Mode. cardTemplateId = " + cardTemplateId);
        var keys = getAllKeys();
        foreach (var key in keys)
        {
            var value = getByKey(key);
            if (value.CardInfo.cardTemplateId == cardTemplateId)
            {
                return value;
            }
        }

        return null;
    }
    public CardAvatarAsset GetCardAvatarAssetByTransferId(int cardTransferId)
    {
        // Scans every entry and compares the id held in each asset's CardInfo instead of the
        // registry key, returning null rather than throwing when nothing matches.
        var keys = getAllKeys();
        foreach (var key in keys)
        {
            var value = getByKey(key);
            if (value.CardInfo.cardTransferId == cardTransferId)
            {
                return value;
            }
        }

        return null;
    }
    public void Clear()
    {
        var keys = getAllKeys();
        foreach (var key in keys)
        {
            var value = getByKey(key);
            // Every asset is destroyed first, then all keys are dropped in one call.
            value.Destory();
        }
        unregisterAll();  // unregister All
    }

    public void RefreshCanSelectCards()
    {
        var keys = getAllKeys();
        foreach (var key in keys)
        {
            var value = getByKey(key);
            // A card with template id -1, or any card while the player may select neither own
            // cards nor opponent captures, gets its marker turned off without asking the data
            // module.
            if (value.CardInfo.cardTemplateId == -1
                || (!GameUtil.getGameDataModule().getSelf().AllowSelectCards
                && !GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures))
            {
                value.TurnOnOffCanSelect(false);
                continue;
            }

            int errorCode = 0;
            Dictionary<NetMessageCommon.ActionType, string> mutexActions;
            // The marker shows when CanSelectCard returns nonzero; the error code and mutex
            // actions it reports are ignored here.
            var canSelect = GameUtil.getGameDataModule().CanSelectCard(value.CardInfo.cardTransferId, out errorCode, out mutexActions);
            value.TurnOnOffCanSelect(canSelect != 0);
        }
    }

    /// <summary>
    /// single.当前不支持multi，其它机制需要修改时再支持。
    /// </summary>
    public void HideAllSelectedHighlight()
    {
        var keys = getAllKeys();
        foreach (var key in keys)
        {
            var value = getByKey(key);
            // Null entries are skipped.
            if (value != null)
            {
                value.ShowHighlightForSelected(false);
            }
        }
    }
    #endregion
}
