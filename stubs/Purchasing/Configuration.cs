// Stand-in for UnityEngine.Purchasing's configuration: StandardPurchasingModule and the
// ConfigurationBuilder that collects the products UnityPurchasing.Initialize registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
  public interface IPurchasingModule {
  }

  public class StandardPurchasingModule : IPurchasingModule {
    static StandardPurchasingModule instance;

    StandardPurchasingModule() {
    }

    public static StandardPurchasingModule Instance() {
      if (instance == null) {
        instance = new StandardPurchasingModule();
      }
      return instance;
    }
  }

  public class ConfigurationBuilder {
    readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

    ConfigurationBuilder() {
    }

    public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
      if (first == null) {
        throw new ArgumentNullException("first");
      }
      return new ConfigurationBuilder();
    }

    // Adding an id twice keeps the first definition, as a set would.
    public ConfigurationBuilder AddProduct(string id, ProductType type) {
      ProductDefinition definition = new ProductDefinition(id, type);
      if (!definitions.Contains(definition)) {
        definitions.Add(definition);
      }
      return this;
    }

    internal List<ProductDefinition> definition_list() {
      return new List<ProductDefinition>(definitions);
    }
  }
}
