/*
 * Builds a row of page indicator icons for a paged list of nekos or equipment. SetUp counts how
 * many pages the list needs, works out a centring offset and shows the arrow buttons only when
 * there is more than one page. Create then lays out one Image per page, drawing the current page
 * in the black sprite. CheckCanScrollNext and CheckCanScrollBack move the current page within
 * range and repaint the icons, and Destroy removes them. Initialize runs SetUp and then Create, in
 * that order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//装備関連のリスト用アイコンを生成
public class ListIconMaker : MonoBehaviour
{
    //作るタイプ
    public enum TYPE
    {
        TYPE_NEKO,
        TYPE_EQUIP,
        TYPE_GALLERY_EQUIP,
    };
    [SerializeField]
    private int _rowCount = 0; //何行のリストを出すか
    [SerializeField]
    protected int _drawNumGroup = 6; //何個のリストを出すか
    /// <summary>
    /// Number of pages, which is also the number of icons.
    /// </summary>
    protected int imageNum;
    /// <summary>
    /// Zero-based index of the current page; SetUp does not reset it.
    /// </summary>
    private int _nowGroupNum;
    [SerializeField]
    private Sprite iconSpriteWhite;
    [SerializeField]
    private Sprite iconSpriteBlack;
    [SerializeField]
    public float betweenX = 10f;
    [SerializeField]
    private int sizeWidth = 20;
    [SerializeField]
    private int sizeHeight = 20;
    [SerializeField]
    private TYPE type = TYPE.TYPE_NEKO;
    [SerializeField]
    protected Transform _arrowButtonParent = null;

    protected List<GameObject> createdGameObject = new List<GameObject>();

    private List<EquipmentData> listEquip;

    protected float offsetX;

    public int rowCount
    {
        get { return _rowCount; }
    }

    public int DrawNumGroup
    {
        get { return _drawNumGroup; }
    }

    /// <summary>現在何番目のグループか保持するプロパティ。急ぎで作っているので責務分離してない</summary>
    public int nowGroupNum
    {
        get { return _nowGroupNum; }
        set { _nowGroupNum = value; }
    }

    //生成開始
    public void Initialize()
    {
        SetUp();
        Create();
    }
    public virtual void SetUp()
    {
        // Only the list is cleared; icons from an earlier Create remain in the scene unless
        // Destroy ran first.
        createdGameObject.Clear();

        //装備のリスト取得
        if (type == TYPE.TYPE_EQUIP)
        {
            var equip = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
            // Example: 11 equipment in groups of 6 gives listNum 12, and 12 / 6 = 2 with no
            // remainder, so 2 pages; 12 equipment would give 13 and so 3 pages.
            int listNum = equip.Count+1;//+1=固有スキル
            imageNum = listNum / _drawNumGroup;
            if (listNum % _drawNumGroup > 0) ++imageNum;
        }
        if (type == TYPE.TYPE_NEKO)
        {
            var neko = NekoDataManager.Instance.GetReleaseNekoList();
            // Unlike the equipment case, this always adds a page: 6 nekos in groups of 6 gives 2
            // pages, and 5 gives 1.
            imageNum = (neko.Length / _drawNumGroup) + 1;
        }
        if (type == TYPE.TYPE_GALLERY_EQUIP) //アイコン表示数(ギャラリーの時のみNEXTボタン用1個+)
        {
            var equip = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
            // Same plus-one rule: 11 equipment in groups of 6 gives 1 + 1 = 2.
            imageNum = (equip.Count / _drawNumGroup)+1;
        }

        // 计算生成出来的图标排列的中心位置
        if (imageNum % 2 == 0)
            offsetX = imageNum / 2 - 0.5f;
        else
            offsetX = imageNum / 2;

        SetUpArrowButton();
    }

    private void Create()
    {
        for (int i = 0; i < imageNum; i++)
        {
            GameObject iconObject = new GameObject("ListIcon(" + i + ")");
            Image image = iconObject.AddComponent<Image>();
            iconObject.transform.SetParent(this.transform);
            RectTransform rectTransform = iconObject.GetComponent<RectTransform>();

            // i % imageNum is just i because i < imageNum; with betweenX 10 and 3 icons the x
            // positions are -10, 0 and 10.
            rectTransform.localPosition = new Vector2(betweenX * (i % imageNum-offsetX), 0);
            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            rectTransform.sizeDelta = new Vector2(sizeWidth, sizeHeight);

            // The icon at the current page index uses the black sprite and all others use the
            // white one.
            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }

            createdGameObject.Add(iconObject);
        }

    }


    public void Destroy()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Destroy(createdGameObject[i]);
        }

        createdGameObject.Clear();
    }

    public bool CheckCanScrollNext()
    {
        // Moves forward only while a later page exists; with 3 pages the index stops at 2.
        if (_nowGroupNum + 1 < imageNum)
        {
            _nowGroupNum++;
            UpdateSprite();
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CheckCanScrollBack()
    {
        // Moves back only while the index is above zero.
        if (0 <= _nowGroupNum - 1)
        {
            _nowGroupNum--;
            UpdateSprite();
            return true;
        }
        else
        {
            return false;
        }
    }

    private void UpdateSprite()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Image image = createdGameObject[i].GetComponent<Image>();

            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }
        }
    }

    protected virtual void SetUpArrowButton()
    {
        bool activeFlag = true;
        // Arrow buttons are hidden when there is a single page; every child of _arrowButtonParent
        // is switched the same way.
        if (imageNum == 1)
        {
            activeFlag = false;
        }

        for (int i = 0; i < _arrowButtonParent.childCount; i++)
        {
            _arrowButtonParent.GetChild(i).gameObject.SetActive(activeFlag);
        }
    }
}
