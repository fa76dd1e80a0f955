/*
 * Keeps one instance across scene loads that shrinks the viewport of every camera found to a fixed
 * target aspect, leaving bars on whichever screen side is in excess, and reapplies this after each
 * scene load.
 */
using UnityEngine;

//縦横比を合わせる
public class AspectCamera : MonoBehaviour {

  [SerializeField]
  private bool portrate;
  [SerializeField]
  private float targetWidth = 720f;
  [SerializeField]
  private float targetHeight = 1080f;

  //インスタンス
  private static AspectCamera instance = null;

  void Awake()
  {        
      //  すでに別のシーンで生成されていたら、この画面は生成しない
      if( instance == null )
      {
          //  自分自身をセット
          instance = this ;
          //  別のシーンに映行してもこのオブジェクトを破棄しない
          DontDestroyOnLoad( gameObject ) ;
          SetAspect();
      }
      //  もし、すでにシーン内に生成されていたら
      else
      {
          //  自分自身（新しく生成された方）を破棄
          Destroy( gameObject ) ;
      }
  }

  void SetAspect()
  {
    //横画面の場合は画面の縦横のピクセル比を入れ替える
    float setWidth = portrate ? targetWidth : targetHeight;
    float setHeight = portrate ? targetHeight : targetWidth;

    Camera[] cameras = GameObject.FindObjectsOfType<Camera>();
    if (cameras != null)
    {
      Rect rect = CalcAspect(setWidth, setHeight);
      foreach (Camera cam in cameras)
      {
        cam.rect = rect;
      }
    }
  }

  Rect CalcAspect(float width, float height)
  {
    //アスペクト比 = 横 / 縦
    float targetAspect = width / height;
    float screenAspect = (float)Screen.width / (float)Screen.height;

    // A result below 1 means the screen is narrower than the target: target 720/1080 on a
    // 1080x1920 screen gives 0.5625/0.667 = 0.84375, so height is 0.84375 and y about 0.078, with
    // bars top and bottom.
    float aspectRatio = screenAspect / targetAspect;

    Rect rect = new Rect(0, 0, 1, 1);

    if (1.0f > aspectRatio)
    {
      rect.x = 0;
      rect.width = 1;
      rect.y = (1f - aspectRatio) * 0.5f;
      rect.height = aspectRatio;
    }
    else
    {
      // Wider screens invert the ratio and centre the width instead, giving side bars.
      aspectRatio = 1.0f / aspectRatio;
      rect.x = (1f - aspectRatio) * 0.5f;
      rect.width = aspectRatio;
      rect.y = 0;
      rect.height = 1;
    }
    return rect;
  }

  void OnLevelWasLoaded()
  {
    SetAspect();
  }

}
