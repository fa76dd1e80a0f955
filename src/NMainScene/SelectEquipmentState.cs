/*
 * お店 - ネコを選んだ後の着せ替え. 右下の大きいボタンで選んだ服を着せる.
 */
namespace NMainScene
{
    public class SelectEquipmentState : SelectNekoState
    {
        public override void StartAnimation() { }

        public override void RightBottomBigButtonListener()
        {
            manager._rightBottomBigButton.GetComponent<ChangeButton>().PushButton();
        }
    }
}
