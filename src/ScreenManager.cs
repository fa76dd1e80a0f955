/*
 * Lazily creates a singleton that stores the main camera's visible world area as screenRect,
 * sampled 10 units in front of the camera.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    private static ScreenManager instance;

    public static ScreenManager Instance
    {
        get
        {
            if(instance == null)
            {
                //MonoBehaviourはnewで作れないので, オブジェクトに付けて作る
                instance = new GameObject("ScreenManager").AddComponent<ScreenManager>();
            }
            return instance;
        }
    }
    

    //カメラはコンストラクタでは取れないのでAwakeで求める
    private void Awake()
    {
        Vector3 bottomLeft;
        Vector3 topRight;

        // Needs a camera tagged MainCamera when Awake runs.
        bottomLeft = Camera.main.ViewportToWorldPoint(Vector3.zero + Vector3.forward * 10f);
        topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0) + Vector3.forward * 10f);

        this.screenRect.x = bottomLeft.x;
        this.screenRect.y = bottomLeft.y;
        this.screenRect.width = (topRight - bottomLeft).x;
        this.screenRect.height = (topRight - bottomLeft).y;
    }

    public Rect screenRect;
}
