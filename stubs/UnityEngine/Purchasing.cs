// Billing stand-in for UnityEngine.Purchasing (Unity IAP): the store initializes, but every
// purchase answers unpaid (PaymentDeclined). Only a test's own call may change that:
// UnityPurchasing.ApproveNextPurchase(receipt) makes the next purchase go through with that receipt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public string storeSpecificId => id;
        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt => receipt != null;
    }

    public class ProductCollection
    {
        internal readonly List<Product> items = new List<Product>();
        public Product WithID(string id) => items.FirstOrDefault(p => p.definition.id == id);
        public Product[] all => items.ToArray();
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
        static readonly Queue<string> approved = new Queue<string>();

        /// <summary>For tests only: the next purchase succeeds and carries this receipt.</summary>
        public static void ApproveNextPurchase(string receipt) => approved.Enqueue(receipt);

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
                    if (approved.Count == 0) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                    product.receipt = approved.Dequeue();
                    product.transactionID = Guid.NewGuid().ToString("N");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
