// Stand-in for the store, in the shape of Unity IAP (namespace UnityEngine.Purchasing). It answers
// unpaid: every purchase fails and no product has a receipt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IExtensionProvider { }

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
        void InitiatePurchase(string productId);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) => this.id = id;
        public string id { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, string receipt)
        {
            this.definition = definition;
            this.receipt = receipt;
        }
        public ProductDefinition definition { get; }
        public string receipt { get; }
        public bool hasReceipt => receipt != null;
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all) => this.all = all;
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Host.Show($"store ready: {string.Join(", ", builder.ids)}");
            // Calls OnInitialized at once, inside Initialize, with null extensions; Unity IAP
            // initializes asynchronously and passes a provider.
            listener.OnInitialized(new Store(listener, builder.ids.Select(id => new Product(new ProductDefinition(id), null)).ToArray()), null);
        }
    }

    class Store : IStoreController
    {
        readonly IStoreListener listener;
        public Store(IStoreListener listener, Product[] products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }
        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            Host.Show($"store asked for {productId}: not paid");
            // Every purchase fails at once with PaymentDeclined, and ProcessPurchase is never
            // called; Unity IAP opens the store's payment flow instead.
            listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
        }
    }
}
