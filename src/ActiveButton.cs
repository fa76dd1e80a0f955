/*
 * Handlers for UI buttons that show or hide a menu object, play a selectable sound effect and
 * optionally show or hide the banner ad. The open variants always activate menuObject. The close
 * variants hide closeObject when one is assigned and menuObject otherwise.
 */
using UnityEngine;

public class ActiveButton : MonoBehaviour
{
	public void OpenButton()
	{
		this.PlayButtonSe();
		Debug.Log("开启");
		this.menuObject.SetActive(true);
	}

	public void OpenButton(bool CanBanner)
	{
		this.PlayButtonSe();
		Debug.Log("开启");
		this.menuObject.SetActive(true);
		// Besides opening the menu, this stores the flag on the ad manager as canShowBanner before
		// the banner is shown or hidden.
		if (CanBanner)
		{
			AdfurikunManager.instance.canShowBanner = true;
			AdfurikunManager.instance.ShowBannerAd(0);
			return;
		}
		AdfurikunManager.instance.canShowBanner = false;
		AdfurikunManager.instance.HideBannerAd(0);
	}

	public void CloseButton()
	{
		this.PlayButtonSe();
		Debug.Log("关闭");
		if (this.closeObject == null)
		{
			this.menuObject.SetActive(false);
			return;
		}
		this.closeObject.SetActive(false);
	}

	/// <summary>
	/// Unlike CloseButton(), the sound plays only when menuObject is the object being hidden, and
	/// canShowBanner is not changed here.
	/// </summary>
	public void CloseButton(bool CanBanner)
	{
		Debug.Log("关闭");
		if (this.closeObject == null)
		{
			this.PlayButtonSe();
			this.menuObject.SetActive(false);
		}
		else
		{
			this.closeObject.SetActive(false);
		}
		if (CanBanner)
		{
			AdfurikunManager.instance.ShowBannerAd(0);
			return;
		}
		AdfurikunManager.instance.HideBannerAd(0);
	}

	public void AnimationOn()
	{
		Debug.Log(this.OnAnimetionFlag + "将开启");
		// Sets the parameter named by OnAnimetionFlag to true. AnimationOff sets the parameter
		// named by OffAnimetionFlag to false, so the two names can differ.
		this.cachiAnimator.SetBool(this.OnAnimetionFlag, true);
	}

	public void AnimationOff()
	{
		Debug.Log(this.OffAnimetionFlag + "将关闭");
		this.cachiAnimator.SetBool(this.OffAnimetionFlag, false);
	}

	private void PlayButtonSe()
	{
		// NONE plays nothing. The checks are separate, but only one value can match.
		if (this.seKind == ActiveButton.SE_KIND.DECIDE)
		{
			AudioManager.instance.PlaySE("01_decide_1", false);
		}
		if (this.seKind == ActiveButton.SE_KIND.DECIDE_2)
		{
			AudioManager.instance.PlaySE("02_decide_2", false);
		}
		if (this.seKind == ActiveButton.SE_KIND.CHANCEL)
		{
			AudioManager.instance.PlaySE("03_cancel", false);
		}
	}

	public GameObject menuObject;

	public GameObject closeObject;

	private Animator cachiAnimator;

	public string OnAnimetionFlag;

	public string OffAnimetionFlag;

	[SerializeField]
	private ActiveButton.SE_KIND seKind;

	private enum SE_KIND
	{
		DECIDE,
		DECIDE_2,
		CHANCEL,
		NONE
	}
}
