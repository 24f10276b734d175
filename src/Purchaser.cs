using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using devm;
using Promises;

/// <summary>
/// Wraps Unity IAP: registers every ProductId as non-consumable, buys and restores them, and shows
/// a spinner while a request is pending.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

    public GameObject LoadingSpinnerPrefab;

    private GameObject loadingSpinner;

    /// <summary>
    /// Static so later Purchaser instances reuse an existing store connection instead of
    /// initializing again.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public event Action<UnityEngine.Purchasing.PurchaseEventArgs> OnPurchaseCompleted;

    void Awake() {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null) {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        Dependencies.Set<Purchaser>(this);
    }

    public void InitializePurchasing() {
        // If we have already connected to Purchasing ...
        if (IsInitialized()) {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        var productValues = Enum.GetValues(typeof(ProductId));
        // Each enum member is registered under its name as the generic id; its IAPHelper entry
        // supplies the per-store ids.
        foreach (ProductId prodId in productValues) {
            var prod = IAPHelper.GetId(prodId);
            builder.AddProduct(prodId.ToString(), ProductType.NonConsumable, new IDs
            {
                { prod.Apple, AppleAppStore.Name },
                { prod.Google, GooglePlay.Name },
            });
        }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both are set together in OnInitialized; until then purchases and restores fail immediately.
    /// </summary>
    private bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// The promise settles only after initialization succeeds; if it never does, the promise stays
    /// pending.
    /// </summary>
    public Promise<ProductMetadata> GetProductInfo(ProductId productId) {
        var def = new Deferred<ProductMetadata>();

        StartCoroutine(GetProductInfoDo(productId, def));

        return def.Promise();
    }

    private IEnumerator GetProductInfoDo(ProductId productId, Deferred<ProductMetadata> def) {

        // Polls each frame until the store is ready.
        yield return new WaitWhile(() => !IsInitialized());

        var product = m_StoreController.products.WithID(productId.ToString());
        // An id unknown to the store rejects the promise, which IAPButton shows as a failure text.
        if (product == null) {
            def.Reject();
        }
        else {
            def.Resolve(product.metadata);
        }
    }


    public void BuyProduct(ProductId productId) {
        BuyProductID(productId.ToString());
    }


    void BuyProductID(string productId) {
        // The spinner stays up until ProcessPurchase or OnPurchaseFailed hides it, so every early
        // exit below has to hide it itself.
        ShowLoadingSpinner(true);

        try {
            // If Purchasing has been initialized ...
            if (IsInitialized()) {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase) {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                else {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    ShowLoadingSpinner(false);
                    ShowMessage("Purchase Failed\nNot purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID FAIL. Not initialized.");
                ShowLoadingSpinner(false);
                ShowMessage("Purchase Failed\nBuy Product failed. Not initialized.");
            }
        }
        catch (Exception e) {
            // Any exception hides the spinner and shows the exception text to the user.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            ShowLoadingSpinner(false);
            ShowMessage("Purchase Failed\nException during purchase. " + e);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // Every branch below hides this again, on Apple platforms only once RestoreTransactions
        // calls back.
        ShowLoadingSpinner(true);
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            ShowLoadingSpinner(false);
            ShowMessage("Purchase Failed\nBuy Product failed. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                ShowLoadingSpinner(false);
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            ShowLoadingSpinner(false);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("IAP OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Ownership is stored and saved before listeners are notified, so it persists even if a
    /// listener throws; returning Complete tells the store the purchase is fully processed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        ProductId productId = (ProductId)(int)Enum.Parse(typeof(ProductId), args.purchasedProduct.definition.id);
        Dependencies.Get<Persistent>().SavedData.AddIAPProduct(productId);
        Dependencies.Get<Persistent>().Save();
        Debug.Log("Product bought: " + productId);

        Debug.Log("Product transactionID: " + args.purchasedProduct.transactionID);

        ShowLoadingSpinner(false);
        // Null when no IAPButton with HideOnBuy is subscribed.
        if (OnPurchaseCompleted != null) {
            OnPurchaseCompleted(args);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        ShowLoadingSpinner(false);
        ShowMessage(String.Format("Purchase Failed\nPurchase Failure Reason: {0}", StringUtils.SplitCamelCase(failureReason.ToString())));
    }

    private void ShowLoadingSpinner(bool show) {
        if (show) {
            // At most one spinner exists; hiding destroys it and the next show creates a fresh
            // one.
            if (loadingSpinner == null) {
                loadingSpinner = GameObject.Instantiate(LoadingSpinnerPrefab);
                loadingSpinner.transform.SetParent(Dependencies.Get<GenericDialogManager>().Canvas.transform, false);
            }
        }
        else {
            GameObject.Destroy(loadingSpinner);
        }
    }

    private void ShowMessage(string message) {
        Dependencies.Get<GenericDialogManager>().AddMessage(message);
    }

}
