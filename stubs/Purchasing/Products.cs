// Stand-in for UnityEngine.Purchasing's products: ProductType, ProductDefinition, ProductMetadata,
// Product and ProductCollection, as the billing stand-in hands them to the game.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing {
  public enum ProductType {
    Consumable,
    NonConsumable,
    Subscription,
  }

  public class ProductDefinition {
    public ProductDefinition(string id, string storeSpecificId, ProductType type) {
      if (string.IsNullOrEmpty(id)) {
        throw new ArgumentException("A product needs an id");
      }
      this.id = id;
      this.storeSpecificId = string.IsNullOrEmpty(storeSpecificId) ? id : storeSpecificId;
      this.type = type;
    }

    public ProductDefinition(string id, ProductType type) : this(id, null, type) {
    }

    public string id { get; private set; }
    public string storeSpecificId { get; private set; }
    public ProductType type { get; private set; }

    public override bool Equals(object other) {
      ProductDefinition that = other as ProductDefinition;
      return that != null && that.id == id;
    }

    public override int GetHashCode() {
      return id.GetHashCode();
    }
  }

  public class ProductMetadata {
    public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice) {
      localizedPriceString = priceString;
      localizedTitle = title;
      localizedDescription = description;
      isoCurrencyCode = currencyCode;
      this.localizedPrice = localizedPrice;
    }

    public string localizedPriceString { get; private set; }
    public string localizedTitle { get; private set; }
    public string localizedDescription { get; private set; }
    public string isoCurrencyCode { get; private set; }
    public decimal localizedPrice { get; private set; }

    // What the stand-in store lists for a product: it has no price list, so every product is
    // free and titled by its id.
    internal static ProductMetadata listed_for(ProductDefinition definition) {
      decimal price = 0m;
      return new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture), definition.id, string.Empty, "USD", price);
    }
  }

  public class Product {
    internal Product(ProductDefinition definition, ProductMetadata metadata, bool available) {
      this.definition = definition;
      this.metadata = metadata;
      availableToPurchase = available;
    }

    public ProductDefinition definition { get; private set; }
    public ProductMetadata metadata { get; private set; }
    public bool availableToPurchase { get; private set; }
    // The unified receipt of the last purchase the store delivered, null before any.
    public string receipt { get; internal set; }
    public string transactionID { get; internal set; }
  }

  public class ProductCollection {
    readonly List<Product> products;

    internal ProductCollection(List<Product> products) {
      this.products = products;
    }

    // The product with that id, or null.
    public Product WithID(string id) {
      return products.Find(product => product.definition.id == id);
    }
  }
}
