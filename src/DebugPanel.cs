/*
 * Debug hooks, each taking one int argument, that add fish or premium currency, set or raise
 * equipment counts, max out equipment of one rarity, toggle whether a neko can be used, queue a
 * present from a released neko, and delete the house neko data when any is stocked. Each hook
 * hands the work to the matching singleton manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : MonoBehaviour
{
    [System.NonSerialized]
    public static int equipLevel;

    [SerializeField]
    GameObject presentObj;

    //口-ツ獲得
    public void DebugAddFish(int count)
    {
        // Does nothing if the fish manager does not exist yet.
        if (FishManager.Instance != null)
        {
            FishManager.Instance.AddFish(count);
        }
    }

    //ドニャツ獲得
    public void DebugAddDonyatsu(int count)
    {
        if (PurchasableCurrencyManager.instance != null)
        {
            PurchasableCurrencyManager.instance.AddCurrency(count);
        }
    }

    //装備を望むレベル数
    public void DebugSetEquipment(int destLevel)
    {
        EquipmentDataManager.Instance.SetAllEquipmentHasCount(destLevel);
    }
    //装備をそのレベル数分だけ+する
    public void DebugAddEquipment(int AddLevel)
    {
        EquipmentDataManager.Instance.AddAllEquipmentHasCount(AddLevel);
    }

    /// <summary>
    /// 全滿狀態
    /// public enum RARITY
    /// {
    /// COMMON,
    /// UNCOMMON,
    /// RARE,
    /// EPIC,
    /// LEGEND
    /// };
    /// </summary>
    /// <param name="rarity"></param>
    public void DebugSetMaxEquipment(int rarity)
    {
        // The argument is 1-based: 1 maps to the first RARITY value, so each rarity is one less
        // than the number passed.
        EquipmentDataManager.Instance.SetMaxAllEquipmentHasCount((NEquipment.RARITY)(rarity - 1));
    }

    //ドレス取得可能切り替える
    public void SwitchGetsNeko(int nekoId)
    {
        NekoData data = NekoDataManager.Instance.GetNekoData((NekoData.NekoId)nekoId);
        // Flips CanUse: true becomes false and false becomes true.
        if (data.CanUse)
        {
            data.CanUse = false;
        }
        else
        {
            data.CanUse = true;
        }
    }

    //デバッグでネコの発注をセットする
    public void SetPresent(int nekoId)
    {
        // Neko ids that are not released yet are ignored.
        if (!NekoDataManager.Instance.IsReleaseNeko((NekoData.NekoId)nekoId))
        {
            return;
        }

        //送るごとに別のプレゼントにする (同じものを渡すと, 受け取り箱のどれもが最後のネコになる)
        PresentData present = Instantiate(presentObj).GetComponent<PresentData>();
        present.nekoid = (NekoData.NekoId)nekoId;
        // The present is dated today with no time part.
        present.presentDate = System.DateTime.Today;
        PresentStock.instance.AddPresent(present);
    }

    public void DestoryUtineko()
    {
        // Nothing is deleted when the stock count is zero or below.
        if (UtinekoManager.Instance.UtinekoStockCount <= 0)
        {
            return;
        }

        UtinekoManager.Instance.DeleteUtinekoData();
    }
}
