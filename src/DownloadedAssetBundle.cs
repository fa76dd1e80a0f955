/*
 * Pairs a loaded bundle with its number of outstanding users. The manager unloads the bundle and
 * drops the wrapper when this count reaches zero.
 */
using UnityEngine;

public class DownloadedAssetBundle
{
	public DownloadedAssetBundle(AssetBundle assetBundle)
	{
		// Starts at 1 for the download that created it. Each later request for the cached bundle
		// adds one.
		this.assetBundle = assetBundle;
		this.refCount = 1;
	}

	public AssetBundle assetBundle { get; set; }

	public int refCount { get; set; }
}
