/*
 * A debug MonoBehaviour that draws IMGUI buttons for testing in-app purchases by hand. The buttons
 * initialise PaymentManager, buy a known product id and an unknown one, post a receipt to the
 * store's sandbox verification service, and parse sample JSON replies. Each button acts in the
 * OnGUI pass in which it reports a click.
 */
using System.Collections;
using System.Collections.Generic;
using ClientServerCommon;
using UnityEngine;

public class IAPTest : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serialises it and it can be pasted in the Inspector before the verify
    /// button is pressed.
    /// </summary>
    public string receipt_data;
    
    protected string InvalidProductId = "com.teldalor.test.productinvalid";
    protected string ValidProductId = "com.dalrezo.five.10006";
    /// <summary>
    /// Replaced by the Init button before it is used.
    /// </summary>
    protected List<string> AllProductId = new List<string>()
    {
        "com.dalrezo.five.10006",
        "com.teldalor.test.productinvalid",
    };

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnGUI()
    {
        GUILayout.BeginVertical();
        if (GUILayout.Button("Init"))
        {
            
            // Only the valid id is handed to Init, so the invalid-product button tests buying an
            // id that was never registered.
            AllProductId = new List<string>()
            {
                ValidProductId,
            };
            // The verifier passed here is DefaultPaymentVerifier, not the server-backed
            // PaymentVerifer below.
            PaymentManager.Instance.Init(AllProductId, new DefaultPaymentVerifier());
        }

        if (GUILayout.Button("Pay_ValidProduct"))
        {
            PaymentManager.Instance.Buy(ValidProductId);
        }
        if (GUILayout.Button("Pay_InValidProduct"))
        {
            PaymentManager.Instance.Buy(InvalidProductId);
        }

        if (GUILayout.Button("verifyReceiptCoroutine"))
        {
            StartCoroutine(verifyReceiptCoroutine());
        }

        if (GUILayout.Button("TestInitProductList"))
        {
            // One product entry and three repeated invalid ids; only allProductData is read below.
            string jsonString
                =
                "{\r\n  \"allProductData\" : [\r\n    {\r\n      \"price\" : 6,\r\n      \"currencyCode\" : \"zh_CN@currency=CNY\",\r\n      \"productId\" : \"com.teldalor.test.product1\"\r\n    }\r\n  ],\r\n  \"allInvalidProductData\" : [\r\n    \"com.teldalor.test.productinvalid\",\r\n    \"com.teldalor.test.productinvalid\",\r\n    \"com.teldalor.test.productinvalid\"\r\n  ]\r\n}";
            
            JSONObject didReceiveProductsReturnObject = new JSONObject(jsonString);
            JSONObject allProductData = didReceiveProductsReturnObject.GetField("allProductData");
            // If the field is not an array, nothing is logged.
            if (allProductData.IsArray)
            {
                for (int size = 0; size < allProductData.Count; size++)
                {
                    JSONObject jo = allProductData[size];
                    ProductData cellData = new ProductData();
                    cellData.Price = jo.GetField("price").ToString();
                    cellData.CurrencyCode = jo.GetField("currencyCode").ToString();
                    cellData.ProductId = jo.GetField("productId").ToString();
                    Debug.Log(string.Format("price:{0} currencycode:{1} productId:{2}", cellData.Price, cellData.CurrencyCode, cellData.ProductId));
                }
            }
        }

        if (GUILayout.Button("Test Json"))
        {
        }
        if (GUILayout.Button("Test"))
        {
            // A sample transaction reply; its fields are read into locals only to inspect them in
            // a debugger.
            string jsonString =
                " {\n  \"status\" : \"0\",\n  \"productIdentifier\" : \"com.teldalor.test.product1\",\n  \"simulatesAskToBuyInSandbox\" : \"0\",\n  \"transactionIdentifier\" : \"D2739FC8-5EA6-4DD6-B222-CE74CDA927C4\"\n}";
            JSONObject data = new JSONObject(jsonString);
            var status = data.GetField("status").i;
            var transactionIdentifier = data.GetField("transactionIdentifier").str;
            int n = 0;
        }

		// Closes the BeginVertical group; every button above sits inside it.
		GUILayout.EndVertical();
	}

	IEnumerator verifyReceiptCoroutine()
	{
		string jsonString = "{\"receipt-data\":\"xxx\"}";
		// The receipt text is inserted as it stands, with no JSON escaping.
		jsonString = jsonString.Replace("xxx", receipt_data);
		LogUtil.Info(jsonString);
		// Supplying a body makes WWW send a POST.
		WWW www = new WWW("https://sandbox.itunes.apple.com/verifyReceipt", System.Text.Encoding.UTF8.GetBytes(jsonString));
		// The coroutine resumes only after the request finishes, so the logged text is the
		// complete reply.
		yield return www;
		LogUtil.Info(www.text);
	}
}
