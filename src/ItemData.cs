/*
 * Holds one consumable item's shop data and its in-run state. Count is the number owned and IsUse
 * marks the item as chosen for a run. isConsume tells BackItem whether that choice used an owned
 * copy or added the item's Price to the run's total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemData : MonoBehaviour {

    //使用するAssetBundle名
    private const string loadAssetBundleName = "item";

    /// <summary>
    /// ITEM_MIKETU_MAX has the value of ITEM_ALL (7), and ITEM_EQUIPMENT_KIND_MAX has the value of
    /// ITEM_GUARD (6).
    /// </summary>
    public enum ITEM_KIND {
		ITEM_JUMP_UP = 0,
		ITEM_TRIPLE_JUMP,
		ITEM_GLIDE,
		ITEM_UNDER_DASH,
		ITEM_DRAW_COLLIDER_UP,
		ITEM_NONE_OVERLAP,
		ITEM_FISH_UP = 5,
		ITEM_GUARD,
		ITEM_ALL,
		ITEM_MIKETU_MAX = ITEM_ALL,				//アイテムの種類の数
		ITEM_EQUIPMENT_KIND_MAX = ITEM_GUARD,	//ここから先は服のスキルに無いアイテム
	};

	private int count;
	private bool isUse;

	//生成時にfalseを入れておく（tutorialに対応
	public bool isConsume;

	[SerializeField]
	private ITEM_KIND kind;

	[SerializeField]
	private string key;

	[SerializeField]
	private int price;

	[SerializeField]
	private Sprite explanationSprite;


    //AssetBundleより読み込んでボタン画像の名前
    [SerializeField]
    private string strNormalButtonSprite = string.Empty;
    [SerializeField]
    private string strSelectButtonSprite = string.Empty;


	public int Count{
		get{ return count;}
		set{ count = value; }
	}

	public bool IsUse{
		get{ return isUse;}
		set{isUse = value;}
	}

	public ITEM_KIND Kind{
		get{ return kind; }
	}

	public string Key{
		get{ return key; }
	}

	public int Price{
		get{ return price; }
	}

	public Sprite GetNormalButtonSprite() {
        
        // Both button sprites are loaded by name from the "item" bundle on each call; an empty
        // name yields null.
        if( strNormalButtonSprite != string.Empty ) {
            //assetBundleより取得する
            return (Sprite)AssetBundleManager.instance.LoadAsset( loadAssetBundleName , strNormalButtonSprite);
        }

        return null;
	}
    
	//ボタン押されたときの画像
	public Sprite GetSelectButtonSprite() {
        if( strSelectButtonSprite != string.Empty ) {
            //assetBundleより取得する
            return (Sprite)AssetBundleManager.instance.LoadAsset( loadAssetBundleName , strSelectButtonSprite);
        }

        return null;
	}

	public Sprite ExplanationSprite{
		get{ return explanationSprite; }
	}

	public void BackItem() {
		// Does nothing unless the item is in use. A consumed copy gets one count back; otherwise
		// Price is taken off the run's total.
		if(isUse) {
			//アイテムのusedフラグを戻す
			IsUse = false;
			//使ったアイテムの場合はカウントバック
			if(isConsume) {
				Count++;
				isConsume = false;
			} else {
				//課金アイテムの場合はお金をback
				RunReadyManager.Instance.totalItemPrice -= Price;
			}
		}
	}
}
