using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メインシーンの画面の状態 (お店のネコ・道具, ウチネコの家のネコ・フード・チケット・フトン・部屋) を持つ.
/// メインシーンの "MainSceneManager" オブジェクトに付ける.
/// </summary>
public class MainSceneManager : MonoBehaviour
{
    //ウチネコの家へどの画面から来たか
    public enum MAIN_SCENE_MODE { NAGAYA, SET_UP }

    //今の画面の状態 (まだ無ければ null)
    public IMainSceneState _nowState;
    public MAIN_SCENE_MODE returnNagayaMode;
    //右下の大きいボタン
    public Button _rightBottomBigButton;
}
