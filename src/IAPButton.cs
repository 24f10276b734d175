/*
 * Buy button for one ProductId. Its label shows a placeholder, then the localized price text from
 * Purchaser. With HideOnBuy set, the button hides when the product is already owned or as soon as
 * a matching purchase completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Promises;
using UnityEngine.Purchasing;

[RequireComponent(typeof(Button))]
public class IAPButton : MonoBehaviour {

	public ProductId ProductId;
	public bool HideOnBuy;
    public string TextKey;
    public bool AutoSetText = true;

    // Use this for initialization
    void Start () {
		Text text = GetComponentInChildren<Text>();
        if (AutoSetText && text != null) {
            // The placeholder stays until the price promise resolves or fails.
            text.text = Localization.Get("loading_product");
        }

        UpdateTextFromDescription();
		GetComponent<Button>().onClick.AddListener(OnClick);
		if (HideOnBuy) {
			// An already owned product hides at once and never subscribes to purchase events.
			if (Dependencies.Get<Persistent>().SavedData.HasProduct(ProductId)) {
				gameObject.SetActive(false);
			}
			else {
				Dependencies.Get<Purchaser>().OnPurchaseCompleted += OnPurchaseCompleted;
			}
		}
	}

	void OnDestroy() {
		// Removing a handler that was never added leaves the event unchanged.
		Dependencies.Get<Purchaser>().OnPurchaseCompleted -= OnPurchaseCompleted;
	}

	void OnPurchaseCompleted(PurchaseEventArgs args) {
		// The store's product id is parsed as a ProductId name. Enum.Parse throws
		// ArgumentException for any other string.
		ProductId productId = (ProductId)(int)Enum.Parse(typeof(ProductId), args.purchasedProduct.definition.id);
		if (productId == ProductId) {
            gameObject.SetActive(false);
		}
	}

	public void UpdateTextFromDescription() {
        if (!AutoSetText) {
            return;
        }
		Text text = GetComponentInChildren<Text>();
		Promise<ProductMetadata> promise = Dependencies.Get<Purchaser>().GetProductInfo(ProductId);
		promise.Done(delegate(ProductMetadata product) {
			if (text != null) {
                // The TextKey text receives the store's localized price string as its argument.
                text.text = Localization.Get(TextKey, product.localizedPriceString);
			}
		});
		promise.Fail(delegate() {
			if (text != null) {
				// On failure a fixed English text replaces the label.
				text.text = "Product not found";
			}
		});
	}

	void OnClick() {
        Dependencies.Get<Purchaser>().BuyProduct(ProductId);
	}

}
