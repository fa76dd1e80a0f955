/*
 * Persistent registry of the ItemData objects in ItemDataObj, keyed by ITEM_KIND. SetUp loads each
 * owned count from SaveManager under "Item:" plus the item's Key. AddItemData and UpdateItemData
 * change or reload the cached counts. On pause or quit, Save first returns any item still in use
 * through BackItem and then writes every count, but only after the tutorial has ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDataManager : MonoBehaviour {


	private static ItemDataManager instance = null;
	bool isSetUp;

	private Dictionary<ItemData.ITEM_KIND,ItemData> itemsByKind;

	[SerializeField]
	private GameObject[] ItemDataObj;

	public static ItemDataManager Instance
	{
		get{ return instance; }
	}
	void Awake() {

		//シーンJump後にユニークであればこのobjを破棄する
		if(instance != null) {
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		itemsByKind = new Dictionary<ItemData.ITEM_KIND, ItemData>();

		DontDestroyOnLoad(this.gameObject);
		
		//管理リストに保存する
		ManagerList.instance.SetManagerList( typeof(ItemDataManager).Name,this.gameObject );

	}// Awake() 終了


	//ゲーム開始時に一回呼び出す。
	//アイテムデータを取得し、管理用変数にデータを格納する
	public void SetUp() {

		if(!isSetUp) {

			// Two objects with the same Kind make Dictionary.Add throw.
			for(int i = 0; i < ItemDataObj.Length; i++ ) {
				ItemData item = ItemDataObj[i].GetComponent<ItemData>();
				//saveデータを取得して、アイテム所持数をキャッシュする
				item.Count = SaveManager.Instance.GetInt( "Item:"+ item.Key , 0 );

				Debug.Log( item.Key.ToString()+item.Count.ToString() );

			
				//アイテム種別をキーとして格納する
				itemsByKind.Add(item.Kind,item);
			}
			isSetUp = true;
		}
	}

	//ItemKindを指定して対象のアイテムを取得する
	public ItemData GetItemData ( ItemData.ITEM_KIND kind ) {

		// Throws KeyNotFoundException for a kind that SetUp did not register.
		return itemsByKind[kind];
	}
    
	
	//store用。ストアアイテム側では引数にItemDataオブジェクトしか取らないため、
	//ItemDataManagerを取得して bagに入れる場合はこちらを使用する
	public void AddItemData( ItemData.ITEM_KIND kind , int num,bool isSave = false) {

		ItemData item = itemsByKind[kind].GetComponent<ItemData>();

		//アイテム所持数を増加させる
		item.Count += num;

		// Without isSave, the change stays only in the cache until Save writes it or
		// UpdateItemData replaces it with the saved value.
		if( isSave ) {
			//saveデータに格納する
			SaveManager.Instance.SetInt( "Item:"+ item.Key , item.Count );
			SaveManager.Instance.Save();
		}

	}

	//キャッシュ内容を最新にアップデート
    public void UpdateItemData() {
        foreach( KeyValuePair<ItemData.ITEM_KIND, ItemData> item in itemsByKind ) {
            item.Value.Count = SaveManager.Instance.GetInt( "Item:" + item.Value.Key,0);
        }
    }
	
	//インスタンスは消えない為、ゲームオーバー時にisUseをfalseに戻す
    //遷移時にアイテムの使用状態を初期化する（Titleに遷移する場合）
	public void ResetItemUseState() {

		// Only clears IsUse; unlike BackItems, counts and isConsume are left as they are.
		for(int i = 0; i < ItemDataObj.Length; i++ ) {
				ItemData item = ItemDataObj[i].GetComponent<ItemData>();
				//UsedフラグをFalseに
				item.IsUse = false;
		}
	}

	//リザル終了でアイテムを帰す
	public void BackItems() {

		for(int i = 0; i < ItemDataObj.Length; i++ ) {
				ItemData item = ItemDataObj[i].GetComponent<ItemData>();
				//リザル終了でアイテムを帰す
				item.BackItem();

		}
	}

	//ゲーム終了時に セーブ処理を呼ぶ
	private void Save() {
		Debug.Log("道具保存处理");

		//tutorialが終了した場合のみデータを保存する
		if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {
			// BackItem runs before each count is written, so a consumed item that is still in use
			// is saved with its copy restored.
			for(int i = 0; i < ItemDataObj.Length; i++ ) {
					ItemData item = ItemDataObj[i].GetComponent<ItemData>();

					//使用中のアイテムを戻す
					item.BackItem();
					
					SaveManager.Instance.SetInt( "Item:"+ item.Key , item.Count );
			}


			SaveManager.Instance.Save();

		}
	}

	void OnApplicationPause( bool pauseStatus ) {
		
		if(pauseStatus) {
			
			Save();
		}
	}

	void OnApplicationQuit() {
		Save();
	}

}//ItemDataManager終わり
