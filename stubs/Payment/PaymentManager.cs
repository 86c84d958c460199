// Stand-in for the store's in-app purchase plugin: answers unpaid.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using NetMessageCommon;

/// <summary>
/// Checks a store transaction (jsonData holds transactionIdentifier, productIdentifier and detail,
/// the receipt) and answers through the callback whether it is paid.
/// </summary>
public interface IPaymentVerifier
{
    void VerifyTransaction(ShopChannelType shopChannelType, string jsonData, Action<bool> callback);
}

/// <summary>
/// The plugin's own verifier: no store to ask here, so every transaction is unpaid.
/// </summary>
public class DefaultPaymentVerifier : IPaymentVerifier
{
    public void VerifyTransaction(ShopChannelType shopChannelType, string jsonData, Action<bool> callback)
    {
        callback(false);
    }
}

/// <summary>
/// A product as the store lists it.
/// </summary>
public class ProductData
{
    public string Price;
    public string CurrencyCode;
    public string ProductId;
}

/// <summary>
/// There is no store, so a purchase is never paid on its own. Only a test's own call to
/// AnswerPaidOnce lets the next Buy of a listed product come back as a store transaction,
/// which then goes to the verifier.
/// </summary>
public class PaymentManager
{
    private static readonly PaymentManager s_instance = new PaymentManager();

    private List<string> m_productIds = new List<string>();
    private IPaymentVerifier m_verifier;
    private string m_paidTransactionId;
    private string m_paidReceipt;

    public static PaymentManager Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// Replaces the listed products and the verifier.
    /// </summary>
    public void Init(List<string> productIds, IPaymentVerifier verifier)
    {
        m_productIds = new List<string>(productIds);
        m_verifier = verifier;
    }

    /// <summary>
    /// Test use only: the store answers the next purchase as paid, with this transaction id and receipt.
    /// </summary>
    public void AnswerPaidOnce(string transactionId, string receipt)
    {
        m_paidTransactionId = transactionId;
        m_paidReceipt = receipt;
    }

    public void Buy(string productId)
    {
        if (m_paidTransactionId == null || m_verifier == null || !m_productIds.Contains(productId))
        {
            UnityEngine.Debug.Log("PaymentManager.Buy(" + productId + "): not paid");
            return;
        }
        JsonObject transaction = new JsonObject();
        transaction["transactionIdentifier"] = m_paidTransactionId;
        transaction["productIdentifier"] = productId;
        transaction["detail"] = m_paidReceipt;
        m_paidTransactionId = null;
        m_paidReceipt = null;
        m_verifier.VerifyTransaction(ShopChannelType.Android, transaction.ToJsonString(), verified => UnityEngine.Debug.Log("PaymentManager.Buy(" + productId + "): verified = " + verified));
    }
}
