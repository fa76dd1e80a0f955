/*
 * Builds one button per cat when the object is enabled and removes them when it is disabled. SetUp
 * collects NekoData for each id from ID_TAMANOJOU up to ID_ALL and sizes the parent RectTransform
 * to fit them. CreateGalleryNekoButton then centers the buttons on one row and shows cats that
 * cannot be used as locked. Each button's index serves as both its nekoSprite index and its
 * NekoId, so that array must follow the enum order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GalleryNekoButtonMaker : ButtonMaker {
    [SerializeField]
    private Sprite         lockSprite;
    [SerializeField]
    private Sprite[]       nekoSprite;
    public GameObject      baseObject;
    /// <summary>
    /// Filled by SetUp and cleared in Destroy, so an enable and disable pair leaves it empty and
    /// enabling again does not duplicate entries.
    /// </summary>
    List<NekoData>         nekoList = new List<NekoData>();

    private void OnEnable()
    {
        SetUp();
        CreateGalleryNekoButton();
    }
    private void OnDisable()
    {
        Destroy();
    }

    //猫データを取得する
    public void SetUp()
    {
        //猫データを全てリストにして保存する
        for (NekoData.NekoId nekoId = NekoData.NekoId.ID_TAMANOJOU; nekoId < NekoData.NekoId.ID_ALL; nekoId++)
        {
            NekoData nekoData = NekoDataManager.Instance.GetNekoData(nekoId);
            nekoList.Add(nekoData);
        }

        //みこがみだけ表示されないのでサイズ修正
        float width = (betweenX * (nekoList.Count + 2)) - 0.25f;
        float height = 100;     //作る側の問題なのでほっとく
        ((RectTransform)transform.parent).GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    //作成されたものを削除する
    public void Destroy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        nekoList.Clear();
    }

    //猫の数に応じてボタンを生成する
    void CreateGalleryNekoButton()
    {
        int nekoMaxNum = nekoList.Count;
        for (int i = 0; i < nekoMaxNum; i++)
        {
            float offset = 0;
            if(nekoMaxNum % 2 == 0){
                // The offset is half of the count minus one, which centers the row on zero. Four
                // cats give 1.5, for positions -1.5 to 1.5 times betweenX; five cats give 2
                // through integer division, for -2 to 2.
                offset = nekoMaxNum / 2 - 0.5f;
            }else{
                offset = nekoMaxNum / 2;
                
            }
            GameObject nekoButton = (GameObject)ButtonMake(baseObject, transform.position);
            nekoButton.transform.SetParent(transform);
            RectTransform getTrans = nekoButton.GetComponent<RectTransform>();
            getTrans.localPosition = new Vector2(betweenX * ((i % nekoMaxNum) - offset),0);
            getTrans.localScale = new Vector3(1, 1, 1);
            if (nekoList[i].CanUse) { ProcessNormalButton(nekoButton, i); }
            else { ProcessLock(nekoButton, i); }

            // This must follow the process methods, because the check compares the nekoId they
            // assign with the player's selection.
            nekoButton.GetComponent<GalleryNekoButton>().CheckSelectNeko();
        }
    }

    //通常のボタンの初期化処理
    void ProcessNormalButton(GameObject obj, int num)
    {
        obj.GetComponent<Image>().sprite = nekoSprite[num];
        GalleryNekoButton galleryNekoButton = obj.GetComponent<GalleryNekoButton>();
        galleryNekoButton.nekoId = (NekoData.NekoId)num;
        obj.GetComponent<GalleryNekoButton>().nekoId = (NekoData.NekoId)num;
    }

    //猫装備取得条件を満たしてないものは黒く表示する
    void ProcessLock(GameObject obj, int num)
    {
        // Unlike the equipment maker, the overlay copies the base prefab's size. The button is
        // disabled but keeps its cat sprite and id.
        RectTransform rectTransform = baseObject.GetComponent<RectTransform>();

        GameObject lockObj = new GameObject("Imagelock");
        Image      lockImg = lockObj.AddComponent<Image>();
        lockImg.sprite = lockSprite;
        lockObj.transform.parent = transform;
        lockObj.transform.position = obj.transform.position;
        lockObj.transform.localScale = obj.transform.localScale;
        lockObj.GetComponent<RectTransform>().sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
        obj.GetComponent<Button>().interactable = false;

        obj.GetComponent<Image>().sprite = nekoSprite[num];
        obj.GetComponent<GalleryNekoButton>().nekoId = (NekoData.NekoId)num;
    }

    private void Start () {
    }

    private void Update () {
    }
}
