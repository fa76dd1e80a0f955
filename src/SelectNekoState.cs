/*
 * お店 - ネコ. ネコの一覧のパネルを出す. 左上で道具へ, 右下の大きいボタンでガシャ,
 * 小さいボタンでウチネコの家へ.
 */
using UnityEngine;

public class SelectNekoState : MainSceneStateBase
{
    public override void StartAnimation()
    {
        manager.PlayModeChange("Neko");
    }

    public override void LeftTopButtonListener()
    {
        manager.ChangeMainState(new SelectItemState());
    }

    public override void RightBottomBigButtonListener()
    {
        GameManager.instance.LoadScene("CapsuleToy", 0.3f);
    }

    public override void RightBottomSmallButtonListener()
    {
        GameObject.FindObjectOfType<MoveUtinekoPanel>().MoveUtinekoState();
    }

    public override int GetImageId() { return 0; }
}
