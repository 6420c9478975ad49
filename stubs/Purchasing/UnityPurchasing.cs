// Stand-in for UnityEngine.Purchasing's store side: UnityPurchasing.Initialize, the listener,
// controller and extension interfaces, and the purchase result types. Billing answers unpaid:
// every purchase fails with PaymentDeclined on the next frame, unless test code turns on
// UnityPurchasing.test_paid, in which case the purchase is delivered with a receipt that
// CrossPlatformValidator accepts.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Stubs.Services;

namespace UnityEngine.Purchasing {
  public enum PurchaseProcessingResult {
    Complete,
    Pending,
  }

  public enum PurchaseFailureReason {
    PurchasingUnavailable,
    ExistingPurchasePending,
    ProductUnavailable,
    SignatureInvalid,
    UserCancelled,
    PaymentDeclined,
    DuplicateTransaction,
    Unknown,
  }

  public enum InitializationFailureReason {
    PurchasingUnavailable,
    NoProductsAvailable,
    AppNotKnown,
  }

  public class PurchaseEventArgs {
    internal PurchaseEventArgs(Product purchased_product) {
      purchasedProduct = purchased_product;
    }

    public Product purchasedProduct { get; private set; }
  }

  public interface IStoreListener {
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
  }

  public interface IStoreController {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
    void InitiatePurchase(string productId);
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

  public static class UnityPurchasing {
    // Own test switch: false (unpaid) by default. Only test code may set it; when true, purchases
    // are delivered and their receipts validate.
    public static bool test_paid;

    // Registers the builder's products and answers the listener on the next frame.
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
      if (listener == null) {
        throw new ArgumentNullException("listener");
      }
      if (builder == null) {
        throw new ArgumentNullException("builder");
      }
      List<ProductDefinition> definitions = builder.definition_list();
      ServiceQueue.Post(() => {
        if (definitions.Count == 0) {
          Debug.LogWarning("Billing: no products to register");
          listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
          return;
        }
        StoreController controller = new StoreController(listener, definitions);
        Debug.Log("Billing: store ready with " + definitions.Count + " products");
        listener.OnInitialized(controller, new StoreExtensions());
      });
    }
  }

  internal class StoreController : IStoreController {
    // The store name written into the stand-in's receipts; CrossPlatformValidator checks it.
    internal const string store_name = "StandInStore";

    readonly IStoreListener listener;
    readonly ProductCollection collection;
    readonly HashSet<string> pending_transactions = new HashSet<string>();
    Product purchase_in_flight;

    internal StoreController(IStoreListener listener, List<ProductDefinition> definitions) {
      this.listener = listener;
      List<Product> products = new List<Product>();
      foreach (ProductDefinition definition in definitions) {
        products.Add(new Product(definition, ProductMetadata.listed_for(definition), true));
      }
      collection = new ProductCollection(products);
    }

    public ProductCollection products {
      get { return collection; }
    }

    public void InitiatePurchase(string productId) {
      Product product = collection.WithID(productId);
      if (product == null) {
        // An id the store does not list: reported with an unavailable stand-in product.
        ProductDefinition unknown = new ProductDefinition(productId, ProductType.Consumable);
        product = new Product(unknown, ProductMetadata.listed_for(unknown), false);
      }
      InitiatePurchase(product);
    }

    public void InitiatePurchase(Product product) {
      if (product == null) {
        throw new ArgumentNullException("product");
      }
      if (collection.WithID(product.definition.id) != product || !product.availableToPurchase) {
        Fail(product, PurchaseFailureReason.ProductUnavailable);
        return;
      }
      if (purchase_in_flight != null) {
        Fail(product, PurchaseFailureReason.ExistingPurchasePending);
        return;
      }
      purchase_in_flight = product;
      Debug.Log("Billing: purchase of '" + product.definition.id + "' started");
      ServiceQueue.Post(() => {
        purchase_in_flight = null;
        if (!UnityPurchasing.test_paid) {
          Debug.Log("Billing: purchase of '" + product.definition.id + "' declined (unpaid)");
          listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
          return;
        }
        string transaction_id = Guid.NewGuid().ToString("N");
        product.transactionID = transaction_id;
        product.receipt = MakeReceipt(product, transaction_id);
        Debug.Log("Billing: purchase of '" + product.definition.id + "' paid (test switch), transaction " + transaction_id);
        PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
        if (result == PurchaseProcessingResult.Pending) {
          pending_transactions.Add(transaction_id);
        }
      });
    }

    public void ConfirmPendingPurchase(Product product) {
      if (product == null || product.transactionID == null || !pending_transactions.Remove(product.transactionID)) {
        Debug.LogWarning("Billing: no pending purchase to confirm");
        return;
      }
      Debug.Log("Billing: pending purchase of '" + product.definition.id + "' confirmed");
    }

    void Fail(Product product, PurchaseFailureReason reason) {
      Debug.Log("Billing: purchase of '" + product.definition.id + "' failed: " + reason);
      ServiceQueue.Post(() => listener.OnPurchaseFailed(product, reason));
    }

    static string MakeReceipt(Product product, string transaction_id) {
      string payload = JsonConvert.SerializeObject(new Dictionary<string, object> {
        { "productId", product.definition.id },
        { "packageName", Application.identifier },
        { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
      });
      return JsonConvert.SerializeObject(new Dictionary<string, object> {
        { "Store", store_name },
        { "TransactionID", transaction_id },
        { "Payload", payload },
      });
    }
  }

  internal class StoreExtensions : IExtensionProvider, IAppleExtensions {
    public T GetExtension<T>() where T : IStoreExtension {
      if (this is T) {
        return (T)(object)this;
      }
      return default(T);
    }

    // The stand-in keeps no purchases across runs, so a restore finds nothing and succeeds.
    public void RestoreTransactions(Action<bool> callback) {
      Debug.Log("Billing: restore requested; nothing to restore");
      if (callback != null) {
        ServiceQueue.Post(() => callback(true));
      }
    }
  }
}
