/*
 * Toggles one pre-run item. A selected item is cancelled: its count texts are refreshed and its
 * normal sprite is restored. An item with none owned is bought with fish, its price added to
 * RunReadyManager's running total. An owned item is taken from its count instead. Every change is
 * mirrored into RunReadyManager.SetItemUse by item kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {

	private ItemData _itemData;			//渡されたアイテムのデータ
	private bool isUse;					//アイテムは使用中か？
	public  ItemData.ITEM_KIND kind;
	private bool hasSkill;

	private Button button;
	private Image image;

	RunReadyManager runReadyManager;

	public ItemData itemData
	{
		get{ return _itemData; }
		set{ _itemData = value; }
	}

	public bool IsUse
	{
		get{ return isUse; }
		set{ isUse = value; }
	}

	public bool HasSkill
	{
		get{ return hasSkill; }
		set{ hasSkill = value; }
	}

	const float COLOR_VALUE = 0.3f;

	void Start()
	{
		button = GetComponent<Button>();
		image = GetComponent<Image>();
		// Found in Start, so PushButton must not run before this object's Start.
		runReadyManager = FindObjectOfType<RunReadyManager>();
	}

	void Update()
	{
	}

	public void PushButton()
	{

		// The toggle is decided by the data's IsUse flag; the local isUse is set alongside but not
		// read here.
		if(itemData.IsUse)
		{
			BackItem();
			//アイテムの所持数を更新
			ItemTextMaker[] itemCountTexts = FindObjectsOfType<ItemTextMaker>();
			for(int i = 0; i < itemCountTexts.Length; i++)
			{
				itemCountTexts[i].UpdateButton();
			}
			AudioManager.instance.PlaySE("03_cancel", false);

			runReadyManager.SetExplanationSprite( runReadyManager.defaultItemExplanation );
			image.sprite = ItemDataManager.Instance.GetItemData( kind ).GetNormalButtonSprite();
			return;
		}

		//使われてなかったら今回使用アイテムとして表示する
		if(!itemData.IsUse)
		{
			//所持数0のアイテムを使用する場合
			if(itemData.Count == 0)
			{
				// The price is added first and then checked. With 100 fish, a total of 80 and a
				// price of 30, 100-110 is below zero, so the panel shows and the total returns to
				// 80.
				runReadyManager.totalItemPrice += _itemData.Price;
				if( FishManager.Instance.fishCount - runReadyManager.totalItemPrice < 0)
				{
					FindObjectOfType<PanelManager>().MakeFishEmptyPanel();
					runReadyManager.totalItemPrice -= _itemData.Price;
					return;
				}

				isUse = true;
				itemData.IsUse = true;
				runReadyManager.SetItemUse((int)kind, true);
				Debug.Log(kind + "将被使用");

				AudioManager.instance.PlaySE("01_decide_1", false);

				runReadyManager.SetExplanationSprite( itemData.ExplanationSprite );
				image.sprite = ItemDataManager.Instance.GetItemData( kind ).GetSelectButtonSprite();
				return;
			}

			// Owned items are deducted at once and marked isConsume; buying with fish leaves Count
			// at 0.
			itemData.Count--;
			//アイテムの所持数を更新
			ItemTextMaker[] ItemCountTexts = FindObjectsOfType<ItemTextMaker>();
			for(int i = 0; i < ItemCountTexts.Length; i++)
			{
				ItemCountTexts[i].UpdateButton();
			}

			
			isUse = true;
			itemData.IsUse = true;
			itemData.isConsume = true;
			runReadyManager.SetItemUse((int)kind, true);

			itemData.isConsume = true;
			AudioManager.instance.PlaySE("01_decide_1", false);

			runReadyManager.SetExplanationSprite( itemData.ExplanationSprite );
			image.sprite = ItemDataManager.Instance.GetItemData( kind ).GetSelectButtonSprite();
		}
	}

	public void BackItem()
	{
		itemData.BackItem();
		//生成されたばかりのボタン (Start 前) からも呼ばれるので Instance を使う
		RunReadyManager.Instance.SetItemUse((int)kind, false);
		Debug.Log(kind + "将被取消");
	}

	/// <summary>
	/// Writes color into one ColorBlock slot chosen by changeState 0 to 3; any other value writes
	/// the block back unchanged.
	/// </summary>
	public static void BtnStateColorChange(Button btn, Color color, int changeState)
	{
		// ColorBlock is a struct, so the copy is edited and then assigned back to take effect.
		var block = btn.colors;
		switch (changeState)
		{
		case 0:	//	通常
			block.normalColor = color;
			break;
		case 1:	//	ハイライトされた
			block.highlightedColor = color;
			break;
		case 2:	//	押された
			block.pressedColor = color;
			break;
		case 3:	//	選択不可状態
			block.disabledColor = color;
			break;
		}
		btn.colors = block;
	}
}
