/*
 * Turns horizontal swipes into ArrowButton presses: a left flick acts as next, a right flick as
 * back, and other directions do nothing.
 */
using UnityEngine;

/// <summary>
/// フリック機能使用で処理をする継承クラス
/// </summary>
public class SwipeScroll : SwipeManager {

    private ArrowButton button;

    public override void Flick()
    {
        // Looked up on this object at every flick.
        button = GetComponent<ArrowButton>();
        switch (base.direction )
        {
            // 左方向フリック
            case Swipe.DIRECTION.FLICK_LEFT:
                //右スクロールボタンを押したことにする
                button.PushNext();
                break;
            // 右方向フリック
            case Swipe.DIRECTION.FLICK_RIGHT:
                //左スクロールボタンを押したことにする
                button.PushBack();
                break;
        }
    }
}
