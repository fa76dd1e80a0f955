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

		anim.SetBool("StateSleep", true);

		AnimatorOverrideController overrideController = equipData.GetMainSceneAnimator();
		if(overrideController != null)
		{
			anim.runtimeAnimatorController = overrideController;
		}
		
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
		PlayNekoSe();
		this.anim.SetTrigger("React");
	}
}
