using UnityEngine;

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
        int createTimes = createCount;

        imageNum = createTimes / this._drawNumGroup;
        if (createTimes % this._drawNumGroup != 0)
        {
            imageNum++;
        }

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
