/*
 * Keeps one persistent cache of every equipment item. SetUp walks the child objects named in
 * strNekoID and loads each EquipmentData's owned count from SaveManager. It clamps that count to
 * the per-rarity cap in maxPossessionNum and indexes the item both by object name (dat) and by
 * NekoId. Lookups, count changes and gallery checks then work on that cache and write through to
 * SaveManager under keys of the form "Neko[id]localKey". Awake must run before SetUp, because it
 * creates the dictionaries. Cached counts are flushed on pause or quit once the tutorial has
 * ended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentDataManager : MonoBehaviour {

	/// <summary>
	/// Position i must name the child object that holds the equipment of NekoId i, because SetUp
	/// casts the matching index straight to NekoData.NekoId.
	/// </summary>
	[SerializeField]
	private string[] strNekoID;

    //該当ネコごとの最大所持数(rarityごとに最大所持数を決定することで
    // レアリティごとの最大所持数を統一する
    public int[] maxPossessionNum;

    //寄せにより装備のKeyが置き換わる為、入れ替え情報を管理する
    Dictionary<string, string> overrideDic = new Dictionary<string, string>();
    /// <summary>
    /// Set by the first Awake only and returned by Instance; null until that Awake has run.
    /// </summary>
    private static EquipmentDataManager instance = null;
	bool isSetUp;

	/// <summary>
	/// Keyed by the equipment object's name; each value is also added to one list in
	/// equipDataAsNekoKind.
	/// </summary>
	private Dictionary<string, EquipmentData> dat;
	/// <summary>
	/// Lists keep child order. A cat with no matching child object has no entry, so looking it up
	/// here throws KeyNotFoundException.
	/// </summary>
	private Dictionary<NekoData.NekoId, List<EquipmentData>> equipDataAsNekoKind;

	public static EquipmentDataManager Instance
	{
		get{ return instance; }
	}

	public bool IsSetUp
	{
		get { return isSetUp; }
	}

	/// <summary>
	/// Only the first instance survives scene loads; a later copy destroys its own GameObject and
	/// returns before registering itself or replacing the shared dictionaries.
	/// </summary>
	void Awake() {

		//シーンJump後にユニークであればこのobjを破棄する
		if(instance != null) {
			Destroy(this.gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad(this.gameObject);
		//管理リストに保存する
		ManagerList.instance.SetManagerList( typeof(EquipmentDataManager).Name,this.gameObject );

		dat = new Dictionary<string, EquipmentData>();
		equipDataAsNekoKind = new Dictionary<NekoData.NekoId, List<EquipmentData>>();

	}// Awake() 終了

	//ゲーム開始時に一回呼び出す。
	//装備データを取得し、管理用変数にデータを格納する
	public void SetUp() {
		// Repeat calls are ignored; a second pass would throw on the dictionary Add calls because
		// the keys already exist.
		if(!isSetUp) {

			//ゲームオブジェクトにコンポーネントされている装備データを取得する
			foreach(Transform de in transform ) {
			
				GameObject obj = de.gameObject;

				// The matched index i becomes the NekoId of this child's list, so the order of
				// strNekoID decides which cat owns which equipment.
				for(int i = 0;i < strNekoID.Length; i++) {

					if( strNekoID[i].Equals( obj.name ) ) {

						//ネコごとの装備データを保存するListを作成
						List<EquipmentData> listByNeko = new List<EquipmentData>();

						for(int j = 0 ; j < de.childCount ; j++ ) {

							// Grandchildren without an EquipmentData component are skipped.
							EquipmentData ed = de.GetChild(j).GetComponent<EquipmentData>();

							// Reading ed.LocalKey to build the save key can, for an
							// OverrideEquipmentData, first move its stored count to a new key.
							if( ed != null && ed.gameObject != null ) {
							
								//保存されている所持数を取得する
								ed.Count = SaveManager.Instance.GetInt( "Neko[" +  (int)ed.Id + "]" + ed.LocalKey,0);
						
                                // A stored count above this rarity's cap is lowered, e.g. a saved
                                // 7 with a cap of 5 gives Count 5; the lowered value reaches the
                                // save only when a later save writes it.
                                int maxPossessionNum = Instance.maxPossessionNum[(int)ed.rarity];
                                if(maxPossessionNum < ed.Count) {
                                    ed.Count = maxPossessionNum;
                                }

								//ネコごとに保存するListに格納する
								listByNeko.Add( ed );

								//オブジェクト名をキーとして格納する
								dat.Add( de.GetChild(j).gameObject.name , ed );
							}
						}

						//管理用リストに組み込む
						equipDataAsNekoKind.Add( (NekoData.NekoId)i , listByNeko );
					}
				}
			}

			isSetUp = true;
		}
	}

	//ネコ毎の装備データを取得する
	public List<EquipmentData> GetEquipmentDataList( NekoData.NekoId nekoId ) {

		//ネコ毎の装備データ情報を持つ装備データを取得する
		List<EquipmentData> list = new List<EquipmentData>(equipDataAsNekoKind[nekoId]);

		// The returned list is a new copy, so callers may add or remove entries without changing
		// the cache; the EquipmentData objects themselves are shared.
		return list;
	}

	//ネコごとの装備データリストを作成する
	private List<EquipmentData> CreateEquipmentDataAsNekoKindList( NekoData.NekoId nekoId ) {
		List<EquipmentData> eq = new List<EquipmentData>();
		return eq;
	}

	//装備データNameがキーを取得する
	public EquipmentData GetEquipmentData( string key ) {
		// An unknown key gives null instead of an exception.
		if( dat.ContainsKey( key ) ) {
			return dat[key];
		}
		return null;
	}
    
	//nekoIdと装備ローカルIdから装備データを取得する
	public string GetEquipmentDataKey( NekoData.NekoId nekoId , int equipId ) {
		// Example: a cat whose strNekoId is "tama" with equipId 5 gives the key "tama005", because
		// equipId is padded to three digits.
		var nekoKind = NekoDataManager.Instance.GetNekoData( nekoId ).strNekoId;

		var key = nekoKind + equipId.ToString("000");

		// The built key only gates the search. The name returned belongs to the list entry whose
		// LocalKey equals the padded id; for an OverrideEquipmentData that is its override key, so
		// the name can differ from the key built above.
		if( !dat.ContainsKey( key ) ) {
			return null;
		}

		foreach(var eq in equipDataAsNekoKind[ nekoId ]) {

			if(eq.LocalKey.Equals( equipId.ToString("000") ) ) {
				return eq.gameObject.name;
			}
		}

		return null;
	}
    
	//現在の装備データのキーを取得する
	public EquipmentData GetNowEquipmentData() {

		// This method and both overloads below read a key held by PlayerDataManager and resolve it
		// through GetEquipmentData, so an unknown key yields null.
		string key = PlayerDataManager.Instance.equipKey;

		print("EquipKey : " + key );

		return GetEquipmentData( key );
	}
    
	//現在の装備データのキーを取得する(うちネコ用）
	public EquipmentData GetNowUtinekoEquipmentData() {

		string key = PlayerDataManager.Instance.equipUtinekoKey;

		print("EquipKey : " + key );

		return GetEquipmentData( key );
	}

    /// <summary>
    /// 現在の装備データのキーを取得する(うちネコ用）
    /// @param {int} うちネコのナンバー
    /// </summary>
    public EquipmentData GetNowUtinekoEquipmentData( int utinekoNo ) {
		string key = PlayerDataManager.Instance.GetEquipUtinekoKey(utinekoNo);
		print("EquipKey : " + key );
		return GetEquipmentData( key );
	}
    
	//ゲームオブジェクトの名前("01002")を渡すとパラメーターを取得することが出来る。
	public Component[] GetEquipmentParamater( string key ) {
	
		//キー(nullの場合を除く)
		if( key != null ) {
	
			//全ての装備データリストを探索する
			foreach( string dataKey in dat.Keys ) {
	
				//キーが存在するか
				if( dataKey.Equals( key )) {
				
					//パラメーターを取得する
					return dat[ dataKey ].GetComponents( typeof( InterfaceParameter) );
				}
			}	
		}
		//componentなし
		return null;
	}
    
	//ゲームオブジェクトの名前("01002")を渡すとスキルを取得することが出来る。
	public Component[] GetEquipmentSkill( string key ) {
	
		//全ての装備データリストを探索する
		foreach( string dataKey in dat.Keys ) {
	
			//キーが存在するか
			if( dataKey.Equals( key )) {
			
				//スキルを取得する
				return dat[ dataKey ].GetComponents( typeof( InterfaceSkill ) );
			}
		}
	
        //componentなし
        return null;
	}
    
	//キャッシュ内容を最新にアップデート
	public void UpdateEquipmentData() {
		// Counts are taken from the save as stored, without the rarity cap that SetUp applies.
		foreach( KeyValuePair<string, EquipmentData> item in dat ) {
			item.Value.Count = SaveManager.Instance.GetInt( "Neko[" +  (int)item.Value.Id + "]" + item.Value.LocalKey,0);
		}
	}

    //最大の成長パラメーターが取得
    public float GetMaxGrowParam(float defaultParam, float upRate ) {
        // Uses the equipment named by the player's current equipKey, which must be in dat.
        // Example: defaultParam 10, upRate 2.5 and a cap of 5 give 10 + (5 - 1) * 2.5 = 20.
        float maxParam = 0;
        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData equipmentData = GetEquipmentData( equipKey );
        //最大値で計算 = 初期値 +（最大所持数 - 1）* 成長率
        maxParam = defaultParam +((Instance.maxPossessionNum[ (int)equipmentData.rarity ] - 1) * upRate);
        return maxParam;
    }

    //「最大値」の文字列を付与する
    public string AddMaxParamString(string paramStr, float defaultParam, float upRate ) {
        string str = paramStr;
        // The suffix is added only when the active scene is named "Gallery"; in any other scene
        // paramStr comes back unchanged.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Gallery") {
            //ギャラリーに遷移したシーンであれば
            str +=  "  （最大値 : " + GetMaxGrowParam(defaultParam, upRate) + " ％ ）";
        }
        return str;
    }

    //「最大値」の文字列を付与する
    public string AddParfectGutsMaxParamString(string paramStr, float defaultParam, float upRate ) {
        // Same scene rule as above, but the maximum is divided by 100 and truncated to an int,
        // e.g. 250 is shown as 2.
        string str = paramStr;
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Gallery") {
            //ギャラリーに遷移したシーンであれば
            str +=  "  （最大値 : " + (int)( GetMaxGrowParam(defaultParam, upRate)/100)  + " 次 ）";
        }
        return str;
    }

    //キーを指定して所持数を加算し、保存する
	public void AddEquipmentHasCount( string key,int num ) {
        // Unknown keys are ignored. Only the upper bound is clamped, and the result is saved at
        // once, without the tutorial check that Save applies.
        if(dat.ContainsKey( key ) ) {
			//キーが一致したらCountを更新
            dat[key].Count += num;

            //最大所持数チェック
            if(maxPossessionNum[(int)dat[key].rarity ] < dat[key].Count ) {
                dat[key].Count = maxPossessionNum[(int)dat[key].rarity ];
            }
    

			//保存を変更する
	        SaveManager.Instance.SetInt( "Neko[" +  (int)dat[key].Id + "]" + dat[key].LocalKey,dat[key].Count);
	        SaveManager.Instance.Save();
		}
	}
    
    //保存データを更新し、現在キャッシュ内容をSaveManagerを使用して上書きする。
	void OnApplicationPause( bool pauseStatus ) {
		// Only the change into the paused state saves; resuming does nothing.
		if(pauseStatus) {

			Save();
		}
	}

    
	//保存データを更新し、現在キャッシュ内容をSaveManagerを使用して上書きする。
	void OnApplicationQuit() {
		Save();
	}

    
	//保存データを更新し、現在キャッシュ内容をSaveManagerを使用して上書きする。
	private void Save() {
		//SetUpされていなければ触るな
		if(!isSetUp ) { return;}

		//tutorialが終了した場合のみデータを保存する
		if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {

	    	// Every cached count is written, not only the changed ones, and a single Save call
	    	// then flushes them.
	    	foreach( string key in dat.Keys ) {
		    	EquipmentData ed = dat[key];
			    
		        //Save内容にEquipemntDataのデータを全て上書きで保存する
		        SaveManager.Instance.SetInt( "Neko[" +  (int)ed.Id + "]" + ed.LocalKey,ed.Count);
	    	}
	    
			//保存処理を呼び出す
	    	SaveManager.Instance.Save();
    	}

  	}

	//「装備スキル」の文字列を作成する
	public string GetEquipSkillText( string key, Text skillText ) {
		// The key must be in dat, because both lookups return null otherwise and the foreach loops
		// below would throw. The given Text is overwritten, and its final text is also returned.
		Text text = skillText;

		//初期化
		text.text = string.Empty;

		//パラメーター取得
		Component[] parameter = EquipmentDataManager.Instance.GetEquipmentParamater(key);
		//スキル取得
		Component[] skill = EquipmentDataManager.Instance.GetEquipmentSkill(key);

		//パラメーター用の文字
		foreach( InterfaceParameter it in parameter ) {
			// Each line ends with "\r\n", and all parameter lines come before the skill lines.
			text.text +=  "能力： " +it.GetParamString(key);
			text.text += "\r\n";
		}

		//スキル用の文字
		foreach(  InterfaceSkill it in skill ) {
			text.text += "能力： "+ it.GetSkillName( );
			text.text += "\r\n";
		}

		return text.text;
	}

    //所持数をすべて設定する（無限対応
    public void SetAllEquipmentHasCount( int num ) {

		//すべてのアイテムの所持数に設定
		foreach( string key in dat.Keys ) {

			// The value is stored as given, with no rarity cap, and SaveManager.Save runs once for
			// each entry.
			dat[key].Count = num;
			//保存を変更する
			SaveManager.Instance.SetInt( "Neko[" +  (int)dat[key].Id + "]" + dat[key].LocalKey,dat[key].Count);
			SaveManager.Instance.Save();
		}

	}
    
	//装備ギャラリーの報酬獲得状態のチェック
	public bool HasEquipment( string key ) {
		// True only for a known key whose count is above zero.
		if( dat.ContainsKey(key) && dat[key] != null )	{
			if(dat[key].Count > 0) {
				return true;
			}
		}
		return false;
	}

    //所持数をすべて加算する
    public void AddAllEquipmentHasCount( int num ) {

		//すべてのアイテムの所持数を加算する
		foreach( string key in dat.Keys ) {

			// Also uncapped; a negative num lowers every count.
			dat[key].Count += num;
			//保存を変更する
			SaveManager.Instance.SetInt( "Neko[" +  (int)dat[key].Id + "]" + dat[key].LocalKey,dat[key].Count);
			SaveManager.Instance.Save();
		}

	}
    
	//指定レアリティのグッズを最大所持数にする(欲しいものリスト用
	public void SetMaxAllEquipmentHasCount( NEquipment.RARITY rarity ) {
		//指定のレアリティを最大所持数にする
		foreach( string key in dat.Keys ) {
			EquipmentData ed = dat[key];
			// Only entries of the given rarity are raised to that rarity's cap.
			if(ed.rarity == rarity ) {
				ed.Count = maxPossessionNum[(int)ed.rarity];
				//保存を変更する
				SaveManager.Instance.SetInt( "Neko[" +  (int)ed.Id + "]" + ed.LocalKey,ed.Count);
				SaveManager.Instance.Save();
			}
		}
	}

    //装備データを渡して最大所持数を取得する
    public int GetEquipmentMaxLevel( EquipmentData dat ) {
        // The parameter dat hides the field of the same name; only its rarity is used.
        int maxLevel = 0;
        //装備データのレアリティに対応する最大所持数を取得する
        maxLevel = maxPossessionNum[(int)dat.rarity];
		return maxLevel;
	}

	public bool CheckMaxPossessionAll() {
		//全てのギャラリー報酬をチェックする（ボタン表示判定用）
		foreach( string key in dat.Keys ) {
			EquipmentData ed = dat[key];
			// Counts are read from the save rather than the cache, so unsaved changes are not
			// seen. An empty dat gives true.
			int num = SaveManager.Instance.GetInt( "Neko[" +  (int)ed.Id + "]" + ed.LocalKey,0);
			if(num < maxPossessionNum[(int)ed.rarity ] ) {
				return false;
			}
		}
        return true;     
	}

	//レアリティごとに最大所持数に達しているかをチェックする
	public bool CheckMaxPossessionByRarity( NEquipment.RARITY rarity ) {
		//引数で渡されたレアリティの全てのギャラリー報酬をチェックする（ボタン表示判定用）
		foreach( string key in dat.Keys ) {
			EquipmentData ed = dat[key];
            // Entries of other rarities are skipped, so if none match, the result is true.
            if(ed.rarity == rarity) {
					int num = SaveManager.Instance.GetInt( "Neko[" +  (int)ed.Id + "]" + ed.LocalKey,0);
					if(num < maxPossessionNum[ (int)rarity ] ) {
						return false;
					}
			}
		}
        return true;        
	}

    //レアリティを指定して装備データを取得する
	public List<EquipmentData> GetEquipmentDataByRarity(NekoData.NekoId nekoId, NEquipment.RARITY rarity, bool isNakedIn = true) {
        List<EquipmentData> returnList = new List<EquipmentData>();

		foreach(EquipmentData ed in equipDataAsNekoKind[nekoId]){
            // LocalKey "000" marks the naked entry, which is dropped only when isNakedIn is false.
            if( ed.rarity == rarity ) {
                //全裸を含めない場合は全裸は除く
                if( !isNakedIn && ed.LocalKey.Equals("000")) {
                    continue;
                }

                returnList.Add( ed );
            }
        }

        return returnList;
    }

	//コンテナに装備キーが存在するか
	public bool IsContainEquipKey(string key) {
		return dat.ContainsKey(key);
	}

	//オーバーライド辞書にキーを登録して寄せコードの入れ替えを検知できるようにする
	public void AddOverrideDic(string src, string overrideStr) {
		// Dictionary.Add throws if src is already registered.
		overrideDic.Add( src, overrideStr );
	}

	//装備キーがoverrideされているかを返す。
	public string SwapKey(string src) {

		// A key without an entry is returned unchanged, so callers can pass any key through.
		if(overrideDic.ContainsKey(src) ) {
			return overrideDic[src];

		}

		return src;
	}

}//EquipmentDataManager終わり
