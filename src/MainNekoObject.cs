/*
 * Main-screen cat. On enable it switches the Animator to the equipped item's override controller
 * and picks a random sleep or sit pose, and a tap plays the cat's cry and fires a React trigger.
 * The speech bubble is shown with a random sprite and a per-cat position and color, with UI input
 * off until CleanUpHukidashiObject turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainNekoObject : MainNekoObjectBase {

    void Awake()
    {
        this.anim = this.GetComponent<Animator>();
    }

    void OnEnable ()
    {
		EquipmentData equipData = EquipmentDataManager.Instance.GetNowEquipmentData();
		AnimatorOverrideController overrideController = equipData.GetMainSceneAnimator();
		if(overrideController != null)
		{
			anim.runtimeAnimatorController = overrideController;
			// Rebind resets Animator parameters, so the pose is chosen after this.
			anim.Rebind();
		}
		
		SetAnimState();
    }

	public override void  SetAnimState()
	{
        // Random.Range with ints excludes the maximum, so mode is 0 to 9: 0-4 gives sleep and 5-9
        // gives sit, an even split.
        int mode = Random.Range(0, 10);
        if (mode < 5)
        {
       		anim.SetBool("StateSleep", true);
			anim.SetBool("StateSit", false);
			Debug.Log("MainねこはSleepモードです。");

			bool sleep = anim.GetBool("StateSleep"); 
			bool sit = anim.GetBool("StateSit"); 
        }

        if (5 <= mode)
        {
        	anim.SetBool("StateSleep", false);
			anim.SetBool("StateSit", true);
			            
			bool sleep = anim.GetBool("StateSleep"); 
			bool sit = anim.GetBool("StateSit"); 
			Debug.Log("MainねこはSitモードです。");
        }

	}

    void Start ()
    {

    }
    public override void PlayNekoSe()
    {
        NekoData nekoData = NekoDataManager.Instance.GetNowNekoData();
        // Cats with no cry file play nothing.
        if (nekoData.MewSoundFile != string.Empty)
        {
            AudioManager.instance.PlaySE(nekoData.MewSoundFile, false);
        }
    }
    public override void PushNeko()
    {
        PlayNekoSe();
        AnimatorStateInfo nowState = this.anim.GetCurrentAnimatorStateInfo(0);
        bool isSleepAnim = this.anim.GetBool("StateSleep");
        bool isSitAnim = this.anim.GetBool("StateSit");
        bool isDefaultAnim = nowState.IsName("Base Layer.Default");

        anim.SetTrigger("React");
    }

    public void CreateHukidashiObject()
    {
        int index = Random.Range (0, hukidashiImage.Length);
		
        Image hukidashiWaku = this.hukidashi.GetComponent<Image>();

        NekoData nekoData = NekoDataManager.Instance.GetNowNekoData();
        EventSystem eventSytem = EventSystem.current;
        // Disabling the EventSystem stops all UI input while the bubble is up;
        // CleanUpHukidashiObject re-enables it.
        eventSytem.enabled = false;
        //仮でねこの位置を固定
        SetHukidashiPosition(this.hukidashi, nekoData.HukidashiPosition);
        hukidashiWaku.sprite = hukidashiImage[index];

        string colorString = nekoData.ImageColorString;
        Color hukidashiColor ;
        // A color string such as "#FF8800" parses; anything TryParseHtmlString rejects falls back
        // to white.
        if (ColorUtility.TryParseHtmlString(colorString, out hukidashiColor))
        {
            SetHukidashiColor(hukidashiWaku, hukidashiColor);
        }
        else
        {
            Debug.Log("获取颜色失败");
            SetHukidashiColor(hukidashiWaku, Color.white);
        }
        this.hukidashi.SetActive(true);
    }

    /// <summary>
    /// The default is transparent black, but every call here passes a color.
    /// </summary>
    private void SetHukidashiColor(Image img,Color color = new Color())
    {
        img.color = color;
    }

    private void SetHukidashiPosition(GameObject obj , Vector2 pos)
    {
        obj.transform.localPosition = pos;
    }

    public void CleanUpHukidashiObject()
    {
        this.hukidashi.SetActive(false);
		EventSystem eventSytem = GameObject.FindObjectOfType<EventSystem>();
		eventSytem.enabled = true;
    }

}
