/*
 * Inspector-set description of one trade: what kind and how many are required, what kind and how
 * many are given, and a display name. The counts and name are exposed as read-only properties.
 */
using UnityEngine;

public class TradeData : MonoBehaviour
{
	/// <summary>
	/// Item_NoCategory is the default for item, as Require_NoCategory is for require.
	/// </summary>
	public enum ItemCategory
	{
		Item_Heart,
		Item_Fish,
		Item_Neko,
		Item_Item,
		Item_Donyatsubou,
		Item_NoCategory,
	}

	public enum RequireCategory
	{
		Require_Fish,
		Require_Donyatsubou,
		Require_NoCategory,
	}
	
	[SerializeField]
	private int _requireNum;

	[SerializeField]
	private int _giveItemNum;

	[SerializeField]
	public RequireCategory require = RequireCategory.Require_NoCategory;

	/// <summary>
	/// 交換して取得できるアイテムのカテゴリ
	/// </summary>
	[SerializeField]
	public ItemCategory item = ItemCategory.Item_NoCategory;

	//Item_Item で得るアイテム, Item_Neko で解放するネコ
	public ItemData.ITEM_KIND itemKind;
	public NekoData.NekoId nekoId;

	[SerializeField]
	private string _itemName = string.Empty;

	public string itemName
	{
		get 
		{
			return _itemName;
		}
	}

	public int requireNum
	{
		get
		{
			return _requireNum;
		}
	}

	public int giveItemNum
	{
		get
		{
			return _giveItemNum;
		}
	}
}
