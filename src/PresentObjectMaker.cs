/*
 * Builds the scrollable present box from PresentStock's list, placing one copy of a template row
 * per stored present and stacking the copies downward. Each copy gets its texts, index and image.
 * Rows are built when the object is enabled, cleared when it is disabled, and rebuilt by
 * ListUpdate after a present is claimed. The template height read in Awake sets both the row
 * spacing and the scroll content height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PresentObjectMaker : MonoBehaviour
{
    private int _presenObjNum;
    
    [SerializeField]
    Button allGetButton;

    [SerializeField]
    Sprite[] spritePresent;

    [SerializeField]
    GameObject baseObject;


    private List<PresentData> list;
    /// <summary>
    /// Template row size taken in Awake; stays zero if the template has no RectTransform, which
    /// puts every row at the same spot with zero content height.
    /// </summary>
    private Vector2 ObjectSize = Vector2.zero;

    private void Awake()
    {
        RectTransform basePanelRTra = baseObject.GetComponent<RectTransform>();
        if (basePanelRTra != null)
        {
            ObjectSize = basePanelRTra.sizeDelta;
        }
    }

    private void OnEnable()
    {
        SetUp();
        Create();
    }

    private void OnDisable()
    {
        // Clears all rows and disables the claim-all button, so the next OnEnable rebuilds from
        // the current stock.
        for (int i = this.transform.childCount - 1; i >= 0; --i)
        {
            Transform child = this.transform.GetChild(i);
            GameObject go = child.gameObject;
            Destroy(go);
            go = null;
        }
        list = null;
        allGetButton.interactable = false;
    }

    public void SetUp()
    {
        // The stock's own list object, so the row indices given out in Create match the positions
        // PresentStock.DestroyPresent removes.
        list = PresentStock.instance.GetPresentList();
        _presenObjNum = list.Count;
        if(_presenObjNum != 0)
        {
            allGetButton.interactable = true;
        }
        else
        {
            allGetButton.interactable = false;
        }

        RectTransform basePanelRTra = this.transform.parent.GetComponent<RectTransform>();
        // Content height grows with the count, e.g. rows 100 high and 3 presents give a parent 300
        // high; the width is taken from the template.
        basePanelRTra.sizeDelta = new Vector2(ObjectSize.x, ObjectSize.y * _presenObjNum);

        // Puts the first child of the enclosing RectMask2D's transform back at its local origin
        // each time the list is set up.
        Transform scroll = this.GetComponentInParent<RectMask2D>().transform;
        scroll.GetChild(0).localPosition = Vector3.zero;

    }

    public void Destroy()
    {
        for (int i = this.transform.childCount - 1; i >= 0; --i)
        {
            Transform child = this.transform.GetChild(i);
            // Unparenting takes the row out of this transform at once, because Destroy only takes
            // effect at the end of the frame and ListUpdate adds the new rows in the same call.
            child.parent = null;
            Destroy(child.gameObject);
        }
        list = null;
    }

    private void Create()
    {

        for (int i = 0; i < _presenObjNum; i++)
        {
            // ベースオブジェクトからコピーを生成
            GameObject go = Instantiate(baseObject, this.transform.position, Quaternion.identity);

            // Row i sits ObjectSize.y * i below the first, e.g. at 0, -100 and -200 for rows 100
            // high.
            Vector2 pos = new Vector2(0, (- ObjectSize.y * i));

            // 設定
            go.transform.SetParent(this.transform);
            RectTransform goRTra = go.GetComponent<RectTransform>();
            goRTra.localPosition = pos;
            goRTra.localScale = new Vector3(1, 1, 1);

            //コンポーネントを取得し、それぞれに対応したデータを格納
            PresentObject goPre = go.GetComponent<PresentObject>();

            PresentData dat = list[i];

            go.name = "button" + i;
            // Passes i as the row's index, which equals the entry's position in the stock list.
            goPre.SetPresentData(dat, i);
            SetObjectImage(goPre, dat);
        }
    }


    private void SetObjectImage(PresentObject obj, PresentData dat)
    {
        Sprite src;

        switch (dat.category)
        {
            case PresentData.CATEGORY.PRESENT_NEKO:
                NekoData nekoData = NekoDataManager.Instance.GetNekoData(dat.nekoid);
                src = nekoData.GetStandardSprite();
                break;

            case PresentData.CATEGORY.PRESENT_EQUIPMENT:
                EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);
                src = equipData.GetNormalButtonSprite();
                break;

            default:
                // Other categories pick from spritePresent by enum value, so the array needs an
                // entry at the index of each category in use.
                src = spritePresent[(int)dat.category];
                break;
        }

        obj.SetPresentimage(src);
    }

    /// <summary>
    /// Called by PresentObject after a claim: clears the rows, rereads the stock and rebuilds,
    /// renumbering the indices.
    /// </summary>
    public void ListUpdate()
    {
        Destroy();
        SetUp();
        Create();
    }
}
