/*
 * Clothing shop state in which only the top-left button is visible. On entry it lets the previous
 * state, if there is one, play its rarity transition. The top-left button returns to the main
 * scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectRarityState : ClothShopStateBase
{
    public SelectRarityState() : base() { }

    public override void StartAnimation()
    {
        // When this is the first state entered there is no previous state, so nothing is animated.
        if (manager._beforeState == null)
        {
            return;
        }
        manager._beforeState.PlaySelectRarityAnimation();
    }

    public override void SetButtonParam()
    {
        manager.leftTopButton.gameObject.SetActive(true);
        manager.rightBottomBigButton.gameObject.SetActive(false);
        manager.rightBottomSmallButton.gameObject.SetActive(false);
    }

    //左上ボタンを押した時の処理
    public override void LeftTopButtonListener()
    {
        if (CheckMenuPanel())
        {
            return;
        }
        //シーンチェンジ時にさわらないでほしい
        EventSystem currentEvent = GameObject.FindObjectOfType<EventSystem>();
        currentEvent.enabled = false;
        //メインシーンに戻る
        GameManager.instance.LoadScene("Main", 0.3f);
    }
}
