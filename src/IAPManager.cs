/*
 * Sets up Unity IAP purchasing and checks each completed store purchase with a game server before
 * finishing it. The constructor registers every product SKU as consumable and starts store
 * initialization only on Android or iPhone. On other platforms it reports NotMobilePlatform at
 * once, before the constructor returns. Outcomes reach the caller only through the two optional
 * callbacks. PurchaseItem depends on OnInitialized having stored the controller. ProcessPurchase
 * sends the receipt to the server and leaves the transaction pending until the server's reply
 * leads to ConfirmPendingPurchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Newtonsoft.Json;
using UniRx;
using UnityEngine.UI;

public class IAPManager : IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;

    /// <summary>
    /// Set true only by OnInitialized. Until then controller is null, so PurchaseItem must check
    /// this flag before touching it.
    /// </summary>
    private bool isInitialized = false;

    public class InitializeResult
    {
        public bool IsSuccess { get; set; }
        public InitializeError InitializeError { get; set; }
        public InitializationFailureReason FailureReason { get; set; }
    }

    public class PurchaseResult
    {
        public bool IsSuccess { get; set; }
        public PurchaseError PurchaseError { get; set; }
        public PurchaseFailureReason PurchaseFailureReason { get; set; }
        public string Message { get; set; }
    }

    public enum InitializeError
    {
        None,
        NotMobilePlatform,
        InitializeFail,
    }

    public enum PurchaseError
    {
        None,
        ShopNotInitialized,
        ProductNotAvailable,
        CantParseReceipt,
        ShopPurchaseFail,
        ValidationRequestError,
        ValidationServerError,
        TransactionExist,
        EmptyTransaction,
        NotValid,
    }

    /// <summary>
    /// Either callback may be null. InitializeEnd and PurchaseEnd then drop the result without
    /// raising an error.
    /// </summary>
    private Action<InitializeResult> onInitializeEnd;
    private Action<PurchaseResult> onPurchaseEnd;

    public IAPManager(List<GetSMProductsResponse.Product> products, Action<InitializeResult> onInitializeEnd = null, Action<PurchaseResult> onPurchaseEnd = null)
    {
        this.onInitializeEnd = onInitializeEnd;
        this.onPurchaseEnd = onPurchaseEnd;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (var product in products)
        {
            builder.AddProduct(product.SKU, ProductType.Consumable);
        }

        // Without a store on other platforms, UnityPurchasing.Initialize is skipped, so
        // OnInitialized never runs and isInitialized stays false.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UnityPurchasing.Initialize(this, builder);
        }
        else
        {
            InitializeEnd(new InitializeResult { IsSuccess = false, InitializeError = InitializeError.NotMobilePlatform });
        }
    }

    private void InitializeEnd(InitializeResult result)
    {
        if (onInitializeEnd != null)
        {
            onInitializeEnd.Invoke(result);
        }
    }

    private void PurchaseEnd(PurchaseResult result)
    {
        if (onPurchaseEnd != null)
        {
            onPurchaseEnd.Invoke(result);
        }
    }

    /// <summary>
    /// Does not report success itself. A started purchase ends later in ProcessPurchase or
    /// OnPurchaseFailed, which call PurchaseEnd.
    /// </summary>
    public void PurchaseItem(string SKU)
    {
        if (isInitialized)
        {
            Product product = controller.products.WithID(SKU);
            if (product.availableToPurchase)
            {
                controller.InitiatePurchase(product);
            }
            else
            {
                PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.ProductNotAvailable });
            }
        }
        else
        {
            PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.ShopNotInitialized });
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        isInitialized = true;

        InitializeEnd(new InitializeResult { IsSuccess = true });
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        isInitialized = false;
        InitializeEnd(new InitializeResult { IsSuccess = false, InitializeError = InitializeError.InitializeFail, FailureReason = error });
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Parses the Unity IAP unified receipt JSON, whose Store and Payload keys are read below.
        var receipt = (Dictionary<string, object>)UnityEngine.Purchasing.MiniJson.JsonDecode(e.purchasedProduct.receipt);

        if (receipt == null)
        {
            PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.CantParseReceipt });
            // An unreadable receipt is finished here with Complete, so the store closes the
            // transaction without any server check.
            return PurchaseProcessingResult.Complete;
        }

        var store = (string)receipt["Store"];
        var payload = (string)receipt["Payload"];

        var application = new SMBuyProductRequest { BuyType = "buy" };

        // On Android the payload is itself JSON holding the purchase data and its signature. On
        // iPhone the whole payload is sent as the app receipt.
        if (Application.platform == RuntimePlatform.Android)
        {
            var payloadDic = (Dictionary<string, object>)UnityEngine.Purchasing.MiniJson.JsonDecode(payload);
            var json = (string)payloadDic["json"];
            var signature = (string)payloadDic["signature"];
            application.DataSignature = signature;
            application.PurchaseData = json;
            application.PlatformId = 2;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            application.AppReceipt = payload;
            application.PlatformId = 1;
        }


        // The server reply arrives after this method has returned Pending. Confirmation therefore
        // happens inside these handlers.
        RestController.Instance.SMBuyProductsRequest(application).Subscribe(x =>
        {
            var response = JsonConvert.DeserializeObject<SMBuyProductResponse>(x);
            if (response.IsStatusOk())
            {
                if (response.data != null && response.data.Transactions != null && response.data.Transactions.Count > 0)
                {
                    // Each returned transaction triggers its own PurchaseEnd, so one purchase can
                    // fire onPurchaseEnd several times. For example, two transactions give two
                    // callbacks. Every branch confirms the product matching the transaction's SKU.
                    foreach (var kvp in response.data.Transactions)
                    {
                        var transaction = kvp.Value;
                        var item = controller.products.WithID(transaction.SKU);
                        if (transaction.IsOk())
                        {
                            controller.ConfirmPendingPurchase(item);
                            PurchaseEnd(new PurchaseResult { IsSuccess = true });
                        }
                        else if (transaction.IsTransactionAlreadyExist())
                        {
                            controller.ConfirmPendingPurchase(item);
                            PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.TransactionExist });
                        }
                        else
                        {
                            controller.ConfirmPendingPurchase(item);
                            PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.NotValid });
                        }
                    }
                }
                else
                {
                    // The reply lists no transaction SKUs, so the product from the store event is
                    // confirmed instead.
                    controller.ConfirmPendingPurchase(e.purchasedProduct);
                    PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.EmptyTransaction });
                }
            }
            else
            {
                // On a server-side rejection or a request error, nothing is confirmed, so the
                // purchase stays pending in the store.
                PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.ValidationServerError });
            }
        }, er =>
        {
            PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.ValidationRequestError, Message = er.Message });
        });
        // Pending tells Unity IAP not to finish the transaction until ConfirmPendingPurchase is
        // called.
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // Covers failures reported by the store itself before any server check. The store's reason
        // is passed through alongside ShopPurchaseFail.
        PurchaseEnd(new PurchaseResult { IsSuccess = false, PurchaseError = PurchaseError.ShopPurchaseFail, PurchaseFailureReason = r });
    }
}
