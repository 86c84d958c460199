/*
 * Verifies store purchases through the game server. VerifyTransaction reads the store's JSON,
 * keeps the caller's callback under the transaction id and sends an IAP request. The GCIapResponse
 * event later looks up that callback, calls it with the result and removes it. The constructor
 * subscribes itself, so an instance must exist before any reply arrives.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;

public class PaymentVerifer : IPaymentVerifier,EventObserver
{
    public PaymentVerifer()
    {
        OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }

    public void VerifyTransaction(ShopChannelType shopChannelType, string jsonData, Action<bool> callback)
    {
        LogUtil.Info("PaymentVerifer.VerifyTransaction(). shopChannelType = " + shopChannelType + " jsonData = " + jsonData);
        JSONObject data = new JSONObject(jsonData);
        var transactionIdentifier = data.GetField("transactionIdentifier").str;
        var productIdentifier = data.GetField("productIdentifier").str;
        var detail = data.GetField("detail").str;
        
        var buyGoodsData = GameUtil.getShopDataModule().GetShopSalePackageTemplateByProductId(productIdentifier);

        // Save this transaction action.
        if(_allTransactions.ContainsKey(transactionIdentifier))
        {
            // A repeated transaction id replaces the earlier callback, and that earlier callback
            // is never called.
            _allTransactions.Remove(transactionIdentifier);
        }
        _allTransactions.Add(transactionIdentifier, callback);
        
        
        
        // This assumes a sale package exists for the product id, because buyGoodsData.Id is read
        // with no null check.
        GameUtil.getAccountDataModule().SendIapRequest(shopChannelType, productIdentifier, transactionIdentifier, buyGoodsData.Id, detail,0);
    }

    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        // The handler matches on EventId.GCIapResponse, so that constant must equal
        // MessageType.GCIapResponse.
        eventSystem.subscribeEvent((int)MessageType.GCIapResponse, this);
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (EventId.GCIapResponse):
            {
                GCIapResponse eventCs = eventObject.m_eventData as GCIapResponse;
                string requestTransactionId = eventCs.requestTransactionId;
                bool appStoreVerifyResult = eventCs.appStoreVerifyResult;
                if (_allTransactions.ContainsKey(requestTransactionId))
                {
                    if (_allTransactions[requestTransactionId] != null)
                    {
                        _allTransactions[requestTransactionId](appStoreVerifyResult);
                    }
                    // The entry is removed after the call, so each callback runs at most once.
                    _allTransactions.Remove(requestTransactionId);
                }
                // A failure prompt is shown even when the transaction id was unknown; failReason
                // is looked up as a localised string key.
                if (appStoreVerifyResult == false)
                {
                    GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat(eventCs.failReason));
                }
                break;
            }
        }
    }

    private Dictionary<string, Action<bool>> _allTransactions = new Dictionary<string, Action<bool>>();
}
