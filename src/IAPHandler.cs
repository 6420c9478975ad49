using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Handles in-app purchases through the platform store.
/// Each registered product carries a processor that is run when the product is purchased.
/// </summary>
public class IAPHandler : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Whether or not in-app purchase persistence is stubbed. 
	/// If true, purchases will bypass the platform store and ask this class to process the purchase.
	/// </summary>
	public bool debug_mode;

	/// <summary>
	/// Store controller.
	/// </summary>
	static IStoreController store_controller;

	/// <summary>
	/// Store extension provider.
	/// </summary>
	static IExtensionProvider store_extension_provider;

	/// <summary>
	/// Used to block multiple initializations, as the Initialize() call is async.
	/// </summary>
	private bool is_initializing;

	/// <summary>
	/// Called when a BuyProductID() call completes (processed asynchronously, so we need to file a callback).
	/// </summary>
	private Action<bool> on_complete_buy_product_id;

	/// <summary>
	/// All IAP products associated with this device. Do not try to infer the store ID - !!use the product ID instead!!!
	/// Android tacks on the package name to the store ID!!
	/// </summary>
	private Dictionary<string, IAPProduct> products = new Dictionary<string, IAPProduct>();

	/// <summary>
	/// Call this once on app startup.
	/// </summary>
	public void Init() {
		// Init can be called repeatedly; the flag stops a second UnityPurchasing.Initialize while
		// the first is still pending, since IsInitialized stays false until OnInitialized runs.
		if (IsInitialized() || is_initializing) {
			return;
		}
		is_initializing = true;

		// Only products added through AddProduct before this call are registered with the store;
		// products added later are unknown to it.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Add all our products to the builder.
		foreach (KeyValuePair<string, IAPProduct> entry in products) {
			IAPProduct product = entry.Value;
			builder.AddProduct(product.product_id, product.type);
		}

		// Kick off the launch process.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Returns whether the IAP system is fully booted
	/// </summary>
	public bool IsInitialized() {
		// Both fields are static, so a later IAPHandler instance sees the store as already
		// initialized and skips initializing again.
		return store_controller != null && store_extension_provider != null;
	}

	/// <summary>
	/// Unity says we did it.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("IAPHandler Initialized.");
		store_controller = controller;
		store_extension_provider = extensions;
		// Clearing the flag here and on failure lets Init be retried; on failure IsInitialized
		// stays false.
		is_initializing = false;
	}

	/// <summary>
	/// Unity says we did wrong.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.LogWarning("IAPHandler Initialize Failed. Reason:" + error);
		is_initializing = false;
	}

	/// <summary>
	/// Throws on a duplicate product_id because Dictionary.Add rejects repeated keys.
	/// </summary>
	public void AddProduct(string product_id, string local_price_str, ProductType type, Action processor) {
		products.Add(product_id, new IAPProduct() {
			product_id = product_id,
			local_price_str = local_price_str,
			type = type,
			processor = processor,
		});
	}

	/// <summary>
	/// Returns a product for a product id
	/// </summary>
	public IAPProduct GetProduct(string product_id) => products[product_id];

	/// <summary>
	/// Buys a product with a corresponding product ID. Returns true if the purchase succeeds.
	/// </summary>
	public void BuyProductID(string product_id, Action<bool> on_complete = null) {
		// Only one store purchase may be outstanding, because the single callback field would be
		// overwritten; a second request fails at once with false.
		if (on_complete_buy_product_id != null) {
			Util.CallIfNotNull(on_complete, false);
			Debug.LogWarning("IAPHandler BuyProductID FAIL. Call outstanding.");
			return;
		}

		// Handle really, really early buy-in before we transitioned scenes.
		if (!IsInitialized()) {
			Util.CallIfNotNull(on_complete, false);
			Debug.LogWarning("IAPHandler BuyProductID FAIL. Not initialized.");
			return;
		}

		// Debug mode still needs an initialized store, because DoPurchase reads the store's
		// product definition and metadata.
		var product = store_controller.products.WithID(product_id);

		// STUB: Call the processor directly and bypass the store. Good for testing!
		if (debug_mode) {
			// Debug mode grants the goods without the availability check and without going through
			// receipt validation.
			DoPurchase(product);
			Util.CallIfNotNull(on_complete, true);
			return;
		}

		// Failure cases.
		if (product == null || !product.availableToPurchase) {
			Util.CallIfNotNull(on_complete, false);
			Debug.LogWarning("IAPHandler BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			return;
		}

		Debug.Log(string.Format("IAPHandler Purchasing product asychronously: '{0}'", product.definition.id));
		// The callback is stored and then fired from ProcessPurchase or OnPurchaseFailed; both
		// clear it so the next purchase can start.
		on_complete_buy_product_id = on_complete;
		store_controller.InitiatePurchase(product);
	}

	/// <summary>
	/// The current active implementation of store purchase processing.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		bool was_successful = true;

		var cross_platform_validator = new CrossPlatformValidator(
			GooglePlayTangle.Data(),
			AppleTangle.Data(),
            Application.identifier
		);

		// Validation fails if the receipt throws or if no receipt in it names the purchased
		// product, so a valid receipt for another product does not grant goods.
		try {
			// Locally validate the receipt.
			var result = cross_platform_validator.Validate(args.purchasedProduct.receipt);
			was_successful = result.Any(receipt => receipt.productID == args.purchasedProduct.definition.id);
		} catch (IAPSecurityException) {
			PPAnalytics.IAPFailed("invalid_receipt");
			was_successful = false;
		}

		if (was_successful) {
			DoPurchase(args.purchasedProduct);
		}
		// This also runs for purchases the store delivers on its own, such as restores, when no
		// callback is stored.
		Util.CallIfNotNull(on_complete_buy_product_id, was_successful);
		on_complete_buy_product_id = null;

		// Complete is returned even when validation fails, so the store will not redeliver a
		// rejected purchase.
		return PurchaseProcessingResult.Complete;
	}

	private void DoPurchase(Product product) {
		var product_key = product.definition.id;

		IAPProduct iap_product = null;
		// Looked up by product ID, not store-specific ID, because Android adds the package name to
		// the store ID.
		if (products.TryGetValue(product_key, out iap_product)) {
			iap_product.processor();
		} else {
			Debug.LogWarning(string.Format("IAPHandler ProcessPurchase: FAIL. Unrecognized product: '{0}'", product_key));
		}
		// Analytics is recorded even for a product with no processor.
		WarAnalytics.IAP(product_key, 
			product.metadata.localizedPrice, 
			product.metadata.isoCurrencyCode
		);
	}

	/// <summary>
	/// The current active implementation of store purchase failure processing.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Util.CallIfNotNull(on_complete_buy_product_id, false);
		on_complete_buy_product_id = null;
		Debug.LogWarning(string.Format("IAPHandler OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}

	/// <summary>
	/// Pass in a product ID. Gets a localized marketing string for a product - eg. "5 Gold for $x.xx"
	/// </summary>
	public string GetLocalizedPrice(string product_id) {
		// These getters assume the store is initialized and the ID is known; otherwise the lookup
		// chain dereferences null.
		return store_controller.products.WithID(product_id).metadata.localizedPriceString;
	}

	/// <summary>
	/// Pass in a product ID. Gets a localized currency code for a product - eg. "USD"
	/// </summary>
	public string GetCurrencyCode(string product_id) {
		return store_controller.products.WithID(product_id).metadata.isoCurrencyCode;
	}

	/// <summary>
	/// Pass in a product ID. Gets a localized name for the product.
	/// </summary>
	public string GetLocalizedName(string product_id) {
		return store_controller.products.WithID(product_id).metadata.localizedTitle;
	}
	
	/// <summary>
	/// Pass in a product ID. Gets a localized description for the product.
	/// </summary>
	public string GetLocalizedDescription(string product_id) {
		return store_controller.products.WithID(product_id).metadata.localizedDescription;
	}
	
	/// <summary>
	/// Restores all previous purchases. Only supported on Apple platforms.
	/// </summary>
	public void RestorePurchases() {
		if (!IsInitialized()) {
			Debug.LogWarning("IAPHandler RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Only support restore on iOS (Android just silently fails)
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			var apple = store_extension_provider.GetExtension<IAppleExtensions>();
			// Restored purchases arrive through ProcessPurchase, so the goods are granted there;
			// this callback only logs.
			apple.RestoreTransactions((result) => {
				Debug.Log("IAPHandler RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			Debug.LogWarning("IAPHandler RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

}
