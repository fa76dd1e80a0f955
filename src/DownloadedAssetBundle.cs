/*
 * Pairs a loaded bundle with its number of outstanding users. The manager unloads the bundle and
 * drops the wrapper when this count reaches zero.
 */
using UnityEngine;

// Token: 0x02000004 RID: 4
public class DownloadedAssetBundle
{
	// Token: 0x06000021 RID: 33 RVA: 0x00002C98 File Offset: 0x00000E98
	public DownloadedAssetBundle(AssetBundle assetBundle)
	{
		// Starts at 1 for the download that created it. Each later request for the cached bundle
		// adds one.
		this.assetBundle = assetBundle;
		this.refCount = 1;
	}

	// Token: 0x1700000A RID: 10
	// (get) Token: 0x06000022 RID: 34 RVA: 0x00002AF8 File Offset: 0x00000CF8
	// (set) Token: 0x06000023 RID: 35 RVA: 0x00002B00 File Offset: 0x00000D00
	public AssetBundle assetBundle { get; set; }

	// Token: 0x1700000B RID: 11
	// (get) Token: 0x06000024 RID: 36 RVA: 0x00002B09 File Offset: 0x00000D09
	// (set) Token: 0x06000025 RID: 37 RVA: 0x00002B11 File Offset: 0x00000D11
	public int refCount { get; set; }
}
