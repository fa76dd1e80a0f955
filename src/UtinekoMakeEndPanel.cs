/*
 * Fills the finish panel with copies of the edited cat's layer sprites and its name. Start gathers
 * this panel's image children in hierarchy order. SetUp then copies the sprite of each child of
 * the scene's UtinekoImage into the same position, so both hierarchies need matching child order
 * and at most four children. PushCheckButton sends the player back to the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoMakeEndPanel : MonoBehaviour
{
    [SerializeField] private Text nameText;
    [SerializeField] private GameObject EndUtinekoImage;
    GameObject[] endUtinekoElement = new GameObject[4];

    [SerializeField]
    void Start()
    {
        int i = 0;
        foreach (Transform child in EndUtinekoImage.transform)
        {
            endUtinekoElement[i] = child.gameObject;
            i++;
        }
        SetUp();
    }

    private void SetUp()
    {
        UtinekoImage utinekoImage = FindObjectOfType<UtinekoImage>();
        int i = 0;
        //子オブジェクトからボタンを表示する
        foreach (Transform child in utinekoImage.transform)
        {
            endUtinekoElement[i].GetComponent<Image>().sprite = child.GetComponent<Image>().sprite;
            i++;
        }

        nameText.text = FindObjectOfType<UtinekoMakeSceneManager>().nameText.text;
    }

    //メインメニューに戻る
    public void PushCheckButton()
    {
		//このボタンから直接シーン遷移を行う様に設定
        MoveSceneButton moveSceneButton = GetComponentInChildren<MoveSceneButton>();
        // The target scene is set just before the scene change.
        moveSceneButton.moveSceenName = "Main";

        // Tells GameManager how the return to Main came about.
        GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.UTINEKO;

        //mainsceneでBGMが流れてない切り替え用
        if (!AudioManager.instance.IsPlayingBGM("00_main"))
        {
            AudioManager.instance.PlayBGM("00_main", true);
        }
		
        moveSceneButton.MoveScene();

    }

}
