/*
 * お店 - ネコを選んだ後の着せ替え. 右下の大きいボタンで選んだ服を着せる.
 */
namespace NMainScene
{
    public class SelectEquipmentState : SelectNekoState
    {
        private const int EQUIPMENT_PANEL = 8;

        //選んだネコの着せ替えのパネルを出し直す
        public override void StartAnimation()
        {
            manager.SetAnimationFlagOn(EQUIPMENT_PANEL, "isOut");
            manager.SetAnimationFlagOn(EQUIPMENT_PANEL, "isIn");
        }

        //右下の大きいボタンは選んだ服に着替えるボタン
        public override void SetButtonParam()
        {
            manager._rightBottomBigButton.GetComponent<ChangeButton>().buttonType = ChangeButton.ChangeType.TYPE_CHANGE_EQUIP;
        }

        public override void RightBottomBigButtonListener()
        {
            manager._rightBottomBigButton.GetComponent<ChangeButton>().PushButton();
        }
    }
}
