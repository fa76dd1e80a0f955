/*
 * Persistent registry of NekoData keyed by NekoId. SetUp reads each cat's unlock flag from
 * SaveManager under "Neko[n]", where n is the numeric id, and sets CanUse when the flag is
 * non-zero. SetNekoUnlock writes 1 there and saves, and UpdateNekoData reapplies the stored flags.
 * The serialized releaseNeko array lists released cats separately and is not tied to CanUse.
 */
using System.Collections.Generic;
using UnityEngine;

public class NekoDataManager : MonoBehaviour {

	private static NekoDataManager instance = null;
	bool isSetUp;

	
	//nekoKind
	private Dictionary<NekoData.NekoId , NekoData> dat;
	
	[SerializeField]
	private NekoData.NekoId[] releaseNeko;

	[SerializeField]
	private GameObject[] NekoDataObj;

	public static NekoDataManager Instance
	{
		get{ return instance; }
	}

	//解放ネコのリストより指定番号のIDを返す
    public NekoData.NekoId getReleaseNeko(int num) {
		// num must be a valid index into releaseNeko.
		return releaseNeko[num];
	}


	void Awake() {

		//シーンJump後にユニークであればこのobjを破棄する
		if(instance != null) {
			Destroy(this.gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad(this.gameObject);
		//管理リストに保存する
		ManagerList.instance.SetManagerList( typeof(NekoDataManager).Name,this.gameObject );

		dat = new Dictionary<NekoData.NekoId, NekoData>();

       

	}// Awake() 終了


	//ゲーム開始時に一回呼び出す。
	//ネコデータを取得し、管理用変数にデータを格納する
	public void SetUp() {

		if(!isSetUp) {

			for(int i = 0; i < NekoDataObj.Length; i++ ) {
				NekoData nd = NekoDataObj[i].GetComponent<NekoData>();

				// Example: ID_MIKOGAMI (1) reads "Neko[1]"; a missing flag defaults to 0, so the
				// cat starts locked.
				string key = "Neko["+ (int)nd.Id + "]" ;
				if( SaveManager.Instance.GetInt( key ,0 ) == 0 ) {
					nd.CanUse = false;
				} else {
					nd.CanUse = true;
				}

				//キーを作成する
				dat.Add( nd.Id , nd );

				// Set inside the loop, so an empty NekoDataObj leaves isSetUp false.
				isSetUp = true;
			}
		}
	}

	//nekoIdと合致するNekoデータを返す
	public NekoData GetNekoData( NekoData.NekoId nekoId ) {
		return dat[nekoId];
	}

	//現在のネコのデータを返す
	public NekoData GetNowNekoData() {
		NekoData.NekoId nekoId = PlayerDataManager.Instance.nekoId;

		return dat[nekoId];
	}

	//解放ネコを全て返す
    public NekoData.NekoId[] GetReleaseNekoList() {
        // Returns the serialized array itself, so changes made by callers alter it.
        return releaseNeko;
    }

    //releaseNeko内のIDから解放状態を判定する
    public bool IsReleaseNeko(NekoData.NekoId nekoId) {
        for(int i = 0; i < releaseNeko.Length; i++){
            if(releaseNeko[i] == nekoId) {
                return true;
            }
        }
        return false;
    }

    //ネコを使用可能にして、登場フラグを保存する
    public void SetNekoUnlock( NekoData.NekoId nekoId ) {
        dat[nekoId].CanUse = true;
        //saveManagerに登場フラグを1で保存する
        string key = "Neko["+ (int)nekoId + "]" ;
        SaveManager.Instance.SetInt( key , 1 );
        SaveManager.Instance.Save();
    }

    //現在データを最新状態にアップデート
    //保存されている登場フラグからネコデータの使用可否の状態を更新する
    public void UpdateNekoData() {

        foreach(KeyValuePair<NekoData.NekoId, NekoData> item in dat) {
            string key = "Neko["+ (int)item.Value.Id + "]" ;
            if( SaveManager.Instance.GetInt( key ,0 ) == 0 ) {
                item.Value.CanUse = false;
            } else {
                item.Value.CanUse = true;
            }
        }
    }



}// NekoDataManager終わり
