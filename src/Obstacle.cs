/*
 * Default player-contact handling for obstacles. When a Player-tagged object enters the trigger, a
 * cat that is not in the sub category takes ObstacleHit and the obstacle destroys itself. The
 * tutorial and main-run states each read the hit flag from their own manager's cat, and contacts
 * in other game states are ignored.
 */
using UnityEngine;

// 障害物スロポス。カワラバン、おか
public class Obstacle : MonoBehaviour
{
    // 各맵오브젝트에 부딫혔을 때의 구현
    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // 튜토리얼 진행상황이라면
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            // 튜토리얼 진행상황인가
            if (coll.tag == "Player")
            {
                // A true flag on the manager's cat lets the obstacle pass through with no effect.
                if (TutorialRunGameManager.instance.neko.IsKawarabanHit == false)
                {
                    Debug.Log("被瓦版击中了");

                    Neko neko = coll.GetComponent<Neko>();

                    // Sub-category cats neither take the hit nor use up the obstacle.
                    if (neko.category != Neko.CATEGORY.SUB)
                    {
                        neko.ObstacleHit();
                        // 튜토리얼 진행상황에서 瓦版이 충돌했을 때
                        Destroy(gameObject);
                    }
                }
            }
        }

                // 튜토리얼 종료 또는 프리런 상황이라면
        if (
                GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END ||
                GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END
                )
        {
            // 튜토리얼 또는 본게임 상황인가
            if (coll.tag == "Player")
            {
                if (RunGameManager.instance.neko.IsKawarabanHit == false)
                {
                    Debug.Log("被瓦版击中了");

                    Neko neko = coll.GetComponent<Neko>();

                    if (neko.category != Neko.CATEGORY.SUB)
                    {
                        neko.ObstacleHit();
                        // 튜토리얼 또는 본게임 상황에서 瓦版이 충돌했을 때
                        Destroy(gameObject);
                    }
                }

            }
        }

    }
}
