/*
 * Builds the scrollable cat selection list. On enable it finds the ListIconNeko icon maker, picks
 * the page group holding the player's current cat and collects the released cats. It then lays out
 * one button per cat plus a disabled trailing button, and scrolls the content to that group.
 * Usable cats get a normal or selected sprite, while the rest are disabled and get a lock overlay.
 * nowChoiceButton tracks the selected button so ChangeNekoSprite can swap sprites between the old
 * and new choice. Disabling destroys the buttons, clears the list and clears the icon maker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// 猫画面用ボタン生成クラス
/// </summary>
public class NekoButtonMaker : ButtonMaker
{
    /// <summary>
    /// ロックスプライト
    /// </summary>
    [SerializeField]
    private Sprite lockSprite;

    /// <summary>
    /// 通常時のスプライト
    /// </summary>
    [SerializeField]
    private Sprite[] nekoSprite;

    /// <summary>
    /// 選択時のスプライト
    /// </summary>
    [SerializeField]
    private Sprite[] nekoChoiceSprite;

    [SerializeField]
    private int rowCount;

    [SerializeField]
    private int drawOneBlock;

    /// <summary>
    /// 現在選択されている猫の取得用コンポーネント
    /// </summary>
    private GameObject nowChoiceButton;
    
    /// <summary>
    /// ボタンのGameObject
    /// </summary>
    public GameObject baseObject;

    /// <summary>
    /// リスト追加用のList
    /// </summary>
    private List<NekoData> nekoList = new List<NekoData>();

    /// <summary>
    /// アイコンにかかるコンポーネント
    /// </summary>
    private ListIconMaker iconMaker;

    /// <summary>
    /// 有効になったとき猫一覧のデータをListに追加する
    /// </summary>
    private void OnEnable()
    {
        iconMaker = GameObject.Find("ListIconNeko").GetComponent<ListIconMaker>();
        // Integer division gives the page group: with nekoId 7 and DrawNumGroup 5, nowGroupNum is
        // 1.
        iconMaker.nowGroupNum = (int)PlayerDataManager.Instance.nekoId / iconMaker.DrawNumGroup;
            
        SetUp();
        CreateNagayaneko();
        // Initialize runs only after nowGroupNum is set and the buttons exist.
        iconMaker.Initialize();

        var scroll = GameObject.Find("ContentNeko").transform;

        // The content shifts left by one group width (betweenX * rowCount) per group, plus a fixed
        // 100. With group 1, betweenX 100 and rowCount 5, x becomes -600, and y is 50.
        var nextPosition = betweenX * iconMaker.rowCount;
        var newPosition = new Vector3();
        newPosition.x = -(iconMaker.nowGroupNum * nextPosition) - 100;
        newPosition.y = 50;

        scroll.localPosition = newPosition;
    }

    /// <summary>
    /// 無効になったときボタンを削除する
    /// </summary>
    private void OnDisable()
    {
        Destroy();
    }

    /// <summary>
    /// リストに追加、目的のサイズへ変更
    /// </summary>
    public void SetUp()
    {
        // 共通ライブラリから使用可能な猫リストを取得
        NekoData.NekoId[] useList = NekoDataManager.Instance.GetReleaseNekoList();
        // Appends to nekoList, which only Destroy clears, so SetUp depends on OnDisable having run
        // between enables.
        for (int i = 0; i < useList.Length; i++)
        {
            // 共通ライブラリから猫データを取得
            NekoData data = NekoDataManager.Instance.GetNekoData(useList[i]);
            nekoList.Add(data);
        }

        //+2の値は猫が増えたらLengthを増やす
        var addPosX = betweenX * (nekoList.Count + 2) - 0.25f;
        // The content width covers all cats plus two extra slots: 4 cats with betweenX 100 give
        // 100 * 6 - 0.25 = 599.75. The height is fixed at 100.
        var addPosY = 100;

        //スクロールビューの大きさを再設定する
        transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(addPosX, addPosY);
    }

    /// <summary>
    /// ボタンおよびList削除
    /// </summary>
    public void Destroy()
    {
        // Destroy is deferred, so the loop reaches every child, including the Imagelock overlays
        // that ProcessLock parents to this object.
        for (int i = 0; i < transform.childCount; i++)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
        nekoList.Clear();
        // This depends on OnEnable having set iconMaker first.
        iconMaker.Destroy();
    }

    /// <summary>
    /// 猫ボタンを生成
    /// </summary>
    private void CreateNagayaneko()
    {
        int buttonnum = nekoList.Count;

        float xposition;
        float yposition = 0;

        bool isSlide = false;
        int num = 0;

        // Makes one more button than there are cats; the extra one is the disabled end button.
        for (int i = 0; i < buttonnum + 1; i++)
        {
            //ボタン生成
            GameObject obj = (GameObject)ButtonMake(baseObject, transform.position);
            obj.transform.SetParent(transform);

            // With rowCount 5 and drawOneBlock 10, num 7 gives x = (2 + 0) * betweenX and num 12
            // gives x = (2 + 5) * betweenX. Each block of drawOneBlock cats therefore starts
            // rowCount columns further right.
            xposition = ((num % rowCount)
                        + ((num / drawOneBlock) * rowCount)
                        ) * betweenX;

            // yposition is reset to 0 after each cat and lowered by betweenY only while isSlide is
            // set. isSlide flips each time num reaches a multiple of rowCount. With rowCount 5,
            // cats 0-4 sit at y 0, cats 5-9 at -betweenY, and cats 10-14 back at 0.
            if (isSlide)
            {
                yposition -= betweenY;
            }

            //リストが切り替わるときスライド
            var rt = obj.GetComponent<RectTransform>();
            rt.localPosition = new Vector2(xposition, yposition);
            rt.localScale = new Vector3(1, 1, 1);

            // For its x, the end button uses num, which now equals the cat count, and it shows the
            // last nekoSprite entry. The break ends the loop.
            if (i == buttonnum)
            {
                obj.GetComponent<Button>().interactable = false;
                obj.GetComponent<Image>().sprite = nekoSprite[nekoSprite.Length-1];
                break;
            }

            // nekoList follows the order of GetReleaseNekoList, so i is also the index passed to
            // getReleaseNeko and into the sprite arrays.
            if (nekoList[i].CanUse)
            {
                ProcessNormalButton(obj, i);
            }
            else
            {
                ProcessLock(obj, i);
            }
            obj.GetComponent<NekoButton>().CheckSelectNeko();

            num++;

            yposition = 0;
            //5体出したら次の行へ

            if ((num % rowCount) == 0)
            {
                //スライドさせる
                if (!isSlide)
                {
                    isSlide = true;
                }
                else
                {
                    isSlide = false;
                }
            }
        }
    }

    /// <summary>
    /// 通常時のボタンスプライトを変更
    /// </summary>
    /// <param name="obj">現在インスタンス化したボタン</param>
    /// <param name="num">ボタン管理ナンバー</param>
    private void ProcessNormalButton(GameObject obj, int num)
    {
        // The sprite is picked by list position num, while selection compares cat ids. The button
        // that matches the player's cat becomes nowChoiceButton.
        obj.GetComponent<NekoButton>().nekoId = NekoDataManager.Instance.getReleaseNeko(num);
        if (obj.GetComponent<NekoButton>().nekoId == PlayerDataManager.Instance.nekoId)
        {
            nowChoiceButton = obj;
            obj.GetComponent<Image>().sprite = nekoChoiceSprite[num];
        }
        else
        {
            obj.GetComponent<Image>().sprite = nekoSprite[num];
        }
    }

    /// <summary>
    /// ロック時のボタンスプライトを変更
    /// </summary>
    /// <param name="obj">現在インスタンス化したボタン</param>
    /// <param name="num">ボタン管理ナンバー</param>
    private void ProcessLock(GameObject obj, int num)
    {
        var rt = baseObject.GetComponent<RectTransform>();

        // The lock overlay is parented to this object rather than to the button. It is placed at
        // the button's world position and sized like baseObject.
        GameObject Imageobj = new GameObject("Imagelock");
        Image image = Imageobj.AddComponent<Image>();
        image.sprite = lockSprite;
        Imageobj.transform.parent = transform;
        Imageobj.transform.position = obj.transform.position;
        Imageobj.transform.localScale = obj.transform.localScale;
        Imageobj.GetComponent<RectTransform>().sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y);

        // Locked buttons are disabled but still carry their nekoId and normal sprite.
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = nekoSprite[num];
        obj.GetComponent<NekoButton>().nekoId = NekoDataManager.Instance.getReleaseNeko(num);
    }

    /// <summary>
    /// 猫ボタン選択時に実行する処理
    /// </summary>
    /// <param name="obj">現在インスタンス化している全てのボタン</param>
    public void ChangeNekoSprite(GameObject obj)
    {
        //元々選んでいた猫を戻す
        //nekoNoボタンにしている間は-1してやる
        if ((int)nowChoiceButton.GetComponent<NekoButton>().nekoId > (int)NekoData.NekoId.ID_UTINEKO)
        {
            // Ids above ID_UTINEKO index the sprite arrays at id - 1, and other ids index at id
            // itself; the selected-sprite lookup below uses the same rule. nowChoiceButton must
            // already be set, which happens only when a button matched the player's cat in
            // ProcessNormalButton.
            nowChoiceButton.GetComponent<Image>().sprite = nekoSprite[(int)nowChoiceButton.GetComponent<NekoButton>().nekoId - 1];
        }
        else
        {
            nowChoiceButton.GetComponent<Image>().sprite = nekoSprite[(int)nowChoiceButton.GetComponent<NekoButton>().nekoId];
        }

        //選択された猫を指定のスプライトに変更する
        //nekoNoボタンにしている間は-1してやる
        if ((int)obj.GetComponent<NekoButton>().nekoId > (int)NekoData.NekoId.ID_UTINEKO)
        {
            obj.GetComponent<Image>().sprite = nekoChoiceSprite[(int)obj.GetComponent<NekoButton>().nekoId - 1];
        }
        else
        {
            obj.GetComponent<Image>().sprite = nekoChoiceSprite[(int)obj.GetComponent<NekoButton>().nekoId];
        }

        // The newly chosen button is the one whose sprite is reset on the next call.
        nowChoiceButton = obj;
    }
}
