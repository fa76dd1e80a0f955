/*
 * ウチネコの家 - ウチネコを選んだ後の着せ替え. 右下の大きいボタンで選んだ服を着せる.
 * 小さいボタンはイメージチケットでの見た目の変更 (MainModeChangeButton). 左上でウチネコの一覧へ戻る.
 */
public class SelectUtinekoEquipmentState : SelectUtinekoState
{
    public override void StartAnimation() { }

    public override void LeftTopButtonListener()
    {
        manager.ChangeMainState(new SelectUtinekoState());
    }

    public override void RightBottomBigButtonListener()
    {
        manager._rightBottomBigButton.GetComponent<ChangeButton>().PushButton();
    }

    public override void RightBottomSmallButtonListener() { }

    public override int GetImageId() { return 4; }
}
