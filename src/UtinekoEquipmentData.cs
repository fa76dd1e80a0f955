/*
 * Equipment data whose run and main-scene animators are loaded from its asset bundle under two
 * fixed asset names.
 */
using UnityEngine;

public class UtinekoEquipmentData : EquipmentData 
{
	private const string UTINEKO_ANIM_MAIN = "utinekoMain";
	private const string UTINEKO_ANIM_RUN = "utinekoRunGame";

	public override AnimatorOverrideController GetAnimatorRun()
	{
		// An empty bundle name returns null, so callers must handle a missing animator.
		if (loadAssetBundleName != string.Empty)
		{
			return (AnimatorOverrideController)AssetBundleManager.instance.LoadAsset(loadAssetBundleName, UTINEKO_ANIM_RUN);
		}
		else
		{
			return null;
		}
	}

	public override AnimatorOverrideController GetMainSceneAnimator()
	{
		if (loadAssetBundleName != string.Empty)
		{
			return (AnimatorOverrideController)AssetBundleManager.instance.LoadAsset(loadAssetBundleName, UTINEKO_ANIM_MAIN);
		}
		else
		{
			return null;
		}
	}
}
