/*
 * Mirrors ItemDataManager for OtherItemData. SetUp caches the counts saved under "OtherItem:" plus
 * each item's Key, keyed by OTHER_ITEM_KIND. On pause or quit the counts are saved after items in
 * use are returned, but only once the tutorial has ended. The separate key prefix keeps these
 * counts apart from the "Item:" entries.
 */
using System.Collections.Generic;
using UnityEngine;

//イベント用画像チケット交換所のアイテム管理スクリプト
public class OtherItemDataManager : MonoBehaviour {


	private static OtherItemDataManager instance = null;
	bool isSetUp;

	private Dictionary<OtherItemData.OTHER_ITEM_KIND,OtherItemData> otherDat;

	[SerializeField]
	private GameObject[] OtherItemDataObj;

	public static OtherItemDataManager Instance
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
		otherDat = new Dictionary<OtherItemData.OTHER_ITEM_KIND, OtherItemData>();

		DontDestroyOnLoad(this.gameObject);
		
		//管理リストに保存する
		ManagerList.instance.SetManagerList( typeof(OtherItemDataManager).Name,this.gameObject );

	}// Awake() 終了


	//ゲーム開始時に一回呼び出す。
	//アイテムデータを取得し、管理用変数にデータを格納する
	public void SetUp() {

		if(!isSetUp) {

			// A repeated Kind makes Dictionary.Add throw.
			for(int i = 0; i < OtherItemDataObj.Length; i++ ) {
				OtherItemData it = OtherItemDataObj[i].GetComponent<OtherItemData>();
				//saveデータを取得して、アイテム所持数をキャッシュする
				it.Count = SaveManager.Instance.GetInt( "OtherItem:"+ it.Key , 0 );

				Debug.Log( it.Key.ToString()+it.Count.ToString() );

			
				//アイテム種別をキーとして格納する
				otherDat.Add(it.Kind,it);
			}
			isSetUp = true;
		}
	}

	//ItemKindを指定して対象のアイテムを取得する
	public OtherItemData GetItemData ( OtherItemData.OTHER_ITEM_KIND kind ) {

		// Throws KeyNotFoundException for a kind that SetUp did not register.
		return otherDat[kind];
	}
    
	
	//store用。ストアアイテム側では引数にItemDataオブジェクトしか取らないため、
	//OtherItemDataManagerを取得して bagに入れる場合はこちらを使用する
	public void AddItemData( OtherItemData.OTHER_ITEM_KIND kind , int num,bool isSave = false) {

		OtherItemData it = otherDat[kind].GetComponent<OtherItemData>();

		//アイテム所持数を増加させる
		it.Count += num;

		// Without isSave, the new count lives only in the cache until Save or UpdateItemData.
		if( isSave ) {
			//saveデータに格納する
			SaveManager.Instance.SetInt( "OtherItem:"+ it.Key , it.Count );
			SaveManager.Instance.Save();
		}

	}

	//キャッシュ内容を最新にアップデート
    public void UpdateItemData() {
        foreach( KeyValuePair<OtherItemData.OTHER_ITEM_KIND, OtherItemData> item in otherDat ) {
            item.Value.Count = SaveManager.Instance.GetInt( "OtherItem:" + item.Value.Key,0);
        }
    }
	
	//インスタンスは消えない為、ゲームオーバー時にisUseをfalseに戻す
    //遷移時にアイテムの使用状態を初期化する（Titleに遷移する場合）
	public void ResetItemUseState() {

		// Clears IsUse only; counts and isConsume stay as they are.
		for(int i = 0; i < OtherItemDataObj.Length; i++ ) {
				OtherItemData it = OtherItemDataObj[i].GetComponent<OtherItemData>();
				//UsedフラグをFalseに
				it.IsUse = false;
		}
	}

	//リザル終了でアイテムを帰す
	public void BackItems() {

		for(int i = 0; i < OtherItemDataObj.Length; i++ ) {
				OtherItemData it = OtherItemDataObj[i].GetComponent<OtherItemData>();
				//リザル終了でアイテムを帰す
				it.BackItem();

		}
	}

	//ゲーム終了時に セーブ処理を呼ぶ
	private void Save() {
		Debug.Log("Other道具保存処理");

		//tutorialが終了した場合のみデータを保存する
		if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {
			// Each item is returned with BackItem before its count is written.
			for(int i = 0; i < OtherItemDataObj.Length; i++ ) {
					OtherItemData it = OtherItemDataObj[i].GetComponent<OtherItemData>();

					//使用中のアイテムを戻す
					it.BackItem();
					
					SaveManager.Instance.SetInt( "OtherItem:"+ it.Key , it.Count );
			}


			SaveManager.Instance.Save();

		}
	}

	void OnApplicationPause( bool pauseStatus ) {
		
		// Saves only when entering the paused state.
		if(pauseStatus) {
			
			Save();
		}
	}

	void OnApplicationQuit() {
		Save();
	}

}//OtherItemDataManager終わり
