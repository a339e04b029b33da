// Stand-in for Unity IAP (UnityEngine.Purchasing, legacy IStoreListener API). No store: every purchase is
// declined unless a test called StandInStore.ApproveNextPurchase() first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId => id;
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it stays false until the store has returned
        /// metadata for the product.
        /// </summary>
        public bool availableToPurchase => true;

        public override string ToString()
        {
            return definition.id;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// Ignores the modules it is given and returns a new, empty builder, unlike Unity IAP,
        /// where the module chooses the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls OnInitialized at once and never OnInitializeFailed, whereas Unity IAP reports back
        /// later, after the store answers.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StandInController(listener);
            foreach (var d in builder.definitions)
                controller.products.all.Add(new Product(d));
            listener.OnInitialized(controller, new StandInExtensions());
        }
    }

    public static class StandInStore
    {
        public static List<string> Requests = new List<string>();
        static bool approved;

        // Only a test calls this: the next InitiatePurchase goes through to ProcessPurchase.
        public static void ApproveNextPurchase()
        {
            approved = true;
        }

        internal static bool TakeApproval()
        {
            bool a = approved;
            approved = false;
            return a;
        }

        internal static void Reset()
        {
            Requests.Clear();
            approved = false;
        }
    }

    class StandInController : IStoreController
    {
        readonly IStoreListener listener;

        public StandInController(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products { get; } = new ProductCollection();

        public void InitiatePurchase(Product product)
        {
            StandInStore.Requests.Add(product.definition.id);
            // The PurchaseProcessingResult that ProcessPurchase returns is dropped, so Pending
            // changes nothing here; Unity IAP keeps a Pending purchase open until it is confirmed.
            if (StandInStore.TakeApproval())
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            else
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    class StandInExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : class
        {
            return this as T;
        }

        // Nothing to restore: confirms at once and delivers no purchase.
        public void RestoreTransactions(Action<bool> callback)
        {
            callback?.Invoke(true);
        }
    }
}
