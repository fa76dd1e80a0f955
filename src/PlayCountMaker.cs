using UnityEngine;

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
