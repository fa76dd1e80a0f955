/*
 * Abstract base for swipe handlers. StartTouch and EndTouch record the pointer at press and
 * release. EndTouch compares the distance with rejectDistance. A longer drag gets a direction and
 * the subclass's Flick is called. A shorter one is stored as NO_FLICK without calling Flick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swipe機能を使用する継承元クラス
/// </summary>
public abstract class SwipeManager : MonoBehaviour {

    [SerializeField]
    protected float rejectDistance;

    private Vector3 touchStartPos;
    private Vector3 touchEndPos;

    protected Swipe.DIRECTION direction;

    public void StartTouch()
    {
        touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
    }

    public void EndTouch()
    {
        touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

        if( CheckCanFlickDistance()) {
            GetDirection();
            Flick();
        } else {
            direction = Swipe.DIRECTION.NO_FLICK;
        }
    }

    private bool CheckCanFlickDistance() {

        float length = Vector3.Distance(touchEndPos, touchStartPos);
        // Only a drag strictly longer than rejectDistance counts.
        if( rejectDistance < length ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// フリック方向を取得
    /// </summary>
    private void GetDirection()
    {
        float x = touchEndPos.x - touchStartPos.x;
        float y = touchEndPos.y - touchStartPos.y;
        // The dominant axis must also exceed 30 units. For example, with rejectDistance 20, a drag
        // of (25, 5) passes the distance check at about 25.5, yet stays NO_FLICK, and Flick is
        // still called with it. Equal axis magnitudes also give NO_FLICK.
        direction = Swipe.DIRECTION.NO_FLICK;

        //フリックの量にx,yの差を計算
        if (Mathf.Abs(y) < Mathf.Abs(x))
        {
            //左右移動
            if (30 < x)
            {
                //右方向
                direction = Swipe.DIRECTION.FLICK_RIGHT;
            }
            else if (-30 > x)
            {
                //左方向
                direction = Swipe.DIRECTION.FLICK_LEFT;
            }
        }
        // 上下方向を取得
        else if (Mathf.Abs(x) < Mathf.Abs(y))
        {
            //上下移動
            if (30 < y)
            {
                //上方向
                direction = Swipe.DIRECTION.FLICK_UP;
            }
            else if (-30 > y)
            {
                //下方向
                direction = Swipe.DIRECTION.FLICK_DOWN;
            }
        }
    }

    public abstract void Flick();
}
