using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 出走の準備 (使うアイテム, 着ている服のスキルで持っているアイテム, 魚で買うアイテムの代金) を持つ.
/// メインシーンに置き, 走り終わってリザルトで使い終わるまで残る. 次のメインシーンのものに替わる.
/// </summary>
public class RunReadyManager : MonoBehaviour
{
    public static RunReadyManager Instance { get; private set; }

    //アイテムの種類ごと: 使うか, 着ている服のスキルで持っているか
    public bool[] isUse = new bool[(int)ItemData.ITEM_KIND.ITEM_ALL];
    public bool[] hasSkill = new bool[(int)ItemData.ITEM_KIND.ITEM_ALL];

    //魚で買うアイテムの代金の合計
    public int totalItemPrice;

    //アイテムの説明 (何も選んでいないときの画像)
    public Sprite defaultItemExplanation;
    [SerializeField]
    private Image _explanationImage;

    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(Instance.gameObject);
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    //着ている服のスキルを調べる (猫のパラメーターは空に戻す)
    public void SetEquipSkill()
    {
        EquipmentManager.instance.InitializeNekoParam();
        foreach (InterfaceSkill skill in EquipmentDataManager.Instance.GetNowEquipmentData().GetComponents(typeof(InterfaceSkill)))
        {
            skill.SetSkillFlagOn();
        }
        for (int i = 0; i < hasSkill.Length; i++)
        {
            hasSkill[i] = i < (int)ItemData.ITEM_KIND.ITEM_EQUIPMENT_KIND_MAX && EquipmentManager.instance.NekoParam.IsValidSkill((NSkillAndParameter.SKILL_LIST)i);
        }
        EquipmentManager.instance.InitializeNekoParam();
    }

    public void SetItemUse(int kind, bool use)
    {
        isUse[kind] = use;
    }

    public bool GetItemUse(int kind)
    {
        return isUse[kind];
    }

    public void InitializeUseFlag()
    {
        for (int i = 0; i < isUse.Length; i++)
        {
            isUse[i] = false;
        }
    }

    public void SetExplanationSprite(Sprite sprite)
    {
        _explanationImage.sprite = sprite;
    }
}
