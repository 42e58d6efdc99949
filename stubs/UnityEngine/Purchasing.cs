// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reached; the products are the ones configured, every purchase is declined as unpaid, restore finds nothing, and only a test's CompletePurchaseForTest makes a purchase go through.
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
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController aController, IExtensionProvider aExtensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs aArgs);
        void OnPurchaseFailed(Product aProduct, PurchaseFailureReason aReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product aProduct);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> aCallback);
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        internal ProductDefinition(string aId)
        {
            id = aId;
            storeSpecificId = aId;
        }
    }

    // No store answers, so no price, currency or title is known beyond the product id.
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string isoCurrencyCode { get; private set; }

        internal ProductMetadata(string aTitle)
        {
            localizedPriceString = string.Empty;
            localizedTitle = aTitle;
            isoCurrencyCode = string.Empty;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true in this stub, whereas Unity sets it from what the store reports for the
        /// product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        internal Product(ProductDefinition aDefinition)
        {
            definition = aDefinition;
            metadata = new ProductMetadata(aDefinition.id);
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> myProducts;

        internal ProductCollection(List<Product> aProducts)
        {
            myProducts = aProducts;
        }

        public Product WithID(string aId)
        {
            return myProducts.Find(p => p.definition.id == aId);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product aProduct)
        {
            purchasedProduct = aProduct;
        }
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule s_instance = null;

        public static StandardPurchasingModule Instance()
        {
            if (s_instance == null)
            {
                s_instance = new StandardPurchasingModule();
            }
            return s_instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> myProducts = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule aModule)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type argument is dropped here, whereas Unity keeps it on the product's
        /// definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string aId, ProductType aType)
        {
            myProducts.Add(new ProductDefinition(aId));
            return this;
        }
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public static class UnityPurchasing
    {
        private static Store s_store = null;

        public static void Initialize(IStoreListener aListener, ConfigurationBuilder aBuilder)
        {
            s_store = new Store(aListener, aBuilder.myProducts);
            Debug.Log("Purchasing initialized with " + aBuilder.myProducts.Count + " products (no store: purchases are declined)");
            // OnInitialized runs before Initialize returns, with the store as both controller and
            // extension provider, whereas Unity initializes asynchronously and calls the listener
            // later.
            aListener.OnInitialized(s_store, s_store);
        }

        // Test hook: the only way a purchase goes through. Hands the product to the listener's ProcessPurchase;
        // false if not initialized or the product was not configured.
        public static bool CompletePurchaseForTest(string aProductId)
        {
            Product product = s_store != null ? s_store.products.WithID(aProductId) : null;
            if (product == null)
            {
                Debug.Log("CompletePurchaseForTest: no such product: " + aProductId);
                return false;
            }

            Debug.Log("Purchase completed by test: " + aProductId);
            s_store.myListener.ProcessPurchase(new PurchaseEventArgs(product));
            return true;
        }

        //-----------------------------------------------------------
        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener myListener;
            private readonly ProductCollection myProducts;

            public Store(IStoreListener aListener, List<ProductDefinition> aDefinitions)
            {
                myListener = aListener;
                myProducts = new ProductCollection(aDefinitions.ConvertAll(d => new Product(d)));
            }

            public ProductCollection products { get { return myProducts; } }

            public void InitiatePurchase(Product aProduct)
            {
                Debug.Log("Purchase declined (unpaid): " + aProduct.definition.id);
                myListener.OnPurchaseFailed(aProduct, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> aCallback)
            {
                Debug.Log("RestoreTransactions: nothing to restore");
                aCallback(true);
            }
        }
    }
}
