/*
 * Handles the buttons on the capsule screen. Buying forwards this button's rarity to
 * CapsuleManager.ProductEquipment, and the open-animation callbacks pass on to the capsule's own
 * Animator. The back buttons close an open panel or, when none is open, destroy the manager and
 * return to the Main scene, with isTouchEnd making that return happen once.
 */
using UnityEngine;
using Capsule;

public class CapsuleToyButton : MonoBehaviour {

	bool isTouchEnd = false;

	[SerializeField]
	CAPSULE_RARITY _rarity;
	CapsuleManager capsuleManager;
	public CAPSULE_RARITY rarity{
		get{
			return _rarity;
		}
	}


	void Start () {
		capsuleManager = FindObjectOfType<CapsuleManager>();
	}

	void Update () {
		
	}

	public void CapsuleToyOpenButton()
    {
		Animator capsuleToyAnim = gameObject.GetComponent<Animator>();
		capsuleToyAnim.SetBool("isCapsuleToyOpen", true);
    }

	/// <summary>
	/// トイカプセルを開けるアニメの終了時に呼ばれる
	/// </summary>
	public void EndCapsuleToyOpenAnimation()
	{
		string capsuleAnimName;
		if (capsuleManager.isRareCapsuleToy)
		{
			capsuleAnimName = "CapsuleRare";
		}
		else
		{
			capsuleAnimName = "CapsuleNormal";

		}
		// Looks the capsule up by name each time, so the scene must hold an active object called
		// CapsuleRare or CapsuleNormal.
		var capsule = GameObject.Find(capsuleAnimName);
		var capsuleAnim = capsule.GetComponent<Animator>();
		capsuleAnim.SetBool("isOpen", true);
		Destroy(gameObject);
	}
	
	//戻るボタン
	public void CapsuleManagerDestroy()
	{
		// Ignored while a fade is running.
		if (FadeManager.instance.isFading) return;
		Destroy(capsuleManager.gameObject);
	}

	//カプセルトイを購入する
	public void CapusleBuyButton()
    {
		capsuleManager.ProductEquipment(this);

    }

    /// <summary>
    /// 左上ボタン
    /// </summary>
    public void LeftTopButtonPush()
    {
        PanelManager panel =FindObjectOfType<PanelManager>();
        bool flag=panel.PanelOpenCheck();
        if(flag)
        {
            panel.destroyPanel();
        }
        
		if (!flag && !isTouchEnd) {
            CapsuleManagerDestroy();
            GameManager.instance.LoadScene("Main", 0.3f);

            isTouchEnd = true;
        }           
    }

    /// <summary>
    /// このPanelを消す
    /// </summary>
    public void DestroyPanel()
    {
        PanelManager panel = FindObjectOfType<PanelManager>();
        bool flag = panel.PanelOpenCheck();
        panel.destroyPanel();
    }
}
