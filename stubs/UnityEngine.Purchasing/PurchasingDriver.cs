// Stand-in for Unity IAP (UnityEngine.Purchasing): the store itself and its driver for tests, which alone can make a purchase go through.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
    /// <summary>
    /// The stand-in store. Purchases are answered on the next frame: PaymentDeclined, unless
    /// ApproveNextPurchase was called, in which case ProcessPurchase gets the product with a
    /// receipt. A purchase left Pending stays owned until ConfirmPendingPurchase.
    /// </summary>
    public static class PurchasingDriver {
        /// <summary>The localized price of every product.</summary>
        private const string Price = "$0.99";

        private static bool _approveNext;

        /// <summary>Lets the next purchase succeed (tests only).</summary>
        public static void ApproveNextPurchase() {
            _approveNext = true;
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions) {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in definitions) {
                products.Add(new Product(definition, new ProductMetadata(Price)));
            }
            var store = new Store(listener, new ProductCollection(products));
            Debug.Log("store: initialized with " + products.Count + " products");
            listener.OnInitialized(store, store);
        }

        private static void NextFrame(Action action) {
            Action handler = null;
            handler = () => {
                EngineLoop.onUpdate -= handler;
                action();
            };
            EngineLoop.onUpdate += handler;
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions {
            private readonly IStoreListener _listener;
            private readonly ProductCollection _products;
            private int _transactions;

            public Store(IStoreListener listener, ProductCollection products) {
                _listener = listener;
                _products = products;
            }

            public ProductCollection products {
                get { return _products; }
            }

            public void InitiatePurchase(Product product) {
                Debug.Log("store: purchase " + product.definition.id);
                bool approved = _approveNext;
                _approveNext = false;
                NextFrame(() => {
                    if (!approved) {
                        Debug.Log("store: payment declined " + product.definition.id);
                        _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    _transactions++;
                    product.transactionID = "stand-in-" + _transactions;
                    product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + product.definition.id + "\"}";
                    Debug.Log("store: purchased " + product.definition.id);
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            public void ConfirmPendingPurchase(Product product) {
                Debug.Log("store: confirmed " + product.definition.id);
                if (product.definition.type == ProductType.Consumable) {
                    product.receipt = null;
                }
            }

            public T GetExtension<T>() where T : IStoreExtension {
                return this is T extension ? extension : default(T);
            }

            /// <summary>Hands every owned non-consumable or subscription to ProcessPurchase again.</summary>
            public void RestoreTransactions(Action<bool> callback) {
                Debug.Log("store: restore transactions");
                foreach (Product product in _products.all) {
                    if (product.hasReceipt && product.definition.type != ProductType.Consumable) {
                        _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                }
                if (callback != null) {
                    callback(true);
                }
            }
        }
    }
}
