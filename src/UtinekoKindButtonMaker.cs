/*
 * Builds the grid of choice buttons for one cat layer whenever it is enabled and destroys them
 * when disabled. OnEnable copies the choice panel's layer and saved key, loads that layer's part
 * list, creates the buttons, passes the count to the icon maker and registers itself with the
 * arrow and scroll components on its parent. It then shifts the parent so the group holding the
 * selected button is in view. Color and pattern keep only parts matching a generated name and
 * place them in blocks three wide, while eye and mouth place every part in a row-by-column grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UtinekoKindButtonMaker : ButtonMaker
{
    [SerializeField] private NUtinekoImage.IMAGE_LAYER layer;
    [SerializeField] private GameObject baseObject;
    [SerializeField] private int _rowCount;
    [SerializeField] private int _columnCount;
    [SerializeField] private UtinekoListIconMaker iconMaker;
    [SerializeField] private Vector2 parentInitPos;
    private List<UtinekoPartsData> list;
    // 作成できた要素数
    public int createCount;
    private UtinekoDataManager utinekoDataManager;
    void OnEnable()
    {
        ChoiceElementPanel choicePanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
        layer = choicePanel.layer;
        // The pending selection is reset to the layer's saved key each time the grid opens.
        choicePanel.selectButtonKeyStock = choicePanel.selectButtonKey[(int)choicePanel.layer];
        choicePanel.SaveStringUpdate(choicePanel.selectButtonKeyStock);
        SetUp();
        utinekoDataManager = GameObject.FindObjectOfType<UtinekoDataManager>();
        Create();
        iconMaker.SetCreateCount(createCount);
        iconMaker.Initialize();
        UtinekoArrowButton utinekoArrowButton = transform.parent.GetComponent<UtinekoArrowButton>();
        ButtonScroll buttonScroll = transform.parent.GetComponent<ButtonScroll>();
        utinekoArrowButton.SetButtonMaker(this);
        buttonScroll.SetButtonMaker(this);
        //　作成場所調整
        Transform parent = transform.parent;
        // nowGroupNum is set during Create when the selected button is reached. For example, with
        // betweenX 100, rowCount 3 and nowGroupNum 2, x = -2 * 300 - 115 = -715.
        float groupBetweenX = betweenX * iconMaker.rowCount;
        Vector3 initPos = new Vector3();
        initPos.x = -iconMaker.nowGroupNum * groupBetweenX - 115f;
        initPos.y = transform.parent.localPosition.y;
        transform.parent.localPosition = initPos;
    }
    private void OnDisable()
    {
        Destroy();
    }
    public void SetUp()
    {
        list = UtinekoDataManager.Instance.GetUtinekoSpriteDataList(layer);
    }
    /// <summary>
    /// ねこちゃんの作れる要素を全破棄する
    /// </summary>
    public void Destroy()
    {
        // The one-argument Destroy here is UnityEngine.Object.Destroy, not this method, and it
        // destroys at the end of the frame, so childCount stays fixed during the loop.
        for (int num = 0; num < transform.childCount; num++)
        {
            Destroy(this.transform.GetChild(num).gameObject);
        }
        list.Clear(); 
        iconMaker.Destroy();
    }
    /// <summary>
    /// ねこ要素を四角形に配置しているのを作成するための処理
    /// </summary>
    private void Create()
    {
        switch (layer)
        {
            case NUtinekoImage.IMAGE_LAYER.COLOR:
            case NUtinekoImage.IMAGE_LAYER.PATTERN:
                MakeColorAndPatternButton();
                break;
            case NUtinekoImage.IMAGE_LAYER.MOUTH:
            case NUtinekoImage.IMAGE_LAYER.EYE:
                MakeEyeAndMouthButton();
                break;
        }
    }

    private bool FlagChange(bool flag)
    {
        bool changeFlag = false;
        if(flag == true)
        {
            changeFlag = false;
            return changeFlag;
        }
        if(flag == false)
        {
            changeFlag = true;
            return changeFlag;
        }
        return changeFlag;
    }

    /// <summary>
    /// 色と模様を生成するための処理
    ///　9パターンのカラーパターンに色ごとに配置する
    /// </summary>
    private void MakeColorAndPatternButton()
    {
        bool _isAdd = false;
        int _createCount = 0;
        int _createWidth = 0;
        int _createBlock = 0;
        for (int i = 0; i < list.Count; i++)
        {
            UtinekoPartsData data = list[i];
            // A button is made only when a part's name equals its SearchKey plus the generated
            // suffix, so the counters track matches, not list positions.
            string _checkName = list[i].SearchKey + utinekoDataManager.ColorAndPatternGeneration();
            // カラーパターンにあるname文字列であったら
            if (list[i].name == _checkName)
            {
                // 自信の子に作る
                GameObject generateButtonObj = (GameObject)ButtonMake(baseObject, transform.position);
                generateButtonObj.transform.SetParent(transform);
                RectTransform generateButtonRt = generateButtonObj.GetComponent<RectTransform>();
                float x = betweenX;
                float y = 0;
                // Every third match starts a new row, alternating between y 0 and betweenY, and
                // every sixth starts a new block shifted right by _rowCount widths. With _rowCount
                // 3, match 7 has width 1, row 0 and block 1, so x = betweenX + 3 * betweenX = 4 *
                // betweenX.
                if (_createCount != 0 && _createCount % 3 == 0)
                {
                    _createWidth = 0;
                    _isAdd = FlagChange(_isAdd);
                    if (_createCount != 0 && _createCount % 6 == 0)
                    {
                        _createBlock++;
                    }
                }

                if (_isAdd)
                {
                    y += betweenY;
                }
                float _betweenBlock = x * _rowCount * _createBlock;
                generateButtonRt.localPosition = new Vector2(x * _createWidth + _betweenBlock, y);
                generateButtonRt.localScale = new Vector3(1, 1, 1);
                ProcessSprite(generateButtonObj, i);
                generateButtonObj.GetComponent<UtinekoStatusButton>().number = _createCount;
                ChoiceElementPanel choicePanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
                // 現在ステータスが選択されているやつと名前が一緒であったらフレームをだす
                if (list[i].name.Equals(choicePanel.selectButtonKey[(int)layer]))
                {
                    choicePanel.ButtonFrameUpdate(generateButtonObj.transform);
                    // This overwrites the value ProcessSprite just set from the list index with
                    // one based on the match count. With DrawNumGroup 6, the match created eighth
                    // (count 7) falls in group 1.
                    iconMaker.nowGroupNum = _createCount / iconMaker.DrawNumGroup;
                }
                // 生成数を一次保存
                _createCount++;

                _createWidth++;
            }
            // It is updated on every pass, so it ends equal to the number of matches even when the
            // last entries do not match.
            createCount = _createCount;
        }
    }

    /// <summary>
    /// 目と口を生成するための処理
    /// </summary>
    private void MakeEyeAndMouthButton()
    {
        for (int i = 0; i < list.Count; i++)
        {
            // 自信の子に作る
            GameObject generateButtonObj = (GameObject)ButtonMake(baseObject, transform.position);
            generateButtonObj.transform.SetParent(transform);
            RectTransform generateButtonRt = generateButtonObj.GetComponent<RectTransform>();
            // Buttons fill _rowCount across and _columnCount down, then a new page begins
            // _rowCount widths to the right. With _rowCount 4 and _columnCount 2, i = 9 gives x =
            // betweenX * (1 + 4) and y = (9 / 4) % 2 = 0.
            int _pageButtonCount = _rowCount * _columnCount;
            float x = betweenX * ((i % _rowCount) + (_rowCount * (i / (_pageButtonCount))));
            int y = (i / _rowCount) % _columnCount;
            generateButtonRt.localPosition = new Vector2(x, betweenY * y);
            generateButtonRt.localScale = new Vector3(1, 1, 1);
            ProcessSprite(generateButtonObj, i);
            generateButtonObj.GetComponent<UtinekoStatusButton>().number = i;
        }
        // 自作成数をセット
        createCount = list.Count;
    }

    /// <summary>
    /// 画像を起動するための処理
    /// </summary>
    private void ProcessSprite(GameObject obj, int num)
    {
        UtinekoPartsData data = list[num];
        // The icon comes from the part's asset bundle, and the part's key and Id are copied so
        // that pressing the button previews that part.
        obj.GetComponent<Image>().sprite = utinekoDataManager.GetSpriteAsset(data.LoadAssetBundleName,data.IconSprite); 
        UtinekoStatusButton statusButton = obj.GetComponent<UtinekoStatusButton>();
        statusButton.imageLayer = (list[num].Id);
        statusButton.key = list[num].name;
        ChoiceElementPanel choicePanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
        // 現在ステータスが選択されているやつと名前が一緒であったらフレームをだす
        if (statusButton.key.Equals(choicePanel.selectButtonKey[(int)layer]))
        {
            choicePanel.ButtonFrameUpdate(obj.transform);
            iconMaker.nowGroupNum = num / iconMaker.DrawNumGroup;
        }
    }
}
