/*
 * Drives the capsule-opening sequence by switching objects held by the scene's
 * CapsuleOpenSceneManager, which is looked up once in Start, so every other method needs Start to
 * have run first. The background and its fade animator are chosen as normal or rare from
 * capsuleManager.isRareCapsuleToy. The sound methods map a KNOCK or OPEN category to a configured
 * clip name and store it in seName or bgmName. That stored name is then handed to
 * AudioManager.instance, and it is also what the parameterless Play and Stop calls use.
 */
using UnityEngine;

public class CapsuleAnimation : MonoBehaviour, IEffect {
    [SerializeField]
    private string seKnockName = "14_knock";
    [SerializeField]
    private string seOpenName = "15_open";
    [SerializeField]
    private string bgmKnockName = "05_gohuku01";
    [SerializeField]
    private string bgmOpenName = "06_gohuku02";

    private string seName;
    private string bgmName;
    CapsuleOpenSceneManager capsuleOpenSceneManager;

    public enum SE_CATEGORY
    {
        KNOCK,  //ノック音
        OPEN,//開封音
    }


    void Start()
    {
        // Every later method dereferences this, so a CapsuleOpenSceneManager must exist in the
        // scene before Start runs.
        capsuleOpenSceneManager = GameObject.FindObjectOfType<CapsuleOpenSceneManager>();
    }

    public void SetEquipObject()
    {
        if (!capsuleOpenSceneManager.capsuleManager.isRareCapsuleToy)
        {
            capsuleOpenSceneManager.BackGroundCapsureNormal.SetActive(true);
        }
        else
        {
            capsuleOpenSceneManager.BackGroundCapsureRare.SetActive(true);
        }
        capsuleOpenSceneManager.equipmentIcon.SetActive(true);
        // The icon shows the equipment's normal button sprite taken from getEquipmentData.
        capsuleOpenSceneManager.SetSprite(capsuleOpenSceneManager.equipmentIcon, capsuleOpenSceneManager.getEquipmentData.GetNormalButtonSprite());

    }

    public void DestroyCapsuleObject()
    {
        // Unity defers the actual destruction to the end of the frame, so the rest of this method
        // still runs and can use capsuleOpenSceneManager.
        Destroy(this.gameObject);
        /* 猫の名前がでるやつ*/
        capsuleOpenSceneManager.nekoNameSprite.SetActive(true);
        capsuleOpenSceneManager.kind = CapsuleOpenSceneManager.CAPSULE_OPEN_KIND.NEKO_NAME_SPRITE_ANIMETION;
        // Uses the same rare flag as SetEquipObject, so the background that starts its
        // isAlphaBlend transition is the one that was activated.
        if (!capsuleOpenSceneManager.capsuleManager.isRareCapsuleToy)
        {
            Animator animator;
            animator = capsuleOpenSceneManager.BackGroundCapsureNormal.GetComponent<Animator>();
            animator.SetBool("isAlphaBlend", true);
        }
        else
        {
            Animator animator;
            animator = capsuleOpenSceneManager.BackGroundCapsureRare.GetComponent<Animator>();
            animator.SetBool("isAlphaBlend", true);
        }
    }

    public void NekoNameTextAimationComplete()
    {
        capsuleOpenSceneManager.paperPlate.SetActive(true);
    }

    public void PaperPlateAimationComplete()
    {
        capsuleOpenSceneManager.paperPlate.SetActive(true);
    }

    public void Destroy(int duration)
    {
    }


    /// <summary>
    /// PlaySE and StopSE without arguments reuse whatever name the last category call stored;
    /// before any such call seName is null.
    /// </summary>
    public void PlaySEAnimation(SE_CATEGORY category)
    {
        switch (category)
        {
            case SE_CATEGORY.KNOCK:
                this.seName = seKnockName;
                break;

            case SE_CATEGORY.OPEN:
                this.seName = seOpenName;
                break;
        }

        this.PlaySE();
    }

    public void PlaySE()
    {
        AudioManager.instance.PlaySE(seName);
    }


    public void PlayBGMAnimation(SE_CATEGORY category)
    {
        switch (category)
        {
            case SE_CATEGORY.KNOCK:
                this.bgmName = bgmKnockName;
                break;

            case SE_CATEGORY.OPEN:
                this.bgmName = bgmOpenName;
                break;
        }

        this.PlayBGM();
    }

    public void PlayBGM()
    {
        // The second argument is true only when the stored name equals the knock BGM name, so the
        // knock and open tracks get different flags; if both serialized names are equal, OPEN also
        // passes true.
        AudioManager.instance.PlayBGM(bgmName, bgmName.Equals(bgmKnockName));

    }

    /// <summary>
    /// Stopping resolves the category exactly as playing does, so it targets the clip name that
    /// category plays.
    /// </summary>
    public void StopSEAnimation(SE_CATEGORY category)
    {
        switch (category)
        {
            case SE_CATEGORY.KNOCK:
                this.seName = seKnockName;
                break;

            case SE_CATEGORY.OPEN:
                this.seName = seOpenName;
                break;
        }

        this.StopSE();
    }

    public void StopBGMAnimation(SE_CATEGORY category)
    {
        switch (category)
        {
            case SE_CATEGORY.KNOCK:
                this.bgmName = bgmKnockName;
                break;

            case SE_CATEGORY.OPEN:
                this.bgmName = bgmOpenName;
                break;
        }

        this.StopBGM();
    }

    public void StopBGM()
    {
        AudioManager.instance.Stop(bgmName);
    }

    public void StopSE()
    {
        AudioManager.instance.Stop(seName);

    }


}
