// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the added products and takes no payment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only Consumable; Unity IAP also has NonConsumable and Subscription.
    /// </summary>
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { T GetExtension<T>(); }

    public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    // Store-specific ids of a product: store name -> id.
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string store in stores) ids[store] = id; }
        internal string For(string store) => ids.TryGetValue(store, out string id) ? id : null;
        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Always takes the GooglePlay id, or the product id if that is missing, whatever the
            // platform; Unity IAP picks the id for the store in use.
            products.all.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = storeIDs?.For("GooglePlay") ?? id },
                availableToPurchase = true,
            });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool payNext;

        // Tests only: the next purchase is answered as paid, once.
        public static void PayNextPurchase() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[Store] initialize with " + string.Join(", ", builder.products.all.Select(p => p.definition.id)));
            var store = new Store(listener, builder.products);
            // Initialization always succeeds: OnInitializeFailed is never called, and every
            // product is available to purchase.
            Engine.After(0f, () => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public T GetExtension<T>() => this is T extension ? extension : default;

            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("[Store] restore transactions: none");
                // Always reports false and replays nothing; on Apple's store a restore sends owned
                // purchases through ProcessPurchase again.
                Engine.After(0f, () => callback(false));
            }

            // Unpaid unless a test asked for one paid purchase.
            public void InitiatePurchase(Product product)
            {
                bool paid = payNext;
                payNext = false;
                Debug.Log("[Store] purchase " + product.definition.id + (paid ? ": paid" : ": not paid"));
                Engine.After(0f, () =>
                {
                    if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                });
            }
        }
    }
}
