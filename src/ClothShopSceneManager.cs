/*
 * Holds the current and the previous shop state and a selected rarity. The three footer buttons
 * forward their clicks to whatever _nowState is at the time of the click. ChangeClothShopState
 * records the old state, then runs the new state's animation and button setup. Start wires the
 * buttons and enters SelectRarityState. SelectRarity stores the rarity, sends the equipment panel
 * its "isOut" trigger and switches to SelectEquipmentState.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 服屋のシーンの状態 (レアリティ選択, 服選択) を持つ. 服屋のシーンの "ClothShopSceneManager" オブジェクトに付ける.
/// </summary>
public class ClothShopSceneManager : MonoBehaviour
{
    public ClothShopStateBase _nowState;
    public ClothShopStateBase _beforeState;

    //左上, 右下の大きいボタン (ChangeButton を持つ), 右下の小さいボタン
    public Button leftTopButton;
    public Button rightBottomBigButton;
    public Button rightBottomSmallButton;

    //パネルのアニメーター (NClothShop.PanelType の順)
    [SerializeField]
    private Animator[] _panelAnimator;

    [SerializeField]
    private GameObject _checkBuyEquipPanelPrefab;

    //選んだレアリティ (ClothShopEquipButtonMaker がその服を並べる)
    public NEquipment.RARITY selectRarity;

    void Start()
    {
        // The lambdas read _nowState when clicked, so a state change needs no rewiring of the
        // buttons.
        leftTopButton.onClick.AddListener(() => _nowState.LeftTopButtonListener());
        rightBottomBigButton.onClick.AddListener(() => _nowState.RightBottomBigButtonListener());
        rightBottomSmallButton.onClick.AddListener(() => _nowState.RightBottomSmallButtonListener());

        ChangeClothShopState(new SelectRarityState());
    }

    public void ChangeClothShopState(ClothShopStateBase state)
    {
        // The old state is saved first. The animation then starts before the button setup.
        _beforeState = _nowState;
        _nowState = state;
        _nowState.StartAnimation();
        _nowState.SetButtonParam();
    }

    //レアリティのボタン: 服のパネルを出し直して, そのレアリティの服を並べる
    public void SelectRarity(int rarity)
    {
        selectRarity = (NEquipment.RARITY)rarity;
        // The equipment panel gets "isOut", which also deactivates it, and then the new state is
        // entered.
        SetPanelAnimationFlagOn((int)NClothShop.PanelType.SELECT_EQUIPMENT, "isOut");
        ChangeClothShopState(new NClothShop.SelectEquipmentState());
    }

    //パネルを出し入れする. 出したパネルは隠す
    public void SetPanelAnimationFlagOn(int panelKind, string flag)
    {
        Animator panel = _panelAnimator[panelKind];
        // The GameObject stays active only for "isIn". Any other flag deactivates it before the
        // trigger is set.
        panel.gameObject.SetActive(flag == "isIn");
        panel.SetTrigger(flag);
    }

    public void MakeCheckBuyEquipPanel()
    {
        FindObjectOfType<PanelManager>().MakeNoticePanel(_checkBuyEquipPanelPrefab);
    }
}
