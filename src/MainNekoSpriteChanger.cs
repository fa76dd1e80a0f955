/*
 * Simpler main-screen cat: on enable it swaps in the equipped item's override controller when one
 * exists and sets the sleep pose. PushNeko plays the current cat's cry and fires the React
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainNekoSpriteChanger : MonoBehaviour
{	
	[SerializeField]
	private Sprite[] nekoSleepSprite;

	private Animator anim;

	void Awake()
	{
		anim = this.GetComponent<Animator>();
	}

	void OnEnable ()
	{
		EquipmentData equipData = EquipmentDataManager.Instance.GetNowEquipmentData();

		AnimatorOverrideController overrideController = equipData.GetMainSceneAnimator();
		if(overrideController != null)
		{
			anim.runtimeAnimatorController = overrideController;
		}

		//コントローラーを替えるとパラメーターが戻るので後で設定する
		anim.SetBool("StateSleep", true);
		
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	void PlayNekoSe()
	{
		NekoData nekoData = NekoDataManager.Instance.GetNowNekoData();
		AudioManager.instance.PlaySE(nekoData.MewSoundFile, false);
	}

	public void PushNeko()
	{
		// PlayNekoSe is private, so PushNeko is the only way in from outside.
		PlayNekoSe();
		this.anim.SetTrigger("React");
	}
}
