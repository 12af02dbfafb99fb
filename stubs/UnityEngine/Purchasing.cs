// Billing stand-in for UnityEngine.Purchasing (Unity IAP): the store initializes, but every
// purchase answers unpaid (PaymentDeclined). Only a test's own call may change that:
// UnityPurchasing.ApproveNextPurchase() lets the next purchase through. The store then records it
// with the store's server (androidpublisher.googleapis.com, which the game's server asks to verify
// a purchase) and hands the game the Google Play receipt for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine.Networking;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Answers the listener through callbacks passed to Engine.Post; the approval counter is
    /// static, so approvals are shared by every controller and each paid purchase uses one.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true here, whatever the product; the real store reports it from its product
        /// listing.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> items = new List<Product>();
        public Product WithID(string id) => items.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IPurchasingModule { }
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        static int approved;

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() => approved++;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener);
            controller.products.items.AddRange(builder.products.Select(d => new Product(d)));
            Engine.Post(() => listener.OnInitialized(controller, new Extensions()));
        }

        class Extensions : IExtensionProvider { }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            public StoreController(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));
            public void InitiatePurchase(Product product)
            {
                Engine.Post(() =>
                {
                    if (approved == 0) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                    approved--;
                    var orderId = "GPA." + Guid.NewGuid().ToString("N");
                    var purchase = JsonSerializer.Serialize(new
                    {
                        orderId, packageName = Application.identifier, productId = product.definition.id,
                        purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), purchaseState = 0, purchaseToken = Guid.NewGuid().ToString("N")
                    });
                    var headers = new Dictionary<string, string> { ["Content-Type"] = "application/json" };
                    WebLayer.Send("POST", "https://androidpublisher.googleapis.com/__purchases", Encoding.UTF8.GetBytes(purchase), headers, reply =>
                    {
                        if (reply.error != null) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable); return; }
                        product.transactionID = orderId;
                        // This is a SHA-256 hash of the purchase JSON, not the RSA signature over
                        // it that a real Google Play receipt carries, so Google's public key will
                        // not verify it.
                        var signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(purchase)));
                        product.receipt = JsonSerializer.Serialize(new
                        {
                            Store = "GooglePlay", TransactionID = orderId,
                            Payload = JsonSerializer.Serialize(new { json = purchase, signature })
                        });
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    });
                });
            }
            /// <summary>
            /// Does nothing, and ProcessPurchase's result is ignored above, so answering Pending
            /// changes nothing; Unity IAP keeps such a purchase open until it is confirmed.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
