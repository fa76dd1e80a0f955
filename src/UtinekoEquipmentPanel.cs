/*
 * Utineko equipment panel plus two paging helpers. The panel waits for its button maker to become
 * active after enabling, destroys the buttons on disable, and previews the selected item's sprite
 * and name on the clothing layer. PlayCountMaker and UtinekoListIconMaker count pages of icons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UtinekoEquipmentPanel : MonoBehaviour {

	[SerializeField]
	private UtinekoEquipButtonMaker _equipButtonMaker;
	[SerializeField]
	private NowUtinekoInfoChanger _nekoInfo;

	public GameObject nowEquipmentObject;

	void OnEnable () {
		StartCoroutine( Initialize() );
	}

	void OnDisable()
	{
		_equipButtonMaker.Destroy();
	}

	IEnumerator Initialize()
	{
		while( !_equipButtonMaker.isActiveAndEnabled )
		{
			yield return null;
		}

		string key = PlayerDataManager.Instance.equipUtinekoKey;
		EquipmentData dat = EquipmentDataManager.Instance.GetEquipmentData( key );
	}

	public void UpdateNekoSprite()
	{
		_nekoInfo.ChangeEquipSprite( (int)NUtinekoImage.IMAGE_LAYER.EQUIIP , _equipButtonMaker.selectEquipKey );
		_nekoInfo.ChangeClothNameText( _equipButtonMaker.selectEquipKey );
	}
    }

public class PlayCountMaker : MonoBehaviour {

    private int _nowGroupNum = 0;
    public int nowGroupNum
    {
        get
        {
            return _nowGroupNum;
        }
        set
        {
            this._nowGroupNum = value;
        }
    }

    protected int imageNum = 2;

    /// <summary>
    /// Both checks move the page only when allowed: with imageNum 2 and starting at 0, Next returns
    /// true and moves to 1, and a second Next returns false.
    /// </summary>
    public bool CheckCanScrollNext()
    {
        if (_nowGroupNum + 1 < this.imageNum)
        {
            _nowGroupNum++;
            return true;
        }
        return false;
    }
    public bool CheckCanScrollBack()
    {
        if (0 <= _nowGroupNum - 1)
        {
            _nowGroupNum--;
            return true;
        }
        return false;
    }

}

public class UtinekoListIconMaker : ListIconMaker {
    private int createCount;

    public void SetCreateCount( int srcCount )
    {
        this.createCount = srcCount;
    }

    public override void SetUp()
    {
        //一度全てを消去する
        this.createdGameObject.Clear();
        // Must be set by SetCreateCount before SetUp.
        int createTimes = createCount;

        // Pages are rounded up: 7 icons at 3 per group gives 2, plus 1 for the remainder, so 3
        // pages. A zero group size throws on division.
        imageNum = createTimes / this._drawNumGroup;
        if (createTimes % this._drawNumGroup != 0)
        {
            imageNum++;
        }

        // offsetX is the middle page: 4 pages give 1.5, and 3 pages give 1 by integer division.
        if (imageNum % 2 == 0)
        {
            offsetX = imageNum / 2 - 0.5f;
        }
        else
        {
            offsetX = imageNum / 2;
        }

        SetUpArrowButton();
    }

    /// <summary>
    /// Arrow buttons are hidden when there is exactly one page.
    /// </summary>
    protected override void SetUpArrowButton()
    {
        //ボタンの押せるflag
        bool flag = true;
        //ボタンをしまう
        if (imageNum == 1)
        {
            flag = false;
        }
        for (int i = 0; i < this._arrowButtonParent.childCount; i++)
        {
            this._arrowButtonParent.GetChild(i).gameObject.SetActive(flag);
        }
    }
}
