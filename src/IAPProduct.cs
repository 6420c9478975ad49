/*
 * Plain data holder for a store product's id, localized price text, type and an Action.
 */
using System;
using UnityEngine.Purchasing;

public class IAPProduct {
	public string product_id;
	public string local_price_str;
	public ProductType type;
	public Action processor;
}
