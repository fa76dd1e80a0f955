/*
 * Handlers for UI buttons that show or hide a menu object, play a selectable sound effect and
 * optionally show or hide the banner ad. The open variants always activate menuObject. The close
 * variants hide closeObject when one is assigned and menuObject otherwise.
 */
using UnityEngine;

public class ActiveButton : MonoBehaviour
{
	// Token: 0x060001A0 RID: 416 RVA: 0x000076D8 File Offset: 0x000058D8
	public void OpenButton()
	{
		this.PlayButtonSe();
		Debug.Log("开启");
		this.menuObject.SetActive(true);
	}

	// Token: 0x060001A1 RID: 417 RVA: 0x000076FA File Offset: 0x000058FA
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

	// Token: 0x060001A2 RID: 418 RVA: 0x0000774D File Offset: 0x0000594D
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

	// Token: 0x060001A3 RID: 419 RVA: 0x000077D9 File Offset: 0x000059D9
	public void AnimationOn()
	{
		Debug.Log(this.OnAnimetionFlag + "将开启");
		// Sets the parameter named by OnAnimetionFlag to true. AnimationOff sets the parameter
		// named by OffAnimetionFlag to false, so the two names can differ.
		this.cachiAnimator.SetBool(this.OnAnimetionFlag, true);
	}

	// Token: 0x060001A4 RID: 420 RVA: 0x00007803 File Offset: 0x00005A03
	public void AnimationOff()
	{
		Debug.Log(this.OffAnimetionFlag + "将关闭");
		this.cachiAnimator.SetBool(this.OffAnimetionFlag, false);
	}

	// Token: 0x060001A5 RID: 421 RVA: 0x0000782C File Offset: 0x00005A2C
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

	// Token: 0x04000196 RID: 406
	public GameObject menuObject;

	// Token: 0x04000197 RID: 407
	public GameObject closeObject;

	// Token: 0x04000198 RID: 408
	private Animator cachiAnimator;

	// Token: 0x04000199 RID: 409
	public string OnAnimetionFlag;

	// Token: 0x0400019A RID: 410
	public string OffAnimetionFlag;

	// Token: 0x0400019B RID: 411
	[SerializeField]
	private ActiveButton.SE_KIND seKind;

	// Token: 0x020000C9 RID: 201
	private enum SE_KIND
	{
		// Token: 0x040003E1 RID: 993
		DECIDE,
		// Token: 0x040003E2 RID: 994
		DECIDE_2,
		// Token: 0x040003E3 RID: 995
		CHANCEL,
		// Token: 0x040003E4 RID: 996
		NONE
	}
}
