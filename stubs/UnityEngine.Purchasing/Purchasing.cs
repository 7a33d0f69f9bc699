// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initializes with the products it is given and answers unpaid: every purchase fails with PaymentDeclined unless a test calls PurchasingDriver.ApproveNextPurchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
    /// <summary>
    /// Imitates the types of Unity IAP; the store that answers through them is PurchasingDriver.
    /// </summary>
    public enum ProductType {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined
    }

    public enum PurchaseProcessingResult {
        Complete,
        Pending
    }

    public class ProductDefinition {
        public ProductDefinition(string id, ProductType type) {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata {
        public ProductMetadata(string localizedPriceString) {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; private set; }
    }

    public class Product {
        internal Product(ProductDefinition definition, ProductMetadata metadata) {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase {
            // This is always true here, while in Unity IAP it follows what the store reports for
            // the product.
            get { return true; }
        }

        /// <summary>Set once bought; a consumable's is cleared when its purchase is confirmed.</summary>
        public bool hasReceipt {
            get { return receipt != null; }
        }

        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection {
        private readonly List<Product> _products;

        internal ProductCollection(List<Product> products) {
            _products = products;
        }

        public Product[] all {
            get { return _products.ToArray(); }
        }

        public Product WithID(string id) {
            return _products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs {
        internal PurchaseEventArgs(Product purchasedProduct) {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension {
    }

    public interface IExtensionProvider {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule {
    }

    public class StandardPurchasingModule : IPurchasingModule {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() {
            return _instance;
        }
    }

    public class ConfigurationBuilder {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder() {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
            // The modules are ignored here, while Unity IAP uses them to choose and set up the
            // store.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing {
        /// <summary>The store answers at once: OnInitialized with every product given.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            // OnInitialized runs before this returns, while Unity IAP reports initialization
            // asynchronously.
            PurchasingDriver.Initialize(listener, builder.products);
        }
    }
}
