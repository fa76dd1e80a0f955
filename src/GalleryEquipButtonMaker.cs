/*
 * Builds the gallery's equipment buttons for the currently selected cat. Start and Reload load
 * that cat's equipment list, create one button per entry with CreateVer2, initialize the
 * ListIconMaker, and then shift the "ContentEquip" container to show the group holding the
 * selected equipment. As each button is created, CheckSelectEquip records which icon group the
 * selection falls in. The container offset depends on that group, so creation must come before
 * positioning.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class GalleryEquipButtonMaker : ButtonMaker {
    private float            offsetX;
    [SerializeField]
    private Sprite           nakedSprite;
    [SerializeField]
    private Sprite           lockSprite;
    public GameObject        baseObject;
    /// <summary>
    /// The current cat's equipment, filled by SetUp and cleared by Destroy.
    /// </summary>
    List<EquipmentData>      list;
    ListIconMaker            iconMaker;

    [SerializeField]
    private float parentXposOffset;
    [SerializeField]
    private float parentYposOffset;

    public int verticalNum = 3;

    void Start()
    {
        iconMaker = GameObject.Find("ListIconEquip").GetComponent<ListIconMaker>();
        SetUp();
        CreateVer2();
        iconMaker.Initialize();

        Transform parent = GameObject.Find("ContentEquip").transform;
        // DrawNumGroup is divided as an integer: with DrawNumGroup 6 a group is 4 betweenX wide,
        // so at nowGroupNum 1 the container moves left by that width, plus parentXposOffset.
        float     width  = betweenX * (iconMaker.DrawNumGroup / 2 + 1);
        Vector3   pos;
        pos         = new Vector3();
        pos.x       = -iconMaker.nowGroupNum * width + parentXposOffset;
        pos.y       = parentYposOffset;
        parent.localPosition = pos;
    }

    public void SetUp()
    {
        list = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
    }

    //作成されたものを削除する
    public void Destroy()
    {
        // Object Destroy is deferred to the end of the frame, so childCount stays fixed during
        // this loop and every child is removed.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        
        list.Clear();
        iconMaker.Destroy();
    }

    float DicideYPosition(bool changeFlag)
    {
        float y = 0;

        // Returns -betweenY when changeFlag is false and 0 when it is true, so callers that feed
        // back the result alternate between two rows.
        if(!changeFlag)
        {
            y -= betweenY;
        }
        if(changeFlag)
        {
            y = 0;
        }
        return y;
    }
    //ボタンを生成する
    void Create()
    {
        float 	spaceX   = 0;
        float 	spaceY   = 0;
        int   	widthNum = 0;
        bool  	posSwitch = false;

        // Lays out rows of verticalNum buttons that alternate between y 0 and -betweenY, and at
        // index verticalNum*2 shifts x right by verticalNum+1 spacings. With verticalNum 3:
        // indices 0-2 sit at y 0, indices 3-5 at -betweenY, and 6-8 at y 0 starting at 4*betweenX.
        for (int i = 0; i < list.Count; i++)
        {
            //一定数生成したら右端に持っていく
            if(i == verticalNum * 2)
            {
                spaceX += betweenX * (verticalNum + 1);
            }
            if(widthNum == verticalNum)
            {
                widthNum = 0;
                spaceY = DicideYPosition(posSwitch);
                if(spaceY < 0)
                {
                    posSwitch = true;
                }
                else
                {
                    posSwitch = false;
                }
            }

            GameObject equipButton = (GameObject)ButtonMake(baseObject, new Vector3(spaceX + (widthNum * betweenX), spaceY, 0));
            equipButton.transform.SetParent(transform,false);
            // The first entry always gets the normal setup even if its Count is 0; later entries
            // with Count 0 are shown locked.
            if (i == 0) { ProcessEquip(equipButton, i); }
            else if (list[i].Count == 0) { ProcessLock(equipButton, i); }
            else { ProcessEquip(equipButton, i); }

            if (equipButton.GetComponent<GalleryEquipButton>().CheckSelectEquip())
            {
                iconMaker.nowGroupNum = i / iconMaker.DrawNumGroup;
            }

            widthNum++;
        }
    }
    void CreateVer2()
    {
        float 	spaceX   = 0;
        float 	spaceY   = 0;
        int   	widthNum = 0;

        for (int i = 0; i < list.Count; i++)
        {
            // Puts the buttons in one row 75 units apart; e.g. index 3 sits at x 225, y 0.
            spaceX = i * 75;

            GameObject equipButton = (GameObject)ButtonMake(baseObject, new Vector3(spaceX, spaceY, 0));
            equipButton.transform.SetParent(transform,false);
            if (i == 0) { ProcessEquip(equipButton, i); }
            else if (list[i].Count == 0) { ProcessLock(equipButton, i); }
            else { ProcessEquip(equipButton, i); }

            if (equipButton.GetComponent<GalleryEquipButton>().CheckSelectEquip())
            {
                // Integer division maps the selected index to its icon group, e.g. index 7 with
                // DrawNumGroup 3 gives group 2.
                iconMaker.nowGroupNum = i / iconMaker.DrawNumGroup;
            }

            widthNum++;
            spaceX = 0;
            spaceY = 0;
        }
    }

    //通常の猫装備のボタンを設定する
    void ProcessEquip(GameObject obj, int num)
    {
        // The entry's name is stored as the button's key, and CheckSelectEquip compares it with
        // the player's equipKey.
        obj.GetComponent<Image>().sprite = list[num].GetNormalButtonSprite();
        obj.GetComponent<GalleryEquipButton>().nekoId = list[num].Id;
        obj.GetComponent<GalleryEquipButton>().equipKey = list[num].name;
    }
    //装備解除ボタンの設定する
    void ProcessNeked(GameObject obj)
    {
        obj.GetComponent<Image>().sprite = nakedSprite;
        obj.GetComponent<GalleryEquipButton>().nekoId = PlayerDataManager.Instance.nekoId;
        obj.GetComponent<GalleryEquipButton>().equipKey = list[0].name;
    }

    //猫装備取得条件を満たしてない猫装備は黒く表示する
    void ProcessLock(GameObject obj, int num)
    {
        // The lock image is a separate object laid over the button with its position and scale and
        // a size of 60x60, and the button is made non-interactable. The button still gets the
        // equipment's sprite, id and key, so CheckSelectEquip can still match it.
        GameObject lockObj = new GameObject("ImageUnknown");
        Image      lockImg = lockObj.AddComponent<Image>();
        lockImg.sprite = lockSprite;
        lockObj.transform.parent = transform;
        lockObj.transform.position = obj.transform.position;
        lockObj.transform.localScale = obj.transform.localScale;
        lockObj.GetComponent<RectTransform>().sizeDelta = new Vector2(60,60);
        obj.GetComponent<Button>().interactable = false;

        obj.GetComponent<Image>().sprite = list[num].GetNormalButtonSprite();
        obj.GetComponent<GalleryEquipButton>().nekoId = list[num].Id;
        obj.GetComponent<GalleryEquipButton>().equipKey = list[num].name;
    }

    /// <summary>
    /// Repeats Start's sequence after removing the old buttons and list, so SetUp reads the newly
    /// selected nekoId.
    /// </summary>
    public void Reload()
    {
        Destroy();
        iconMaker = GameObject.Find("ListIconEquip").GetComponent<ListIconMaker>();
        SetUp();
        CreateVer2();
        iconMaker.Initialize();

        Transform parent = GameObject.Find("ContentEquip").transform;
        float     width  = betweenX * (iconMaker.DrawNumGroup / 2 + 1);
        Vector3   pos;
        pos         = new Vector3();
        pos.x       = -iconMaker.nowGroupNum * width + parentXposOffset;
        pos.y       = parentYposOffset;
        parent.localPosition = pos;
    }
}
