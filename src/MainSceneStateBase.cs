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

    public virtual void SetButtonParam() { }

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
