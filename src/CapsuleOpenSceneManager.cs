/*
 * Plays the capsule-open result scene. Start reads the equipment drawn by the persisting
 * CapsuleManager, fills the level, max level, skill and name texts, shows the normal or rare
 * capsule and keeps the OK button disabled. Update then steps kind through a small state machine,
 * waiting for each Animator to finish before showing the paper plate, sparkle effects, the OK
 * button and either the new or the level-up effect. On reaching BUTTON_ANIMATION it destroys the
 * CapsuleManager object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CapsuleOpenSceneManager : MonoBehaviour
{
	/// <summary>
	/// Update acts only on NEKO_NAME_SPRITE_ANIMETION and the states after it; the earlier values
	/// do nothing here.
	/// </summary>
	public CAPSULE_OPEN_KIND kind;
	public EquipmentData getEquipmentData;
	public GameObject capsuleNormal;
	public GameObject capsuleRare;

	public GameObject nekoNameSprite;
	public GameObject equipmentIcon;
	public GameObject paperPlate;
	public GameObject okButton;
	public GameObject capsule;
    public GameObject newEffect;
    public GameObject levelUpEffect;
    //背景
    public GameObject BackGroundCapsureNormal;
    //背景
    public GameObject BackGroundCapsureRare;
    //キラキラ
    public GameObject[] KirakiraEffect;

    [SerializeField]
    private Sprite[] nameSprite;
    public Text nekoNameText;
    public Text equipmentNameText;
    public bool isLevelUp;
    [SerializeField,Space(15)]
    private Text nowLevelText;
    [SerializeField]
    private Text maxLevelText;
    [SerializeField]
    private Text skillText;
    [HideInInspector]
    public CapsuleManager capsuleManager;

    void Start()
    {
        capsuleManager = FindObjectOfType<CapsuleManager>();
        // Relies on the CapsuleManager still existing; it is destroyed only later, in the
        // BUTTON_ANIMATION step.
        getEquipmentData = capsuleManager.equipment;
        // Count was set to the new owned total in ProductEquipment.
        nowLevelText.text = string.Empty + getEquipmentData.Count;
        maxLevelText.text = "/" + EquipmentDataManager.Instance.GetEquipmentMaxLevel(getEquipmentData);
        skillText.text = EquipmentDataManager.Instance.GetEquipSkillText(getEquipmentData.name,skillText);
        if (capsuleManager.isRareCapsuleToy)
        {
            capsuleRare.SetActive(true);
        }
        else
        {
            capsuleNormal.SetActive(true);

        }
        Debug.Log(getEquipmentData.EquipName + "的资料获取了");

        //蓋が開いてNekoが封印が解けて登場してネコが上がってくる

        SetCapsuleOpenSceneSprite();

        //NekoのNameタグが降りてくる
        Button okButtonObj = okButton.GetComponent<Button>();
        // Stays disabled until the paper plate animation has finished.
        okButtonObj.interactable = false;


    }

    void Update()
    {
        switch (kind)
		{
			case CAPSULE_OPEN_KIND.NEKO_NAME_SPRITE_ANIMETION:
				//Nekoの名前のタグが降りてきたらEffectが表示　指定のアニメーションが終わったら
				if (AnimationEndCheck(nekoNameSprite, "CapsuleOpenObject"))
				{
					// AnimationEndCheck turns true once the current state's normalizedTime reaches
					// 1, meaning the clip has played through once.
					paperPlate.SetActive(true);
                    StartCoroutine("SetKirakiraEffect");
					kind = CAPSULE_OPEN_KIND.PAPER_PLATE_ANIMETION;
				}
				break;

			case CAPSULE_OPEN_KIND.PAPER_PLATE_ANIMETION:
				//紙が降りてきたら　指定のアニメーションが終わったら
				if (AnimationEndCheck(paperPlate, "CapsuleOpenObject"))
				{
					//okButtonが降りてくる
					okButton.SetActive(true);
					okButton.GetComponent<Button>().interactable = true;
					kind = CAPSULE_OPEN_KIND.BUTTON_ANIMATION;
                    
                        // isLevelup is set when the drawn item was already owned, so first-time
                        // items get newEffect.
                        if (!capsuleManager.isLevelup)
                        {
					        newEffect.SetActive(true);
                        }
                        else
                        {
                            levelUpEffect.SetActive(true);
                        }
                    }
				break;

			case CAPSULE_OPEN_KIND.BUTTON_ANIMATION:
				Button button = okButton.GetComponent<Button>();
				button.interactable = true;
				kind = CAPSULE_OPEN_KIND.WAIT;
                // The manager is destroyed after Start has copied its data. kind moves to WAIT
                // first, so this branch runs once.
                Destroy(capsuleManager.gameObject);
				break;

			case CAPSULE_OPEN_KIND.WAIT:
				//Buttonが押されたら遷移可
				break;
		}
	}

	public void SetSprite(GameObject obj, Sprite sprite)
	{
		SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
		renderer.sprite = sprite;
	}

	/// <summary>
	/// Checks only the current state of Animator layer 0. For a looping state normalizedTime keeps
	/// growing, so the result stays true after the first loop.
	/// </summary>
	public bool AnimationEndCheck(GameObject obj, string animeName)
	{
		bool res = false;
		if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
		{
			res = true;
		}
		return res;
	}

	void SetCapsuleOpenSceneSprite()
	{

		equipmentNameText.text = getEquipmentData.EquipName;
		// Each listed cat id sets a label text and a name sprite. The highest sprite index used is
		// 10, so nameSprite needs at least 11 entries, and unlisted ids leave both the label and
		// the sprite unchanged.
		switch (getEquipmentData.Id)
		{

			case NekoData.NekoId.ID_TAMANOJOU:
				nekoNameText.text = "玉之丞专用";
				SetSprite(nekoNameSprite, nameSprite[0]);
				
				break;

			case NekoData.NekoId.ID_MIKOGAMI:
				nekoNameText.text = "御子神专用";

				SetSprite(nekoNameSprite, nameSprite[1]);
				break;

			case NekoData.NekoId.ID_LU_AND_CY:
				nekoNameText.text = "露西专用";

				SetSprite(nekoNameSprite, nameSprite[2]);
				break;

			case NekoData.NekoId.ID_TORA:
				nekoNameText.text = "虎专用";

				SetSprite(nekoNameSprite, nameSprite[3]);
				break;

			case NekoData.NekoId.ID_MONAKA:
				nekoNameText.text = "最中专用";

				SetSprite(nekoNameSprite, nameSprite[4]);
				break;

			case NekoData.NekoId.ID_KANPACHI:
				nekoNameText.text = "环八专用";

				SetSprite(nekoNameSprite, nameSprite[5]);
				break;

			case NekoData.NekoId.ID_UNAGI:
				nekoNameText.text = "鳗鱼专用";

				SetSprite(nekoNameSprite, nameSprite[7]);
				break;

			case NekoData.NekoId.ID_TITIUE:
				nekoNameText.text = "父亲专用";

				SetSprite(nekoNameSprite, nameSprite[8]);
				break;

			case NekoData.NekoId.ID_BURURUBERURU:
				nekoNameText.text = "布鲁鲁·贝露露专用";

				SetSprite(nekoNameSprite, nameSprite[9]);
				break;
			case NekoData.NekoId.ID_HOIPPU:
				nekoNameText.text = "扭扭专用";

				SetSprite(nekoNameSprite, nameSprite[10]);
				break;

			default:
				break;
		}
	}


    IEnumerator SetKirakiraEffect()
    {
        // The delay grows by 0.1 s per step, so the effects appear at about 0, 0.1, 0.3 and 0.6 s,
        // and so on.
        float activeTime = 0.1f;
        for (int i = 0; i < KirakiraEffect.Length; i++)
        {
            KirakiraEffect[i].SetActive(true);
            yield return new WaitForSeconds(activeTime);
            activeTime += 0.1f;
        }
    }
    public enum CAPSULE_OPEN_KIND
	{
		CAPSULE_MOVE,
		CAPSULE_OPEN,
		NEKO_NAME_SPRITE_ANIMETION,
		NEKO_EQUIPMENT_ICON_ANIMETION,
		PAPER_PLATE_ANIMETION,
		BUTTON_ANIMATION,
		WAIT,
	}
}
