/*
 * An EquipmentData whose LocalKey, when overrideLocalKey is set, moves any count saved under the
 * old local key to the override key. It also registers the old-to-new full key pair with
 * EquipmentDataManager.
 */
using UnityEngine;

//装備データ(寄せ専用)
public class OverrideEquipmentData : EquipmentData {

	[Header("Override")]
	[SerializeField]
	private string overrideLocalKey = string.Empty;

	//装備の寄せ対策(Save情報の入れ替え)
	public override string LocalKey {
		get {
			//入れ替え先が無ければ元のキーのまま
			if(overrideLocalKey == string.Empty) {
				return localKey;
			}

			//対象のネコの情報を取得
			int savedValue = SaveManager.Instance.GetInt("Neko[" + (int)id + "]" + localKey , -1);

			//state : remove
			if( savedValue != -1 ) {	//何かのデータが保存されている状態

				//state : move
				//値はそのままで保存キーを入れ替える
				SaveManager.Instance.SetInt ( "Neko[" +  (int)id + "]" + overrideLocalKey,savedValue);
				// Example: id 1, localKey "003", override "010": a value stored under "Neko[1]003"
				// is copied to "Neko[1]010" and the old key is deleted. Later reads then get -1
				// and skip this block, which limits AddOverrideDic, a method that throws on a
				// repeated key, to one call per move.
				SaveManager.Instance.DeleteKey( "Neko[" +  (int)id + "]" + localKey );

				string strID = NekoDataManager.Instance.GetNekoData( id ).strNekoId;
				string src = strID + localKey;
				string overrideStr = strID + overrideLocalKey;
				EquipmentDataManager.Instance.AddOverrideDic(src,overrideStr);
			}

			return overrideLocalKey;
			
		}
	}
}
