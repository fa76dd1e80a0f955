/*
 * Lays out the login stamp card. Awake collects the child slots in hierarchy order. SetUp then
 * gives each slot its present image: days before today show the stamp, today's slot hides it and
 * gets a stamp button spawned on it, and later days stay unstamped. isPushLoginStamp is the flag
 * LoginBonusMain reads and sets to sequence the auto-stamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginStampChecker : MonoBehaviour
{

    [SerializeField]
    private Sprite[] SpriteGet;
    [SerializeField]
    private GameObject StampButtonObj;

    [SerializeField]
    private Text textGet;


    //背景等々
    GameObject[] StampBaseObj;
    //最大数
    private int maxObj;

    //スタンプが押されたかどうかの判定
    [SerializeField]
    public bool isPushLoginStamp = false;

    

    void Awake()
    {
        //初期化する
        maxObj = this.transform.childCount;

        StampBaseObj = new GameObject[maxObj];

        for(int i = 0; i < maxObj; i++)
        {
            StampBaseObj[i] = this.transform.GetChild(i).gameObject;
        }
    }



    public void SetUp(int countLogin, PresentData[] dats)
    {

        int i = 0;

        //既にもらっているもの
        for (i = 0; i < countLogin - 1; i++)
        {
            ProcessStampAlready(StampBaseObj[i], dats[i]);
        }
        //今日もらうもの
        ProcessStampNow(StampBaseObj[i], dats[i]);

        //最大日数ログインしていたら
        if (countLogin >= maxObj)
        {
            return;
        }
        //まだ押していないもの
        for (i = countLogin; i < maxObj; i++)
        {
            ProcessStampYet(StampBaseObj[i], dats[i]);
        }
    }




    //既にもらっているものを設定。
    void ProcessStampAlready(GameObject obj, PresentData dat)
    {
        //参照しやすくする
        Transform ItemImage = obj.transform.Find("ItemImage");
        Transform StampImage = obj.transform.Find("StampImage");

        //アイテム画像
        SetItemImage(ItemImage, dat);

        //取得済みのスプライトにする
        SetItemImage(StampImage,true);
    }



    void ProcessStampNow(GameObject obj, PresentData dat)
    {
        //アイテム名
        string itemName = dat.GetPresentCategoryText();
        //数
        //今回対応できないので、飛ばす
        int num = dat.presentNum;

        //「発表！今日は〇〇〇だよ!」と表示する。
        textGet.text = "今天" + "「" + itemName + "」" + "到手了!";

        //参照しやすくする
        Transform ItemImage = obj.transform.Find("ItemImage");
        Transform StampImage = obj.transform.Find("StampImage");

        //アイテム画像
        SetItemImage(ItemImage, dat);

        //スタンプを非表示にする
        SetItemImage(StampImage, false);


        //スタンプを作る
        GameObject stampButton = (GameObject)Instantiate(StampButtonObj, obj.transform.position, Quaternion.identity);

        //同じ親の子に設定
        stampButton.transform.parent = obj.transform.parent;

        /*猫ver2のサイズですので、相対スケールを1で変更しておく
		 */
        //スケール
        stampButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }



    void ProcessStampYet(GameObject obj, PresentData dat)
    {
        //参照しやすくする
        Transform ItemImage = obj.transform.Find("ItemImage");
        Transform StampImage = obj.transform.Find("StampImage");

        //アイテム画像
        SetItemImage(ItemImage, dat);

        //スタンプを非表示にする
        SetItemImage(StampImage, false);
    }

    void SetItemImage(Transform item, PresentData dat)
    {
        Image image = item.GetComponent<Image>();

        // Equipment presents show the equipment's own button sprite. All other categories use
        // SpriteGet by category.
        if ( dat.category == PresentData.CATEGORY.PRESENT_EQUIPMENT)
        {
            EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);
            image.sprite = equipData.GetNormalButtonSprite();
        }
        else 
        {
            image.sprite = SpriteGet[(int)dat.category];
        }

        //増量エフェクト作成
        item.GetComponentInChildren<PresentAmountRender>().CreateEffect( dat.presentNum );

    }

    /// <summary>
    /// An overload that only shows or hides the stamp image.
    /// </summary>
    void SetItemImage(Transform Stamp, bool isActive)
    {
        Stamp.gameObject.SetActive(isActive);
    }
}
