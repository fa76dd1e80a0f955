/*
 * Has the same single member as ICurrencyAssets, so one class can implement both with one
 * property.
 */
using UnityEngine;

public interface IPurchasableCurrencyAssets
{
	PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
}
