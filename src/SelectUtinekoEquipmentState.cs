/*
 * ウチネコの家 - ウチネコを選んだ後の着せ替え. 選んだウチネコの着せ替えのパネルを出す. 右下の大きいボタンで選んだ服を着せる.
 * 小さいボタンはイメージチケットでの見た目の変更 (MainModeChangeButton). 左上でウチネコの一覧へ戻る.
 */
using UnityEngine;

public class SelectUtinekoEquipmentState : SelectUtinekoState
{
    //出ていれば出し直して, 選んだウチネコの服を並べる
    public override void StartAnimation()
    {
        manager.SetAnimationFlagOn(UTINEKO_EQUIPMENT_PANEL, "isOut");
        manager.SetAnimationFlagOn(UTINEKO_EQUIPMENT_PANEL, "isIn");
    }

    public override void SetButtonParam()
    {
        manager._rightBottomBigButton.GetComponent<ChangeButton>().buttonType = ChangeButton.ChangeType.TYPE_CHANGE_UTI_EQUIP;
    }

    //試着をやめて, ウチネコの名前と名前を変えるボタンを戻す
    public override void LeftTopButtonListener()
    {
        NowUtinekoInfoChanger info = GameObject.FindObjectOfType<NowUtinekoInfoChanger>();
        info.ChangeSprite();
        info.transform.Find("RenameButton").gameObject.SetActive(true);
        manager.ChangeMainState(new SelectUtinekoState());
    }

    public override void RightBottomBigButtonListener()
    {
        manager._rightBottomBigButton.GetComponent<ChangeButton>().PushButton();
    }

    public override void RightBottomSmallButtonListener() { }

    public override int GetImageId() { return 4; }
}
