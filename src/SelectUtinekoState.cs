/*
 * ウチネコの家 - ネコ. ウチネコのパネルを出す (着せ替えのパネルは閉じる). 左上でお店へ戻る, 右下の大きいボタンで服屋,
 * 小さいボタンでウチネコを作る.
 */
using UnityEngine;

public class SelectUtinekoState : MainSceneStateBase
{
    //ウチネコの着せ替えのパネル (フッターの画像の番号と同じ)
    protected const int UTINEKO_EQUIPMENT_PANEL = 4;

    public override void StartAnimation()
    {
        manager.PlayModeChange("Utineko");
        manager.SetAnimationFlagOn(UTINEKO_EQUIPMENT_PANEL, "isOut");
    }

    public override void LeftTopButtonListener()
    {
        manager.ChangeMainState(new SelectNekoState());
    }

    public override void RightBottomBigButtonListener()
    {
        GameManager.instance.LoadScene("ClothShop", 0.3f);
    }

    public override void RightBottomSmallButtonListener()
    {
        GameObject.FindObjectOfType<MoveUtinekoPanel>().MoveUtinekoMakeScene();
    }

    public override void SetReturnMainMode()
    {
        GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN;
    }

    public override int GetImageId() { return 2; }
}
