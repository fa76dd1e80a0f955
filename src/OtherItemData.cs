/*
 * Keeps the same count and in-use state as ItemData, for the event image-ticket exchange items.
 * BackItem only restores a consumed copy, since these items have no price to refund.
 */
using UnityEngine;
using UnityEngine.UI;

//イベント用画像チケット交換所のアイテムスクリプト
public class OtherItemData : MonoBehaviour {

	public enum OTHER_ITEM_KIND {
        OTHER_ITEM_IMAGE_TICKET = 0,
        ITEM_ALL,
    };

	private int count;
	private bool isUse;

	//生成時にfalseを入れておく（tutorialに対応
	public bool isConsume;

	[SerializeField]
	private OTHER_ITEM_KIND kind;

	[SerializeField]
	private string key;

	public int Count{
		get{ return count;}
		set{ count = value; }
	}

	public bool IsUse{
		get{ return isUse;}
		set{isUse = value;}
	}

	public OTHER_ITEM_KIND Kind{
		get{ return kind; }
	}

	public string Key{
		get{ return key; }
	}

	public void BackItem() {
		if(isUse) {
			//アイテムのusedフラグを戻す
			IsUse = false;
			//使ったアイテムの場合はカウントバック
			if(isConsume) {
				Count++;
				isConsume = false;
			}
		}
	}
}
