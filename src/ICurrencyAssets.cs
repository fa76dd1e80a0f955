/*
 * Exposes a read-only array of purchasable currency packs.
 */
using UnityEngine;

public interface ICurrencyAssets
{
	PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
}
