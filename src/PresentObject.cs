/*
 * Represents one row of the present box and carries the PresentData it shows. PresentObjectMaker
 * fills the texts and image and passes the row's index in PresentStock's list. GivePresent applies
 * the reward to the matching game manager and removes that index from the stock, after which the
 * maker rebuilds every row. ItemPresenter calls ReflectPresent alone to apply change-model
 * presents without any stock entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentObject : MonoBehaviour
{
    private PresentData _dat;
    public PresentData dat
    {
        get
        {
            return _dat;
        }
        set
        {
            _dat = value;
        }
    }

    [SerializeField]
    Image baseImage;

    [SerializeField]
    Image itemImage;

    [SerializeField]
    Text textMain;

    [SerializeField]
    Text textExplain;

    [SerializeField]
    Text textDate;

    /// <summary>
    /// Index of this row's entry in PresentStock's list, not the reward count, which is
    /// dat.presentNum; DestroyPresent removes by this index.
    /// </summary>
    private int presentNum;

    public void SetPresentData(PresentData srcDat, int num)
    {
        _dat = srcDat;
        presentNum = num;
        textMain.text = dat.GetPresentCategoryText();
        textExplain.text = dat.GetPresentReasonText();
        textDate.text = dat.GetPresentDateText();
    }

    public void SetBaseImage(Sprite src)
    {
        baseImage.sprite = src;
    }

    public void SetPresentimage(Sprite src)
    {
        itemImage.sprite = src;
    }
    
    public Sprite GetPresentimage()
    {
        return itemImage.sprite;
    }

    public void SetTextMain(string str)
    {
        textMain.text = str;
    }

    public void SetTextExplain(string str)
    {
        textExplain.text = str;
    }

    public void SetTextDate(string str)
    {
        textDate.text = str;
    }

    //任意の場所から、呼び出す事によって報酬を受け取れる
    public void GivePresent()
    {
        // Apply before removal: DestroyPresent takes the entry out of the stock and rebuilds the
        // rows, after which this row's index no longer points at its data.
        ReflectPresent();   //報酬受取
        DestroyPresent();   //報酬を受取ったら、オブジェクトをデータから削除する
    }


    /// <summary>
    /// Dispatches on category to the manager that owns that resource, passing dat.presentNum; a cat
    /// present ignores the count and only unlocks dat.nekoid, and PRESENT_NO_CATEGORY falls to
    /// default and gives nothing.
    /// </summary>
    public void ReflectPresent()
    {
        int num = this.dat.presentNum;

        switch (dat.category)
        {
            case PresentData.CATEGORY.PRESENT_DONYATSU:
                PurchasableCurrencyManager.instance.AddCurrency(num);
                Debug.Log("甜喵棒" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_FISH:
                FishManager.Instance.AddFish(num);
                Debug.Log("鱼" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_FISH_UP:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_NONE_OVERLAP, num);
                Debug.Log("鱼+(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_GUARD:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_GUARD, num);
                Debug.Log("防护罩(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_JUMP_POWER_UP:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_JUMP_UP, num);
                Debug.Log("跳跃力提升(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_EXTEND_GET:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_DRAW_COLLIDER_UP, num);
                Debug.Log("幸运(道具)を" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_TRIPLE_JUMP:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_TRIPLE_JUMP, num);
                Debug.Log("跳跃数(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_GLIDE:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_GLIDE, num);
                Debug.Log("滑翔(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_ITEM_UNDER_DASH:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_UNDER_DASH, num);
                Debug.Log("下降(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_HEART:
                StaminaManager.instance.AddStamina(num);
                Debug.Log("心(道具)" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_EQUIPMENT:
                // Adds to the owned count for the equipment key, then looks the entry up again
                // only to log its name.
                EquipmentDataManager.Instance.AddEquipmentHasCount(dat.equipDictionaryKey, num);
                EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);
                Debug.Log(equipData.EquipName + "を" + num + "个 获取了");
                break;
            case PresentData.CATEGORY.PRESENT_NEKO:
                NekoDataManager.Instance.SetNekoUnlock(dat.nekoid);
                Debug.Log(dat.nekoid + "将解锁");
                break;
            case PresentData.CATEGORY.PRESENT_IMAGE_TICKET:
                OtherItemDataManager.Instance.AddItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET, num);
                Debug.Log("形象券(道具)" + num + "个 获取了");
                break;
            default:
                break;

        }

    }


    /// <summary>
    /// Removes by row index and then rebuilds all rows, so the remaining rows are renumbered from 0
    /// and stay in step with the list; FindObjectOfType finds only active objects, so the box must
    /// be open.
    /// </summary>
    public void DestroyPresent()
    {
        PresentStock.instance.DestroyPresent(this.presentNum);

        var maker = GameObject.FindObjectOfType<PresentObjectMaker>();
        maker.ListUpdate();
    }
}
