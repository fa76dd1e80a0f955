/*
 * Describes one playable cat: serialized id, name, sound, bundle and gallery display settings,
 * plus a runtime CanUse flag that NekoDataManager fills from the save. GetStandardSprite loads the
 * default sprite from the cat's own asset bundle, and ConvertStringNekoId maps a NekoId to its
 * short id string.
 */
using UnityEngine;

public class NekoData : MonoBehaviour {

	//ネコの名前
	[SerializeField]
	public string _name;

	//ゲーム上のID文字列
	[SerializeField]
	private string _strNekoId = "tama";

	//ゲーム上のID
	public string strNekoId {
		get { return _strNekoId; }
	} 
    
    //Id管理
    [SerializeField]
    private NekoId id;

    //Idの管理プロパティ
    public NekoId Id {
        get{ return id; }
    }

    //効果音用情報
    [SerializeField]
    private string mewSoundFile;

    //効果音用
    public string MewSoundFile {
        get{ return mewSoundFile; }
    }

    //ネコの使用可能状態
    private bool canUse;

	//ネコの名前格納用
	public string Name {
		get { return _name; }
	} 

    //asset bundle名
    [SerializeField]
    private string assetBundleName;

    //背景色
    [Space(10)]
    [SerializeField]
    private string imageColorString;

    //吹き出し位置
    [SerializeField]
    private Vector2 hukidashiPosition;

    //ギャラリーで使用するネコのグッズ紹介画像
    [SerializeField]
    private Sprite nekoGalleryProfileSprite;

    //ゲーム上デフォルトで使用するstandardSpriteの設定
    [SerializeField]
    private string standardSprite = string.Empty;

    //図鑑登場状態管理
    public bool CanUse {
        get{ return canUse;}
        set{ canUse = value; }
    }

    //アセットパック管理
    public string AssetBundleName {
        get { return assetBundleName; }
    }

    //吹き出し色
    public string ImageColorString {
        get { return imageColorString; }
    }

    //吹き出し位置
    public Vector2 HukidashiPosition {
        get { return hukidashiPosition; }
    }

    //ギャラリーで使用するPNG取得
    public Sprite NekoGalleryProfileSprite {
        get { return nekoGalleryProfileSprite;}
    }

    //デフォルトで使用するstandardSpriteの名前
    public string strStandardSpriteName() {
        return standardSprite;
    }

    //bundleデータから通常表示spriteを取得するメソッド
    public Sprite GetStandardSprite() {
        // Both the bundle name and the sprite name must be set; otherwise the result is null.
        if( assetBundleName != string.Empty && standardSprite != string.Empty) {
            return (Sprite)AssetBundleManager.instance.LoadAsset( assetBundleName , standardSprite );
        }
        return null;
    }

    //列挙型のIdをstrNekoIdの文字列に変換する
    public static string ConvertStringNekoId(NekoId nekoId) {
        // The array follows the NekoId order, e.g. ID_TORA (3) gives "tora". ID_ALL (11) has no
        // entry and throws IndexOutOfRangeException.
        string[] nekoIdString = { "tama", "miko", "lucy","tora","mona","kanpa","uti","una","titi","bube","hoi" };
        return nekoIdString[(int)nekoId];
    }

    //ネコのId
    public enum NekoId {
	    ID_TAMANOJOU = 0,
	    ID_MIKOGAMI,
	    ID_LU_AND_CY,
	    ID_TORA,
	    ID_MONAKA,
	    ID_KANPACHI,
	    ID_UTINEKO,
	    ID_UNAGI,
	    ID_TITIUE,
	    ID_BURURUBERURU,
		ID_HOIPPU,

		/// <summary>
		/// ID_ALL is the number of cat ids, not a cat.
		/// </summary>
		ID_ALL
	}

}// NekoData終わり
