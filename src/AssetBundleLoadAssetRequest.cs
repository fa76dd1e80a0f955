/*
 * Queued request that waits for its bundle to appear in the manager, then loads one named asset of
 * the given type asynchronously. The manager polls LoadRequest each frame, while callers use
 * IsDone and GetAsset or yield the request in a coroutine.
 */
using System;
using UnityEngine;

public class AssetBundleLoadAssetRequest : AssetBundleLoadRequestBase
{
	public AssetBundleLoadAssetRequest(string bundleName, string assetName, Type type)
	{
		this.bundleName = bundleName;
		this.assetName = assetName;
		this.type = type;
	}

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

	protected string bundleName = string.Empty;

	protected string assetName = string.Empty;

	protected AssetBundleRequest request;

	protected string downloadError = string.Empty;

	protected Type type;
}
