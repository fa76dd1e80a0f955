/*
 * Queued request that waits for its bundle to appear in the manager, then loads one named asset of
 * the given type asynchronously. The manager polls LoadRequest each frame, while callers use
 * IsDone and GetAsset or yield the request in a coroutine.
 */
using System;
using UnityEngine;

// Token: 0x02000005 RID: 5
public class AssetBundleLoadAssetRequest : AssetBundleLoadRequestBase
{
	// Token: 0x06000026 RID: 38 RVA: 0x00002B1A File Offset: 0x00000D1A
	public AssetBundleLoadAssetRequest(string bundleName, string assetName, Type type)
	{
		this.bundleName = bundleName;
		this.assetName = assetName;
		this.type = type;
	}

	// Token: 0x06000027 RID: 39 RVA: 0x00002B37 File Offset: 0x00000D37
	public override T GetAsset<T>()
	{
		// Returns the default until the async load finishes. The as-cast also gives null when the
		// loaded asset is not of type T.
		if (this.request != null && this.request.isDone)
		{
			return this.request.asset as T;
		}
		return default(T);
	}

	// Token: 0x06000028 RID: 40 RVA: 0x00002B64 File Offset: 0x00000D64
	public override bool LoadRequest()
	{
		// Returning false removes the request from the manager's queue, which happens once the
		// async load has started. True keeps it polling while the bundle is missing.
		if (this.request != null)
		{
			return false;
		}
		// The out argument stores any recorded download error, which IsDone then reports.
		DownloadedAssetBundle downloadedAssetBundle = AssetBundleManager.instance.GetDownloadedAssetBundle(this.bundleName, out this.downloadError);
		if (downloadedAssetBundle != null)
		{
			this.request = downloadedAssetBundle.assetBundle.LoadAssetAsync(this.assetName, this.type);
			return false;
		}
		return true;
	}

	// Token: 0x06000029 RID: 41 RVA: 0x00002BBD File Offset: 0x00000DBD
	public override bool IsDone()
	{
		// A failed download counts as done, so a coroutine waiting on this request stops instead
		// of waiting with no load ever started.
		if (this.request == null && !string.IsNullOrEmpty(this.downloadError))
		{
			UnityEngine.Debug.LogError("downloadError" + this.downloadError);
			return true;
		}
		return this.request != null && this.request.isDone;
	}

	// Token: 0x0400000B RID: 11
	protected string bundleName = string.Empty;

	// Token: 0x0400000C RID: 12
	protected string assetName = string.Empty;

	// Token: 0x0400000D RID: 13
	protected AssetBundleRequest request;

	// Token: 0x0400000E RID: 14
	protected string downloadError = string.Empty;

	// Token: 0x0400000F RID: 15
	protected Type type;
}
