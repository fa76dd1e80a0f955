/*
 * Builds the custom cat (utineko) selection row. SetUp reads how many slots to make and sizes the
 * scroll content. Create then fills slot i with a button for owned cat i or, past the owned count,
 * with a disabled blank button. Owned buttons are redrawn from their part sprites. The button
 * matching PlayerDataManager.selectUtinekoNo gets the on background and becomes nowChoiceButton.
 * ChangeNekoSprite moves that highlight to another button, and disabling destroys all buttons and
 * clears iconMaker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 猫画面用ボタン生成クラス
/// </summary>
public class UtinekoButtonMaker : ButtonMaker
{
    /// <summary>
    /// リストの見た目の制御を行うクラス
    /// </summary>
    [SerializeField]
    private ListIconMaker iconMaker;

    /// <summary>
    /// 所持猫だけ見ていっていちばん多くてもらっている猫の数
    /// </summary>
    private int createMax;

    /// <summary>
    /// ボタンのGameObject
    /// </summary>
    [SerializeField]
    private GameObject _baseUtinekoObject;

    /// <summary>
    /// ブランクボタンのGameObject
    /// </summary>
    [SerializeField]
    private GameObject _blankObject;

    [SerializeField]
    private int _rowCount;

    [SerializeField]
    private int _columnCount;
    
    [SerializeField]
    private Sprite _blankButtonOff;

    [SerializeField]
    private Sprite _blankButtonOn;

    [SerializeField]
    private Vector3 _contentPosition;

    /// <summary>
    /// 現在選択されている猫の取得用コンポーネント
    /// </summary>
    private GameObject nowChoiceButton;

    /// <summary>
    /// 有効になったとき猫一覧のデータをListに追加する
    /// </summary>
    private void OnEnable()
    {
        // The page group of the selected cat is set before the buttons are built. The content is
        // then moved to the fixed _contentPosition rather than to that group.
        iconMaker.nowGroupNum = PlayerDataManager.Instance.selectUtinekoNo / iconMaker.DrawNumGroup;
        SetUp();
        Create();

        var scroll = transform.parent;
        scroll.localPosition = _contentPosition;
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
        // createMax sets both the content width and the number of slots Create makes.
        createMax = UtinekoManager.Instance.utinekoHasMax;

        //+2の値は猫が増えたらLengthを増やす
        float addPosX = betweenX * (createMax + 2) - 0.25f;
        // With createMax 6 and betweenX 100, the width is 100 * 8 - 0.25 = 799.75. The height is
        // fixed at 100.
        float addPosY = 100;

        //スクロールビューの大きさを再設定する
        transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(addPosX, addPosY);
    }

    /// <summary>
    /// ボタン生成開始
    /// </summary>
    public void Create()
    {
        float xPosition = 0;

        //1ページの数
        int oneListNum = _rowCount * _columnCount;

        //うてねこのデータの数
        int utinekoDataCount = UtinekoManager.Instance.GetUtinekoCount();

        //全部生成
        for (int i = 0; i < createMax; ++i)
        {
            //うてねこボタンの生成処理判定
            GameObject obj = null;
            // Owned cats fill the first utinekoDataCount slots, and blank buttons fill the rest up
            // to createMax. If there are more owned cats than createMax, only the first createMax
            // of them get buttons.
            if (i < utinekoDataCount)
            {
                obj = ProcessUtinekoButton(i);
            }
            else
            {
                obj = ProcessBrankButton();
            }

            if (obj == null)
            {
                continue;
            }

            obj.transform.SetParent(transform);

            //_rowCount 値に達したら段を下にずらしていく
            xPosition = ((i % _rowCount)
                        + ((i / oneListNum) * _rowCount)
                        ) * betweenX;

            // Every button sits at y 0. x moves one column per slot and jumps by _rowCount columns
            // per page: with _rowCount 4 and _columnCount 2, slot 9 lands at (1 + 4) * betweenX.
            var rt = obj.GetComponent<RectTransform>();
            rt.localPosition = new Vector2(xPosition, 0);
            rt.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// ボタンおよびList削除
    /// </summary>
    public void Destroy()
    {
        // Destroy is deferred, so the loop reaches every child.
        for (int i = 0; i < transform.childCount; i++)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
        iconMaker.Destroy();
    }

    /// <summary>
    /// うてねこボタンの生成
    /// </summary>
    /// <param name="utinekoNo">生成するボタンの経由する番号</param>
    private GameObject ProcessUtinekoButton(int utinekoNo)
    {
        //所持しているうてねこボタンの生成
        GameObject buttonObj = (GameObject)ButtonMake(_baseUtinekoObject, transform.position);

        //再描写処理
        Transform partsParent = buttonObj.transform.Find("PartsParent");
        // Parts are matched to the Image components under PartsParent by position. Part i goes to
        // images[i], and a null part leaves that image unchanged.
        Image[] images = partsParent.GetComponentsInChildren<Image>();

        UtinekoData utinekoData = UtinekoManager.Instance.GetUtinekoData(utinekoNo);
        for (int i = 0; i < utinekoData._parts.Count; ++i)
        {
            //表示しているスプライトも吹っ飛ばすように
            //ボタンはダウンロードしたときのものを参照する
            UtinekoPartsData partsData = utinekoData._parts[i];
            if (partsData == null)
            {
                continue;
            }

            Sprite sprite = null;
            // Each part's sitting sprite is loaded from UtinekoDataManager by asset bundle name
            // and sprite name.
            sprite = UtinekoDataManager.Instance.GetSpriteAsset(partsData.LoadAssetBundleName
                                                                       , partsData.Sit01Sprite);
            SpriteChanger.ChangeSprite(images[i], sprite, true);
        }

        //選択されていた猫をチェックしていく
        if (utinekoNo == PlayerDataManager.Instance.selectUtinekoNo)
        {
            // Only the selected cat gets the on background and is recorded as nowChoiceButton. If
            // no cat matches, nowChoiceButton keeps its earlier value.
            buttonObj.GetComponent<Image>().sprite = _blankButtonOn;
            nowChoiceButton = buttonObj;
        }
        else
        {
            buttonObj.GetComponent<Image>().sprite = _blankButtonOff;
        }

        buttonObj.GetComponent<UtinekoButton>()._utunekoNo = utinekoNo;
        buttonObj.GetComponent<Button>().interactable = true;

        return buttonObj;
    }

    /// <summary>
    /// ブランクボタンの生成
    /// </summary>
    private GameObject ProcessBrankButton()
    {
        //ブランクボタンを生成する
        GameObject buttonObj = (GameObject)ButtonMake(_blankObject, transform.position);

        //ブランクボタンは何の処理も行わない
        buttonObj.GetComponent<Button>().interactable = false;

        return buttonObj;
    }

    /// <summary>
    /// ボタン選択時に実行する処理
    /// </summary>
    /// <param name="obj">現在インスタンス化している全てのボタン</param>
    public void ChangeNekoSprite(GameObject obj)
    {
        // nowChoiceButton must be set before this runs. The old button is switched off before the
        // new one is switched on, so choosing the same button leaves it on.
        nowChoiceButton.GetComponent<Image>().sprite = _blankButtonOff;
        obj.GetComponent<Image>().sprite = _blankButtonOn;

        nowChoiceButton = obj;
    }
}
