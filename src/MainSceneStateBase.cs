/*
 * メインシーンの状態の基底. 作られたときにシーンの MainSceneManager を探し, 必要な演出とボタンの処理だけを
 * 上書きする. 残りは何もしない.
 */
using UnityEngine;

public abstract class MainSceneStateBase : IMainSceneState
{
    protected MainSceneManager manager;

    public MainSceneStateBase()
    {
        manager = GameObject.FindObjectOfType<MainSceneManager>();
    }

    public abstract void StartAnimation();

    //右下の大きいボタンは着せ替えのとき以外いつでも押せる
    public virtual void SetButtonParam()
    {
        manager._rightBottomBigButton.GetComponent<ChangeButton>().buttonType = ChangeButton.ChangeType.TYPE_MOVE_EQUIP;
        manager._rightBottomBigButton.interactable = true;
    }

    public virtual void LeftTopButtonListener() { }

    public virtual void RightBottomBigButtonListener() { }

    public virtual void RightBottomSmallButtonListener() { }

    //他のシーンから戻ったときにこの画面にする
    public virtual void SetReturnMainMode()
    {
        GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.MAIN;
    }

    public abstract int GetImageId();
}
