/*
 * Receives animation events from the bonus-stage transition and forwards each one to
 * RunGameManager: stopping and restarting scroll, and entering or leaving the bonus stage. When
 * the white-out ends, it deactivates its own GameObject.
 */
using UnityEngine;

public class FreerunBonusStartAnimation : MonoBehaviour {

    /// <summary>
    /// スクロールを停止する（アニメイベント）
    /// </summary>
    void CallScrollStop()
    {
        RunGameManager.instance.StopScroll();
        Debug.Log("停止滚动");
    }

    /// <summary>
    /// スクロールを再開する（アニメイベント）
    /// </summary>
    void CallScrollStart()
    {
        RunGameManager.instance.StartScroll();
        Debug.Log("开始滚动");
    }

    /// <summary>
    /// ボーナスステージ、生成するように。
    /// </summary>
    void SetBonusStage()
    {
        RunGameManager.instance.BonusStageStart();
    }

    /// <summary>
    /// 回到普通关卡
    /// </summary>
    void SetNormalStage()
    {
        RunGameManager.instance.BonusStageEnd();
    }

    /// <summary>
    /// 结束该变更动画
    /// </summary>
    void EndWhiteOutAnimation()
    {
        gameObject.SetActive(false);
        Debug.Log("变白结束");
    }
}
