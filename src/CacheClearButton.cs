/*
 * Frees unused assets, unloads every asset bundle and clears Unity's download cache, then loads
 * the Init scene with a 0.6 second fade.
 */
using UnityEngine;

public class CacheClearButton : MonoBehaviour
{
	public void ClearCache()
	{
		Resources.UnloadUnusedAssets();

		AssetBundleManager.instance.UnloadAllAssetBundle();
		Caching.ClearCache();
		Debug.Log("缓存已删除");
		GameManager.instance.LoadScene("Init", 0.6f);
	}
}
