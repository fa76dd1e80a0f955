/*
 * Holds the inspector data for one piece of equipment (identity, rarity, prices and owned count)
 * and loads its sprite and animator assets by name from asset bundles. Each loader calls
 * AssetBundleManager.instance.LoadAsset with loadAssetBundleName and a stored asset name, casts
 * the result, and returns null when a required name is empty. The GetAssetName methods return the
 * raw names without loading anything. Button sprites fall back to a default bundle and default
 * names when their own name is empty. The sit and sleep frame getters index arrays of names with
 * bounds checks.
 */
using UnityEngine;

public class EquipmentData : MonoBehaviour {

	/**
	 * スキルの種類
	 */
	public enum SkillKind {
		
		SKILL_EXTEND_JUMP_POWER		        = 0,		// ネコのスキル	ジャンプ力上昇
		SKILL_MAX_JUMP_NUM_UP		        = 1, 		// ネコのスキル	最大ジャンプ数テン
		SKILL_GLIDE_ACTION_ON		        = 2,	    // ネコのスキル	滑空
		SKILL_UNDER_DASH_ACTION_ON	        = 3,		// ネコのスキル	スライディング
		SKILL_EXTENT_DRAW_COLLIDER	        = 4,		// ネコのスキル	表示範囲の拡張
        SKILL_SUPER_GLIDE_ACTION_ON         = 5,        // ネコのスキル	スーパー滑空した時と同じ
        SKILL_KAWARA_MOVE_DOWN_ON           = 6,        // ネコのスキル	瓦ブロックをゆっくり降下 
        SKILL_NEKO_SPEED_UP_ON              = 7,        // ネコのスキル	猫の速度アップ 
        SKILL_NEKO_MIZUKIRI_ON              = 8,        // ネコのスキル	ふんわりキック！

        /// <summary>
        /// This is the number of skill kinds, not a skill itself, so it has to stay one past the
        /// last skill value when entries are added.
        /// </summary>
        SKILL_ALL                           = 9,        // スキルの種類の数

    }
    /// <summary>
    /// The owned count, read and written through Count. CapsuleDataTable compares it with the
    /// per-rarity possession cap.
    /// </summary>
    protected int count;

    [SerializeField]
    [Header("StandardData")]
    public string equipName;


    [SerializeField]
    protected  NekoData.NekoId   id;

    /// <summary>
    /// Read through the virtual LocalKey. CapsuleDataTable passes that value to int.Parse, so it
    /// has to be numeric there.
    /// </summary>
    [SerializeField]
    protected string localKey;

    [SerializeField]
    [Header("SitAnim")]
    private string[] _strSitAnimationSprite;

    [SerializeField]
    [Header("SleepAnim")]
    private string[] _strSleepAnimationSprite;

    [SerializeField]
    private int _basePrice;

    [SerializeField]
    private int _price;
    

    /// <summary>
    /// Cast to int, this indexes EquipmentDataManager.Instance.maxPossessionNum.
    /// </summary>
    public NEquipment.RARITY rarity;

    [SerializeField]
    [Header("AssetData")]
    protected string strAnimatorRun = string.Empty;

    [SerializeField]
    private string strAnimatorRunSub = string.Empty;

    [SerializeField]
    private string strAnimatorRunTwin = string.Empty;

    [SerializeField]
    private string strMainSceneAnimator = string.Empty;

  

    [SerializeField]
    private string strNormalButtonSprite = string.Empty;

    [SerializeField]
    private string strSelectButtonSprite = string.Empty;

    [SerializeField]
    private string strRunSprite = string.Empty;

    [SerializeField]
    private string strSitSprite = string.Empty;

    /// <summary>
    /// The bundle for every non-default asset. When it is empty, every loader here returns null,
    /// including the two button sprites that would otherwise fall back to defaults.
    /// </summary>
    [SerializeField]
    [Space(10)]
    protected string loadAssetBundleName = string.Empty;

  
    // ここからはデフォルトセットアセットです

    [SerializeField]
    [Header("DefaultAssetData")]
    protected string strDefaultButtonSprite = "gallery_bt_off";

    /// <summary>
    /// These defaults are used only by GetNormalButtonSprite and GetSelectButtonSprite when the
    /// item's own button sprite name is empty. They load from loadDefaultAssetBundleName instead of
    /// the item's bundle.
    /// </summary>
    [SerializeField]
    protected string strDefaultSelectButtonSprite = "gallery_bt_on";

    [SerializeField]
    protected string loadDefaultAssetBundleName = "kyotsu";





    public int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
        }
    }

    public string EquipName
    {
        get
        {
            return equipName;
        }
    }

    public NekoData.NekoId Id
    {
        get
        {
            return id;
        }
    }

    /// <summary>
    /// Virtual, so a subclass can return a different key than the serialized localKey.
    /// </summary>
    public virtual string LocalKey
    {
        get
        {
            return localKey;
        }
    }

    public int basePrice
    {
        get
        {
            return _basePrice;
        }
    }
    public int price
    {
        get
        {
            return _price;
        }
    }

   

    public string GetAssetNameAnimatorRun()
    {
        return strAnimatorRun;
    }
  
   /// <summary>
   /// Loads only when both the bundle name and the asset name are set. The as cast gives null if
   /// the loaded asset is not an AnimatorOverrideController.
   /// </summary>
   public virtual UnityEngine.AnimatorOverrideController GetAnimatorRun()
    {
        if (loadAssetBundleName != string.Empty && strAnimatorRun != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strAnimatorRun) as UnityEngine.AnimatorOverrideController;
        }

        return null;
    }

    // -------------------------
    public string GetAssetNameAnimatorRunSub()
    {
        return strAnimatorRunSub;
    }
    /// <summary>
    /// Same rule as GetAnimatorRun, applied to the sub animator name. Unlike GetAnimatorRun and
    /// GetMainSceneAnimator, it is not virtual.
    /// </summary>
    public UnityEngine.AnimatorOverrideController GetAnimatorRunSub()
    {
        if (loadAssetBundleName != string.Empty && strAnimatorRunSub != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strAnimatorRunSub) as UnityEngine.AnimatorOverrideController;
        }

        return null;
    }


    // -------------------------
    public string GetAssetNameAnimatorRunTwin()
    {
        return strAnimatorRunTwin;
    }
    public UnityEngine.AnimatorOverrideController GetAnimatorRunTwin()
    {
        if (loadAssetBundleName != string.Empty && strAnimatorRunTwin != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strAnimatorRunTwin) as UnityEngine.AnimatorOverrideController;
        }

        return null;
    }

    public string GetAssetNameMainSceneAnimator()
    {
        return strMainSceneAnimator;
    }
    public virtual UnityEngine.AnimatorOverrideController GetMainSceneAnimator()
    {
        if (loadAssetBundleName != string.Empty && strMainSceneAnimator != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strMainSceneAnimator) as UnityEngine.AnimatorOverrideController;
        }

        return null;
    }

    

    

    public string GetAssetNameNormalButtonSprite()
    {
        return strNormalButtonSprite;
    }

    /// <summary>
    /// The bundle name is checked before the sprite name, so an empty bundle name returns null
    /// before the default is considered. Only an empty sprite name switches to the default bundle
    /// and sprite.
    /// </summary>
    public UnityEngine.Sprite GetNormalButtonSprite()
    {
        if (loadAssetBundleName == string.Empty)
        {
            return null;
        }

        if (strNormalButtonSprite == string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadDefaultAssetBundleName, strDefaultButtonSprite) as UnityEngine.Sprite;
        }
        return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strNormalButtonSprite) as UnityEngine.Sprite;
    }

    public string GetAssetNameSelectButtonSprite()
    {
        return strSelectButtonSprite;
    }

    public UnityEngine.Sprite GetSelectButtonSprite()
    {
        if (loadAssetBundleName == string.Empty)
        {
            return null;
        }

        if (strSelectButtonSprite == string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadDefaultAssetBundleName, strDefaultSelectButtonSprite) as UnityEngine.Sprite;
        }
        return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strSelectButtonSprite) as UnityEngine.Sprite;
    }

    public string GetAssetNameRunSprite()
    {
        return strRunSprite;
    }

    public UnityEngine.Sprite GetRunSprite()
    {
        if (loadAssetBundleName != string.Empty && strRunSprite != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strRunSprite) as UnityEngine.Sprite;
        }

        return null;
    }

    public string GetAssetNameSitSprite()
    {
        return strSitSprite;
    }

    public UnityEngine.Sprite GetSitSprite()
    {
        if (loadAssetBundleName != string.Empty && strSitSprite != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strSitSprite) as UnityEngine.Sprite;
        }

        return null;
    }

    /// <summary>
    /// The number of sit frame names, which is the exclusive upper bound for spriteNo in
    /// GetStrSitSprite.
    /// </summary>
    public int SitAnimationSpriteMax
    {
        get
        {
            return _strSitAnimationSprite.Length;
        }
    }

    public UnityEngine.Sprite GetStrSitSprite(int spriteNo)
    {
        // Out-of-range frame numbers return null instead of throwing. With 3 names, both spriteNo
        // 3 and -1 give null.
        if (spriteNo < 0 || _strSitAnimationSprite.Length <= spriteNo)
        {
            return null;
        }

        string strSit = _strSitAnimationSprite[spriteNo];

        if (strSit == null)
        {
            return null;
        }

        if (loadAssetBundleName != string.Empty && strSit != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strSit) as UnityEngine.Sprite;
        }
        return null;
    }

    public int SleepAnimationSpriteMax
    {
        get
        {
            return _strSleepAnimationSprite.Length;
        }
    }

    /// <summary>
    /// Same checks and fallbacks as GetStrSitSprite, applied to the sleep frame names.
    /// </summary>
    public UnityEngine.Sprite GetStrSleepSprite(int spriteNo)
    {
        if (spriteNo < 0 || _strSleepAnimationSprite.Length <= spriteNo)
        {
            return null;
        }

        string strSit = _strSleepAnimationSprite[spriteNo];

        if (strSit == null)
        {
            return null;
        }

        if (loadAssetBundleName != string.Empty && strSit != string.Empty)
        {
            return AssetBundleManager.instance.LoadAsset(loadAssetBundleName, strSit) as UnityEngine.Sprite;
        }
        return null;
    }


    public string LoadAssetBundleName
    {
        get
        {
            return loadAssetBundleName;
        }
    }

}
