// Stand-in for Unity IAP (UnityEngine.Purchasing), the app-store billing service the game's StoreManager sells
// its real-money products through. Billing can't be had here: the store answers every purchase unpaid.
// Only a test's own call to StandInStore.ApproveNextPurchase lets one purchase be paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder._products);
            listener.OnInitialized(store, store);
        }
    }

    // The store the listener is given: it knows the products it was set up with and answers each purchase.
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static readonly HashSet<string> _approved = new HashSet<string>();

        private readonly IStoreListener _listener;
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();

        internal StandInStore(IStoreListener listener, List<ProductDefinition> products)
        {
            _listener = listener;
            foreach (ProductDefinition definition in products)
            {
                _products[definition.id] = new Product(definition);
            }
        }

        // For tests only: the next purchase of this product is paid. Nothing in the game, host or settings calls it.
        public static void ApproveNextPurchase(string productId)
        {
            _approved.Add(productId);
        }

        public void InitiatePurchase(string productId)
        {
            Product product;
            _products.TryGetValue(productId, out product);
            if (product != null && _approved.Remove(productId))
            {
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        // nothing has been paid for in this store, so there is nothing to restore
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
