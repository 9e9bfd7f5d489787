// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store with the configured products and
// fixed price tiers. Purchases answer unpaid (OnPurchaseFailed) unless a test sets FakeStore.PayNext.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return s_instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored here; in Unity IAP they supply the store that the builder
        /// configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped here: a definition keeps only its id, which also serves as
        /// its store-specific id.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_products.RemoveAll(p => p.id == id);
            m_products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public ProductMetadata(string priceString) { localizedPriceString = priceString; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// This is always true here, whatever the product; in Unity IAP it depends on what the
        /// store reports.
        /// </summary>
        public bool availableToPurchase => true;
        public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    public class ProductCollection
    {
        public Product[] all { get; }
        public ProductCollection(Product[] products) { all = products; }
        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Initialization answers synchronously inside this call and fails only when no product was
        /// added; Unity IAP answers later, once the store has replied.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new FakeStore(listener, builder.m_products);
            Host.Log("[IAP] initialized, " + store.products.all.Length + " products");
            if (store.products.all.Length == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(store, store);
        }
    }

    // The local store. PayNext is for tests only: when true, the next purchase is paid (ProcessPurchase).
    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool PayNext;
        private static readonly decimal[] Tiers = { 0.99m, 4.99m, 9.99m, 19.99m };
        private readonly IStoreListener m_listener;

        public ProductCollection products { get; }

        internal FakeStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            m_listener = listener;
            var list = new Product[definitions.Count];
            for (int i = 0; i < list.Length; i++)
            {
                string id = definitions[i].id;
                // An id that ends in a digit picks its tier by that digit modulo four, so "coins3"
                // costs $19.99 and "coins5" costs $4.99. Any other id uses its list position, so
                // the product at index 2 costs $9.99.
                decimal price = Tiers[(char.IsDigit(id[id.Length - 1]) ? id[id.Length - 1] - '0' : i) % Tiers.Length];
                list[i] = new Product(definitions[i], new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture)));
            }
            products = new ProductCollection(list);
        }

        public void InitiatePurchase(Product product)
        {
            if (PayNext)
            {
                PayNext = false;
                Host.Log("[IAP] paid " + product.definition.id + " " + product.metadata.localizedPriceString);
                m_listener.ProcessPurchase(new PurchaseEventArgs(product));
                return;
            }
            Host.Log("[IAP] unpaid " + product.definition.id + " " + product.metadata.localizedPriceString);
            m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        /// <summary>
        /// Restoring always reports success at once and restores nothing.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Host.Log("[IAP] restore: no purchases to restore");
            callback(true);
        }
    }
}
