/*
 * Holds, for one image layer, the names of the sit, sleep and icon sprites, the ordered frame
 * names for the sit and sleep animations, and the asset bundle name and search key used to load
 * them. The values are set in the Inspector, and the string properties can also be reassigned at
 * runtime. Callers walk a frame list by index from 0 up to the matching ...Max count. The getters
 * return null instead of throwing when the index falls outside the list.
 */
using UnityEngine;

public class UtinekoPartsData : MonoBehaviour {
    /// <summary>
    /// This is the layer the part belongs to. It has no setter, so it can only be set in the
    /// Inspector.
    /// </summary>
    [SerializeField]	private NUtinekoImage.IMAGE_LAYER id;
	[SerializeField][Header("AssetData")] private string sit01Sprite = null;
	[SerializeField] private string sit02Sprite = null;
	[SerializeField] private string sleep01Sprite = null;
	[SerializeField] private string sleep02Sprite = null;
	[SerializeField] private string iconSprite = null;
    [SerializeField] [Header( "SitAnim" )]	private string[] _strSitAnimationSprite = null;
	[SerializeField] [Header( "SleepAnim" )]	private string[] _strSleepAnimationSprite = null;
//-----------------------------------Assetbundle.
	[SerializeField] [Space(10)]	private string loadAssetBundleName = string.Empty;
	[SerializeField] 	private string searchKey = string.Empty;

    public NUtinekoImage.IMAGE_LAYER Id{
        get{	return id;	}
    }

	public string Sit01Sprite {
		get {
			return sit01Sprite;
		}
		set {
			sit01Sprite = value;
		}
	}

	public string Sit02Sprite {
		get {
			return sit02Sprite;
		}
		set {
			sit02Sprite = value;
		}
	}

	public string Sleep01Sprite {
		get {
			return sleep01Sprite;
		}
		set {
			sleep01Sprite = value;
		}
	}

	public string Sleep02Sprite {
		get {
			return sleep02Sprite;
		}
		set {
			sleep02Sprite = value;
		}
	}

	public string IconSprite {
		get {
			return iconSprite;
		}
		set {
			iconSprite = value;
		}
	}

	public int SitAnimationSpriteMax {
		get {
			return this._strSitAnimationSprite.Length;
		}
	}

	public string GetStrSitSprite( int spriteNo ) {
        // A negative index, or one at or past the end, yields null rather than an exception. With
        // three sit frames, spriteNo 2 returns the last name and spriteNo 3 returns null.
        if( spriteNo < 0 || this._strSitAnimationSprite.Length <= spriteNo ) {
            return null;
        }
		return this._strSitAnimationSprite[spriteNo];
	}
	
	public int SleepAnimationSpriteMax {
		get {
			return this._strSleepAnimationSprite.Length;
		}
	}

	public string GetStrSleepSprite( int spriteNo ) {
        // The same bounds rule applies to the sleep frames, so a caller can loop until it gets
        // null or reaches SleepAnimationSpriteMax.
        if( spriteNo < 0 || this._strSleepAnimationSprite.Length <= spriteNo ) {
            return null;
        }
		return this._strSleepAnimationSprite[spriteNo];
	}

	public string LoadAssetBundleName {
		get {
			return loadAssetBundleName;
		}
		set {
			loadAssetBundleName = value;
		}
	}
	public string SearchKey {
		get {
			return searchKey;
		}
		set {
			searchKey = value;
		}
	}
}
