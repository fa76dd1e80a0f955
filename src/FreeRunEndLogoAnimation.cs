using UnityEngine;

public class FreeRunEndLogoAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 跑酷结束标志的动画完成时通知
    /// </summary>
    public void EndAnimationComplete()
    {
        RunGameManager.instance.freeRunEndAnimationComprete = true;
    }
}
