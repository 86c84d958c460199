using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using NetMessageCommon;
using UnityEngine;
using Xunit;

// PaymentVerifer on the started client; GCIapResponse comes in as the socket client dispatches it.
[Collection("Client")]
public class PaymentTests
{
    // A response for a stored transaction runs its callback once with the store's verdict; any other id runs none.
    [Theory]
    [InlineData(true, true)]
    [InlineData(true, false)]
    [InlineData(false, false)]
    public void PaymentVerifer_AnswersAStoredTransactionOnce(bool knownTransaction, bool verified)
    {
        PaymentVerifer verifier = new PaymentVerifer();
        List<bool> answers = new List<bool>();
        JsonObject transaction = new JsonObject { ["transactionIdentifier"] = "t-2", ["productIdentifier"] = "gold_small", ["detail"] = "receipt" };
        try
        {
            verifier.VerifyTransaction(ShopChannelType.Android, transaction.ToJsonString(), answers.Add);

            GCIapResponse response = new GCIapResponse { requestTransactionId = knownTransaction ? "t-2" : "t-3", appStoreVerifyResult = verified, failReason = "ConnectServerFailed" };
            GameUtil.DispatchEvent(MessageType.GCIapResponse, response);
            GameUtil.DispatchEvent(MessageType.GCIapResponse, response);

            Assert.Equal(knownTransaction ? new List<bool> { verified } : new List<bool>(), answers);
        }
        finally
        {
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(verifier);
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.PromptViewModule);
        }
    }

    // IAPTest's debug button parses a store product list and prints its fields (JSON text, quotes kept).
    [Fact]
    public void IAPTest_PrintsTheStoreProductList()
    {
        List<string> logs = new List<string>();
        Application.LogCallback record = (condition, stackTrace, type) => logs.Add(condition);
        Application.logMessageReceived += record;
        GameObject host = new GameObject("IAPTest");
        try
        {
            host.AddComponent<IAPTest>();
            GUI.PressButton("TestInitProductList");
            EngineLoop.Frame(1f / 30f);
            Assert.Contains("price:6 currencycode:\"zh_CN@currency=CNY\" productId:\"com.teldalor.test.product1\"", logs);
        }
        finally
        {
            Application.logMessageReceived -= record;
            GameObject.Destroy(host);
        }
    }
}
