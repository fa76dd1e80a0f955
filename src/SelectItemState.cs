/*
 * お店 - 道具. 道具のパネルを出す. 左上でネコへ戻る. 右下のボタンはネコと同じ.
 */
public class SelectItemState : SelectNekoState
{
    public override void StartAnimation()
    {
        manager.PlayModeChange("Item");
    }

    public override void LeftTopButtonListener()
    {
        manager.ChangeMainState(new SelectNekoState());
    }

    public override int GetImageId() { return 1; }
}
