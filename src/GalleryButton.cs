/*
 * Handles buttons on the gallery screen: leaving for the "Main" scene with a sound effect, and
 * playing a random animation on the gallery cat. NekoRandomAnimationButton remembers the last
 * animation it chose, so two presses in a row never repeat it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GalleryButton : MonoBehaviour
{
    /// <summary>
    /// -1 matches none of the three animations, so the first press can pick any of them.
    /// </summary>
    private int     playAnimNumber = -1;
    [SerializeField]
    private string  seName = "01_decide_1";

    public void EndGalleryButton()
    {
        //もし二重タップしてるならカット
        if (FadeManager.instance.isFading) { return; }

		// The animator reset runs 0.2 s later, and the scene load is passed 0.3. Invoke finds
		// NekoAnimInit by its string name, so renaming that method breaks this call.
		Invoke("NekoAnimInit",0.2f);
		AudioManager.instance.PlaySE(seName);
        GameManager.instance.LoadScene("Main",0.3f);
    }

    //猫の動作を待機に戻す
    public void NekoAnimInit()
    {
        EquipmentManager.instance.DestroySubAnimator();
        EquipmentManager.instance.SetActiveAnimator(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY,false);
    }

    public void NekoRandomAnimationButton()
    {
        Animator anim = EquipmentManager.instance.galleryAnim.GetComponentInChildren<Animator>();

        //今のアニメーションと被らないようにします
        int nowAnimNumber = Random.Range(0,3);
        // Integer Random.Range excludes its upper bound, giving 0, 1 or 2; drawing again until the
        // value differs from playAnimNumber guarantees a change.
        while(playAnimNumber == nowAnimNumber) {
            nowAnimNumber = Random.Range(0,3);
        }
        playAnimNumber = nowAnimNumber;

        Debug.Log(nowAnimNumber+"的动画");

        // The glide and air-jump flags and the rotation are reset before each pick, so state from
        // the previous animation does not carry into the new one.
        anim.SetBool("IsGlide",false);
        anim.SetBool("IsAirJamp",false);
        Transform trans = anim.transform;
        trans.rotation = Quaternion.identity;

        switch(nowAnimNumber)
        {
            case 0: //走る
                anim.SetBool("IsDead",false);
                anim.Play("Run");
                break;
            case 1: //滑空
                anim.SetBool("IsDead",false);
                anim.SetBool("IsGlide",true);
                anim.Play("Tamanojou@Glide");
                break;
            case 2: //死亡
                anim.SetBool("IsDead",true);
                anim.Play("Tamanojou@Dead");
                break;
        }
    }
}
