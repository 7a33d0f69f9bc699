using System;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GamePurchasing
{
    /// <summary>
    /// In-app purchases through Unity IAP. A bought product becomes an IAPData that stays pending
    /// in the store until the reward is claimed and RemoveTransaction confirms it. Results are
    /// posted: "PurchaseInitialized", "BuyProductResult" (UserInfo the ShopProductConfig, Source
    /// the Product) and "PurchaseFailed" (Source the Product, UserInfo the PurchaseFailureReason).
    /// </summary>
    public class IAPManager : SingletonData<IAPManager>, IStoreListener
    {
        public const string PurchaseInitialized = "PurchaseInitialized";
        public const string PurchaseFailed = "PurchaseFailed";

        private IStoreController _controller;
        private IExtensionProvider _extensions;
        private bool _initializing;
        private readonly Dictionary<string, ShopProductConfig> _configs = new Dictionary<string, ShopProductConfig>();
        private readonly List<IAPData> _transactions = new List<IAPData>();

        /// <summary>
        /// True when the store said purchasing is unavailable on this device.
        /// </summary>
        public bool billingDisabled { get; private set; }

        /// <summary>
        /// Starts the store with the configured products; later calls are ignored.
        /// </summary>
        public void Initialize(IEnumerable<ShopProductConfig> productConfigs)
        {
            if (_controller != null || _initializing)
            {
                return;
            }

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (ShopProductConfig config in productConfigs)
            {
                _configs[config.ProductIdentifier] = config;
                builder.AddProduct(config.ProductIdentifier, GetProductType(config.Type));
            }

            _initializing = true;
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// The store's product, null until the store is initialized or when it has no such product.
        /// </summary>
        public Product GetProduct(string productIdentifier)
        {
            return _controller != null ? _controller.products.WithID(productIdentifier) : null;
        }

        /// <summary>
        /// Asks the store to buy the product; false when the purchase cannot start (store not
        /// ready, billing disabled, unknown product). The outcome is posted later.
        /// </summary>
        public bool PurchaseProduct(string productIdentifier)
        {
            if (_controller == null || billingDisabled)
            {
                return false;
            }

            Product product = _controller.products.WithID(productIdentifier);
            if (product == null || !product.availableToPurchase)
            {
                return false;
            }

            _controller.InitiatePurchase(product);
            return true;
        }

        /// <summary>
        /// True when the player owns a product that a restore would bring back (a bought
        /// non-consumable or subscription).
        /// </summary>
        public bool NeedRestoreButton()
        {
            if (_controller == null)
            {
                return false;
            }
            foreach (Product product in _controller.products.all)
            {
                if (product.hasReceipt && product.definition.type != ProductType.Consumable)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called once NeedRestoreButton found something to restore, so the store is initialized.
        /// </summary>
        public void RestorePurchasedProducts(Action<bool> callback)
        {
            _extensions.GetExtension<IAppleExtensions>().RestoreTransactions(callback);
        }

        /// <summary>
        /// Opens the device's mail composer with a mailto: address; the titles are the composer's own.
        /// </summary>
        public void SendMail(string subject, string recipient, string body, string sendTitle, string cancelTitle, string okTitle)
        {
            Application.OpenURL("mailto:" + recipient + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
        }

        /// <summary>
        /// Bought and verified transactions whose reward is not claimed yet.
        /// </summary>
        public List<IAPData> GetVerifiedIAPData()
        {
            return _transactions.FindAll(data => data.status == IAPStatus.Verified);
        }

        /// <summary>
        /// Drops the transaction; with confirm the store is told it is done with.
        /// </summary>
        public void RemoveTransaction(IAPData data, bool confirm)
        {
            _transactions.Remove(data);
            if (confirm)
            {
                _controller.ConfirmPendingPurchase(_controller.products.WithID(data.storeProductId));
            }
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _initializing = false;
            _controller = controller;
            _extensions = extensions;
            billingDisabled = false;
            Debug.Log("IAPManager initialized");
            NotificationCenter.Default.Post(PurchaseInitialized, this, null);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _initializing = false;
            billingDisabled = error == InitializationFailureReason.PurchasingUnavailable;
            Debug.Log("IAPManager initialize failed " + error);
        }

        /// <summary>
        /// Keeps the purchase pending in the store until its reward is claimed.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Product product = e.purchasedProduct;
            ShopProductConfig config;
            if (!_configs.TryGetValue(product.definition.id, out config))
            {
                Debug.Log("IAPManager unknown product " + product.definition.id);
                return PurchaseProcessingResult.Complete;
            }

            IAPData data = _transactions.Find(item => item.transactionId == product.transactionID);
            if (data == null)
            {
                data = new IAPData();
                data.productId = config.ProductId.ToString();
                data.storeProductId = product.definition.id;
                data.transactionId = product.transactionID;
                data.receipt = product.receipt;
                _transactions.Add(data);
            }
            // The stand-in store's receipts need no server check: a receipt is a verified purchase.
            data.status = string.IsNullOrEmpty(data.receipt) ? IAPStatus.VerifyFailed : IAPStatus.Verified;
            Debug.Log(string.Format("IAPManager purchased {0} {1}", product.definition.id, data.status));

            NotificationCenter.Default.Post(ShopNotification.BuyProductResult, product, config);
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log(string.Format("IAPManager purchase failed {0} {1}", product.definition.id, reason));
            NotificationCenter.Default.Post(PurchaseFailed, product, reason);
        }

        #endregion

        private static ProductType GetProductType(string type)
        {
            if (type == ShopProductType.vip)
            {
                return ProductType.Subscription;
            }
            if (type == ShopProductType.removeAds)
            {
                return ProductType.NonConsumable;
            }
            return ProductType.Consumable;
        }
    }
}
