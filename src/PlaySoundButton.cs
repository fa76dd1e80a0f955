/*
 * Plays the click sound chosen in the inspector through AudioManager; the names must match clip
 * names under its SE children, and NONE plays nothing.
 */
using UnityEngine;

public class PlaySoundButton : MonoBehaviour {
	string[] seName = {"01_decide_1", "02_decide_2"};

	enum SE_KIND{
		DECIDE,
		DECIDE_2,
		CHANCEL,
		NONE,
	}

	[SerializeField]
	SE_KIND seKind = SE_KIND.NONE;
	// Use this for initialization
	void Start () {

	}

	public void PlaySe(){
		switch (seKind) {
		case SE_KIND.DECIDE:
			AudioManager.instance.PlaySE (seName[0], false);
			break;
		case SE_KIND.DECIDE_2:
			AudioManager.instance.PlaySE (seName[1], false);
			break;
		case SE_KIND.CHANCEL:
			AudioManager.instance.PlaySE ("03_cancel", false);
			break;
		default:
			break;
		}

	}

}
