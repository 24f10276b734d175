// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that never charges; every purchase is declined.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing;

public enum ProductType { Consumable, NonConsumable, Subscription }
public enum PurchaseProcessingResult { Complete, Pending }
public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable,
    SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public interface IStoreController
{
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
}

public interface IStoreExtension { }

public interface IExtensionProvider
{
    T GetExtension<T>() where T : IStoreExtension;
}

public interface IAppleExtensions : IStoreExtension
{
    void RestoreTransactions(Action<bool> callback);
}

public static class AppleAppStore
{
    public const string Name = "AppleAppStore";
}

public static class GooglePlay
{
    public const string Name = "GooglePlay";
}

// Store-specific ids of one product; the stand-in store needs none of them.
public class IDs : IEnumerable
{
    public void Add(string id, params string[] stores) { }

    public IEnumerator GetEnumerator()
    {
        yield break;
    }
}

public class ProductDefinition
{
    public string id;
    public string storeSpecificId;
}

public class ProductMetadata
{
    public string localizedPriceString;
}

public class Product
{
    public ProductDefinition definition;
    public ProductMetadata metadata;
    public bool availableToPurchase;
    public string transactionID;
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
    public Product purchasedProduct;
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
    internal readonly ProductCollection products = new ProductCollection();

    public static ConfigurationBuilder Instance(StandardPurchasingModule module)
    {
        return new ConfigurationBuilder();
    }

    public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
    {
        // Every product here gets the same price text, is available, and uses its own id as the
        // store id. Unity IAP fills these from the store and the IDs list.
        products.all.Add(new Product
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id },
            metadata = new ProductMetadata { localizedPriceString = "$0.99" },
            availableToPurchase = true
        });
        return this;
    }
}

// Starts the store, which answers at once.
public static class UnityPurchasing
{
    static StoreController controller;

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        controller = new StoreController { listener = listener, products = builder.products };
        // This stub always succeeds, at once and within this call. Unity IAP answers later and can
        // call OnInitializeFailed instead.
        listener.OnInitialized(controller, controller);
    }

    // For tests only: the store approves a purchase of this product, as if it were paid.
    public static void ApprovePurchase(string productId)
    {
        Product product = controller.products.WithID(productId);
        product.transactionID = "test-" + productId;
        // The Complete or Pending result is ignored here. Unity IAP keeps a Pending purchase open
        // until it is confirmed.
        controller.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
    }
}

class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
{
    internal IStoreListener listener;

    public ProductCollection products { get; internal set; }

    public void InitiatePurchase(Product product)
    {
        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }

    public T GetExtension<T>() where T : IStoreExtension
    {
        return this is T extension ? extension : default(T);
    }

    public void RestoreTransactions(Action<bool> callback)
    {
        // This stub reports success without calling ProcessPurchase. Restoring in Unity IAP calls
        // ProcessPurchase for each restored product.
        callback?.Invoke(true);
    }
}
