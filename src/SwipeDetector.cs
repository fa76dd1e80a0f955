/*
 * Sorts mouse or touch input into taps and four-way flicks and exposes the result for others to
 * poll. InputUpdate has to be called every frame by another component. A press that starts over UI
 * is ignored. Otherwise the press resets the result to a neutral flick, records the start point
 * and starts a short delayed check. Whichever comes first, the delayed check while still held or
 * the release, classifies the press and clears isCheckFlick, so each press yields one result.
 * isFlick and isClick stay set until their Off methods are called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class SwipeDetector : MonoBehaviour
{
    public bool isFlick;
    public bool isClick;

    // 始点
    private Vector3 touchStartPos;
    // 終点
    private Vector3 touchEndPos;
    //フリック感知させるを取る距離の最低値（0.1以上を設定
    [SerializeField]
    private float acceptClickDistance = 30;

    private Vector3 touchDistance;
    //フリック方向
    public SwipeDirection.SWIPE_DIR direction;

    private Neko neko;
    /// <summary>
    /// The sub cat is optional and stays null when no object of that name exists. The main cat is
    /// required.
    /// </summary>
    private Neko nekoSub;

    /// <summary>
    /// True from a press until it is classified. Clearing it makes sure the other path does
    /// nothing.
    /// </summary>
    private bool isCheckFlick = false;
    //　コルーチン格納用
    private Coroutine coroutine;

    // Use this for initialization
    void Start()
    {

        GameObject nekoSubObj = GameObject.Find("TamanojouVer4Sub");
        if(nekoSubObj != null)
        {
            nekoSub = nekoSubObj.GetComponent<Neko>();
        }
        neko = GameObject.Find("TamanojouVer4").GetComponent<Neko>();
    }

    //フレーム当たりの処理を行うメソッド
    public void InputUpdate()
    {
        /*区間：１度だけ実行したい更新処理を記述*/
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Presses on UI elements are ignored, so buttons don't also count as taps or flicks.
            if (_IsPointerOverUGUIObject(0))
            {
                //　UIに触れている場合は無視
                return;
            }

            Debug.Log("InputOn");

            //フリック判定を許可
            isCheckFlick = true;
            
            //フリックスイッチ
            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_NEUTRAL);

            //始点取得
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

            //// クリックし続ける時間が長かったらフリック判定しない（長押し）
            coroutine = StartCoroutine(DelayCheckFlick(0.03f)); // 指定秒数待機してから判定

        }
        /*区間：１度だけ実行したい更新処理を記述*/
        else if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            /*区間：フリック検知*/
            //終点を取得
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

            if (isCheckFlick)
            {
                //offset値
                touchDistance = touchEndPos - touchStartPos;
                //始点終点が限界距離内ならフリック判定しない
                //曖昧な位置でフリックしなくても処理を実行させるパターンも作りたかったら
                //条件をelse～ の方に移行する
                if (acceptClickDistance < touchDistance.magnitude)
                {
                    float x = touchDistance.x;
                    float y = touchDistance.y;

                    //フリックの量にx,yの差を計算
                    //e.g. x=20 y=30 0<20-30 NO
                    //e.g. x=30 y=20 0<30-20 YES

                    //左右フリック
                    if (Mathf.Abs(y) < Mathf.Abs(x))
                    {
                        //左右判定
                        if (0 < x)
                        {
                            Debug.Log("Flick : Right");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_RIGHT);

                            isCheckFlick = false;

                        }
                        else
                        {
                            Debug.Log("Flick : Left");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_LEFT);

                            isCheckFlick = false;
                        }
                    }
                    //上下フリック
                    else if (Mathf.Abs(x) < Mathf.Abs(y))
                    {
                        //上下判定
                        if (0 < y)
                        {
                            Debug.Log("Flick : Up");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_UP);

                            isCheckFlick = false;

                        }
                        else if (y < 0)
                        {
                            Debug.Log("Flick : Down");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_DOWN);

                            isCheckFlick = false;

                        }
                    }
                }
                else
                {
                    //ここに入る場合は押しっぱなしで移動させられない距離にいる場合
                    //フリック感知を外す
                    Debug.Log("Flick : Not, It's Tap");
                    // A tap clears any flick and then sets isClick.
                    FlickOff();

                    ClickOn();

                    isCheckFlick = false;

                }
            }

            //　離した場合はコルーチンを止める
            if ( coroutine != null ) {
                // Stopping the pending coroutine keeps it from classifying after the release has
                // already done so.
                StopCoroutine( coroutine );
                coroutine = null;
            }
        }
    }

    private void CheckFlick()
    {
        //クリックしている間移動距離を測る
        if (Input.GetKey(KeyCode.Mouse0))
        {
            //終点を取得
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

            if ( isCheckFlick) {
                /*区間：フリック検知*/

                //offset値
                touchDistance = touchEndPos - touchStartPos;
                //始点終点が限界距離内ならフリック判定しない
                //曖昧な位置でフリックしなくても処理を実行させるパターンも作りたかったら
                //条件をelse～ の方に移行する
                if (acceptClickDistance < touchDistance.magnitude)
                {
                    float x = touchDistance.x;
                    float y = touchDistance.y;

                    //フリックの量にx,yの差を計算
                    //e.g. x=20 y=30 0<20-30 NO
                    //e.g. x=30 y=20 0<30-20 YES

                    //左右フリック
                    if (Mathf.Abs(y) < Mathf.Abs(x))
                    {
                        //左右判定
                        if (0 < x)
                        {
                            Debug.Log("Flick : Right");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_RIGHT);

                            isCheckFlick = false;

                        }
                        else
                        {
                            Debug.Log("Flick : Left");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_LEFT);

                            isCheckFlick = false;
                        }
                    }
                    //上下フリック
                    else if (Mathf.Abs(x) < Mathf.Abs(y))
                    {
                        //上下判定
                        if (0 < y)
                        {
                            Debug.Log("Flick : Up");
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_UP);

                            isCheckFlick = false;

                        }
                        else if (y < 0)
                        {
                            Debug.Log("Flick : Down");
                            // Only a downward flick found by the delayed path does this. If the
                            // main cat's detector reports isFlick, EndGlideInit runs on the sub
                            // cat if there is one, then on the main cat.
                            if(neko.swipeDetector.IsFlick())
                            {
                                if(nekoSub != null)
                                {
                                    nekoSub.EndGlideInit();
                                }
                                neko.EndGlideInit();
                            }
                            FlickOn(SwipeDirection.SWIPE_DIR.DIRECT_DOWN);

                            isCheckFlick = false;

                        }
                    }
                }
                else
                {
                    //ここに入る場合は押しっぱなしで移動させられない距離にいる場合
                    //フリック感知を外す
                    Debug.Log("Flick : Not, It's Tap");
                    FlickOff();

                    ClickOn();

                    isCheckFlick = false;
                }
            }else
            {
                // Reached when the press has already been classified.
                Debug.Log("Long Touch");
            }
        }
    }


    //フリック関係のメソッドを以下に記す
    public void FlickOn(SwipeDirection.SWIPE_DIR dir)
    {
        direction = dir;
        isFlick = true;
    }

    public void FlickOff()
    {
        direction = SwipeDirection.SWIPE_DIR.DIRECT_NEUTRAL;
        isFlick = false;
    }

    public bool IsFlick()
    {
        return isFlick;
    }

    //クリック関係メソッドを以下に記す
    public void ClickOn()
    {
        isClick = true;
    }

    public bool IsClick()
    {
        return isClick;
    }

    public void ClickOff()
    {
        isClick = false;
    }

    /// <summary>
    /// 指定秒数待機してフリック判定
    /// </summary>
    IEnumerator DelayCheckFlick( float delayCount )
    {
        Debug.Log(" DelayCheckFlickコルーチン処理");
 
        //まず、指定条件或いは秒数待機
        yield return new WaitForSeconds(delayCount);

        //フリック判定
        CheckFlick();
    }


    /// <summary>
    /// ポインタがuGUIに触れているかどうかを返す
    /// </summary>
    /// <param name="fingerId">指の識別子</param>
    /// <returns>Trueならuguiに触れている、Falseなら触れてない</returns>
    bool _IsPointerOverUGUIObject( int fingerId )
    {
        EventSystem eventSystemComponent = EventSystem.current;
        if( eventSystemComponent != null ) {
            // Checks the default pointer, then the touch with the given finger ID. Without an
            // EventSystem it returns false.
            if( eventSystemComponent.IsPointerOverGameObject() ) {
                return true;
            }
            if( eventSystemComponent.IsPointerOverGameObject( fingerId ) ) {
                return true;
            }
        }
        return false;
    }

}
