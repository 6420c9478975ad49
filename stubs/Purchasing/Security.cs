// Stand-in for UnityEngine.Purchasing.Security: CrossPlatformValidator, IPurchaseReceipt,
// IAPSecurityException, and the generated GooglePlayTangle / AppleTangle key classes (blank here:
// the stand-in store signs nothing). The validator rejects every receipt unless the billing test
// switch UnityPurchasing.test_paid is on; then it accepts the stand-in store's own receipts.
using System;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing.Security {
  public interface IPurchaseReceipt {
    string transactionID { get; }
    string productID { get; }
    DateTime purchaseDate { get; }
  }

  public class IAPSecurityException : Exception {
    public IAPSecurityException() {
    }

    public IAPSecurityException(string message) : base(message) {
    }
  }

  public class CrossPlatformValidator {
    readonly string app_bundle_id;

    public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) {
      app_bundle_id = appBundleId;
    }

    // The receipts in a unified receipt; throws IAPSecurityException for one that is unpaid or
    // not valid.
    public IPurchaseReceipt[] Validate(string unityIAPReceipt) {
      if (!UnityPurchasing.test_paid) {
        throw new IAPSecurityException("Receipt rejected: billing is unpaid");
      }
      if (string.IsNullOrEmpty(unityIAPReceipt)) {
        throw new IAPSecurityException("Receipt rejected: empty");
      }
      JObject receipt;
      JObject payload;
      string store;
      string transaction_id;
      string product_id;
      string package_name;
      long? purchase_time;
      try {
        receipt = JObject.Parse(unityIAPReceipt);
        payload = JObject.Parse((string)receipt["Payload"]);
        store = (string)receipt["Store"];
        transaction_id = (string)receipt["TransactionID"];
        product_id = (string)payload["productId"];
        package_name = (string)payload["packageName"];
        purchase_time = (long?)payload["purchaseTime"];
      } catch (Exception ex) {
        throw new IAPSecurityException("Receipt rejected: unreadable (" + ex.Message + ")");
      }
      if (store != StoreController.store_name) {
        throw new IAPSecurityException("Receipt rejected: not issued by this store");
      }
      if (string.IsNullOrEmpty(transaction_id) || string.IsNullOrEmpty(product_id) || purchase_time == null) {
        throw new IAPSecurityException("Receipt rejected: incomplete");
      }
      if (package_name != app_bundle_id) {
        throw new IAPSecurityException("Receipt rejected: issued for '" + package_name + "', not '" + app_bundle_id + "'");
      }
      DateTime purchase_date = DateTimeOffset.FromUnixTimeMilliseconds(purchase_time.Value).UtcDateTime;
      return new IPurchaseReceipt[] { new ValidatedReceipt(transaction_id, product_id, purchase_date) };
    }
  }

  internal class ValidatedReceipt : IPurchaseReceipt {
    internal ValidatedReceipt(string transaction_id, string product_id, DateTime purchase_date) {
      transactionID = transaction_id;
      productID = product_id;
      purchaseDate = purchase_date;
    }

    public string transactionID { get; private set; }
    public string productID { get; private set; }
    public DateTime purchaseDate { get; private set; }
  }

  // Generated in a real project from the store's public key; a blank placeholder here.
  public class GooglePlayTangle {
    public static byte[] Data() {
      return new byte[0];
    }
  }

  // Generated in a real project from Apple's root certificate; a blank placeholder here.
  public class AppleTangle {
    public static byte[] Data() {
      return new byte[0];
    }
  }
}
