/*
 * Keeps a single persistent manager that downloads content bundles over WWW, tracks them by name
 * with a reference count, and feeds queued asset-load requests. Callers first run DownloadManifest
 * and wait for it, because ordinary bundle downloads need the manifest for their cache hash and
 * their dependency list. LoadAssetFromAssetBundleAsync then starts a bundle download plus its
 * dependencies and queues a request. Each frame, Update moves finished or failed WWW entries out
 * of the pending map into the downloaded or error maps, then polls every queued request and drops
 * those that need no more polling. Unloading lowers reference counts and unloads a bundle once its
 * count reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and cleared by DeleteManager, so it is null until a manager exists in
	/// a scene; the load requests read it without a null check.
	/// </summary>
	public static AssetBundleManager instance
	{
		get
		{
			return AssetBundleManager._instance;
		}
	}

	public AssetBundleManifest assetBundleManifest { get; set; }

	/// <summary>
	/// True when no WWW is pending. CheckDownloading removes entries on both success and failure,
	/// so this does not mean success; check isDownloadError as well.
	/// </summary>
	public bool isCompletedDownloadAssetBundle
	{
		get
		{
			return this.downloadingWWWDic.Count == 0;
		}
	}

	/// <summary>
	/// True once every queued request has returned false from LoadRequest and been removed by
	/// CheckLoading.
	/// </summary>
	public bool isCompletedLoadAsset
	{
		get
		{
			return this.inProgressList.Count == 0;
		}
	}

	/// <summary>
	/// Error entries are added in CheckDownloading and removed only when the same bundle is
	/// downloaded again, so this stays true until then.
	/// </summary>
	public bool isDownloadError
	{
		get
		{
			return this.downloadingErrorDic.Count != 0;
		}
	}

	private void Awake()
	{
		// The first instance becomes the singleton and survives scene loads. A later copy destroys
		// its own game object without allocating its maps, so it must not be used.
		if (AssetBundleManager._instance == null)
		{
			AssetBundleManager._instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			this.downloadedAssetBundleDic = new Dictionary<string, DownloadedAssetBundle>();
			this.downloadingWWWDic = new Dictionary<string, WWW>();
			this.downloadingErrorDic = new Dictionary<string, string>();
			this.dependencies = new Dictionary<string, string[]>();
			this.inProgressList = new List<AssetBundleLoadRequestBase>();
			return;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void DeleteManager()
	{
		// Clearing the static reference lets a manager in a later scene become the singleton in
		// its own Awake.
		UnityEngine.Object.Destroy(base.gameObject);
		AssetBundleManager._instance = null;
	}

	public AssetBundleLoadManifestRequest DownloadManifest(string url)
	{
		// The manifest bundle is requested under the fixed name "Android", so url must point at
		// the folder that holds it. The request then loads the asset named AssetBundleManifest
		// from that bundle.
		string manifestBundleName = "Android";
		// Passing true fetches the bundle with a plain WWW and no cache hash, since no manifest
		// exists yet to supply one.
		this.DownloadAssetBundleOrManifest(url, manifestBundleName, true);
		AssetBundleLoadManifestRequest assetBundleLoadManifestRequest = new AssetBundleLoadManifestRequest(manifestBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
		this.inProgressList.Add(assetBundleLoadManifestRequest);
		return assetBundleLoadManifestRequest;
	}

	public AssetBundleLoadRequestBase LoadAssetFromAssetBundleAsync(string url, string assetBundleName, string assetName, Type type)
	{
		AssetBundleLoadRequestBase assetBundleLoadRequestBase = null;
		// The download is started and the request is queued together. The request keeps polling in
		// CheckLoading until its bundle reaches the downloaded map, then starts the async load.
		// Because the returned object is an IEnumerator, a coroutine can yield it.
		this.DownloadAssetBundle(url, assetBundleName);
		assetBundleLoadRequestBase = new AssetBundleLoadAssetRequest(assetBundleName, assetName, type);
		this.inProgressList.Add(assetBundleLoadRequestBase);
		return assetBundleLoadRequestBase;
	}

	public UnityEngine.Object LoadAsset(string assetBundleName, string assetName)
	{
		// Synchronous counterpart. It returns null while the bundle is still downloading or after
		// a recorded error, and it never changes the reference count.
		string error;
		DownloadedAssetBundle downloadedAssetBundle = this.GetDownloadedAssetBundle(assetBundleName, out error);
		if (downloadedAssetBundle == null)
		{
			return null;
		}
		return downloadedAssetBundle.assetBundle.LoadAsset(assetName);
	}

	public DownloadedAssetBundle GetDownloadedAssetBundle(string assetBundleName, out string error)
	{
		//failed WWWインスタンスからエラーを取ってきている
		if (this.downloadingErrorDic.TryGetValue(assetBundleName, out error))
		{
			UnityEngine.Debug.LogError(assetBundleName + " error: " + error);
			return null;
		}
		// A recorded error takes priority over everything else. A bundle still pending returns
		// null, and error is null because the failed TryGetValue sets it to the default.
		DownloadedAssetBundle result = null;
		if (!this.downloadedAssetBundleDic.TryGetValue(assetBundleName, out result))
		{
			return null;
		}
		// Only bundles that went through DownloadDependencies with a non-empty list have an entry
		// here. The loop logs a failed dependency and stops early at the first missing one, and
		// the bundle found above is still what comes back, unless that dependency is still
		// downloading: then null comes back, as for a pending bundle.
		string[] dependencyNames = null;
		if (!this.dependencies.TryGetValue(assetBundleName, out dependencyNames))
		{
			return result;
		}
		foreach (string key in dependencyNames)
		{
			if (this.downloadingErrorDic.TryGetValue(key, out error))
			{
				UnityEngine.Debug.LogError("依存ファイルのダウンロードに失敗しています");
				return result;
			}
			DownloadedAssetBundle downloadedAssetBundle = null;
			this.downloadedAssetBundleDic.TryGetValue(key, out downloadedAssetBundle);
			if (downloadedAssetBundle == null)
			{
				//依存ファイルがダウンロード中なら, まだ読み込ませない
				if (this.downloadingWWWDic.ContainsKey(key))
				{
					return null;
				}
				return result;
			}
		}
		return result;
	}

	private bool DownloadAssetBundleOrManifest(string url, string assetBundleName, bool isDonwloadingAssetBundleManifest)
	{
		// An already-downloaded name only gains a reference and returns true, which makes
		// DownloadAssetBundle skip the dependency pass. A name that is still pending also returns
		// true, but no reference is counted.
		DownloadedAssetBundle downloadedAssetBundle = null;
		this.downloadedAssetBundleDic.TryGetValue(assetBundleName, out downloadedAssetBundle);
		if (downloadedAssetBundle != null)
		{
			UnityEngine.Debug.Log(assetBundleName + "已下载");
			downloadedAssetBundle.refCount++;
			return true;
		}
		if (this.downloadingWWWDic.ContainsKey(assetBundleName))
		{
			return true;
		}
		WWW www = null;
		if (isDonwloadingAssetBundleManifest)
		{
			www = new WWW(url + assetBundleName);
			//failed
			if (!string.IsNullOrEmpty(www.error))
			{
				// On an error present right after construction, an ErrorCanvas prefab is shown and
				// nothing is added to the pending map.
				UnityEngine.Debug.Log(www.error);
				UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
				return false;
			}
		}
		else
		{
			// Without a manifest, nothing is started and true is returned, so the caller also
			// skips dependencies.
			if (this.assetBundleManifest == null)
			{
				UnityEngine.Debug.LogError("マニフェストファイルがダウンロードされていません");
				return true;
			}
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Start to load ",
				assetBundleName,
				" : ",
				this.assetBundleManifest.GetAssetBundleHash(assetBundleName)
			}));
			// The manifest hash keys the local cache, so an unchanged bundle loads from cache and
			// a changed hash triggers a fresh download.
			www = WWW.LoadFromCacheOrDownload(url + assetBundleName, this.assetBundleManifest.GetAssetBundleHash(assetBundleName));
		}
		// A newly pending entry returns false so that the caller goes on to fetch dependencies.
		// CheckDownloading removes the entry again once it settles.
		//ダウンロードし直すので前回の失敗の記録は消す
		this.downloadingErrorDic.Remove(assetBundleName);
		this.downloadingWWWDic.Add(assetBundleName, www);
		return false;
	}

	public void DownloadAssetBundle(string url, string assetBundleName)
	{
		// False means a new download was started, so its dependencies are fetched too. True
		// (already loaded, already pending or no manifest) skips them.
		if (!this.DownloadAssetBundleOrManifest(url, assetBundleName, false))
		{
			this.DownloadDependencies(url, assetBundleName);
		}
	}

	private void DownloadDependencies(string url, string assetBundleName)
	{
		if (this.assetBundleManifest == null)
		{
			UnityEngine.Debug.LogError("マニフェストファイルがダウンロードされていません");
			return;
		}
		// GetAllDependencies returns direct and indirect dependencies, so a single pass starts
		// everything the bundle needs. The Add below throws if the name already has a dependency
		// entry, and entries are removed only by UnloadDependencies.
		string[] allDependencies = this.assetBundleManifest.GetAllDependencies(assetBundleName);
		if (allDependencies.Length == 0)
		{
			UnityEngine.Debug.Log("依存ファイルはありません");
			return;
		}
		//依存関係を登録 破棄する時のためにString[]で持つ
		this.dependencies.Add(assetBundleName, allDependencies);
		//依存ファイルをダウンロードする
		for (int i = 0; i < allDependencies.Length; i++)
		{
			// Each dependency takes the same path, so a dependency that is already loaded gains
			// one reference per dependent bundle. UnloadDependencies releases one per dependent in
			// the same way.
			this.DownloadAssetBundleOrManifest(url, allDependencies[i], false);
		}
	}

	private void UnloadAssetBundle(string assetBundleName)
	{
		string error = string.Empty;
		//ここでアンロード
		DownloadedAssetBundle downloadedAssetBundle = this.GetDownloadedAssetBundle(assetBundleName, out error);
		// Because this goes through GetDownloadedAssetBundle, a bundle that is pending or has a
		// recorded error is only logged and left alone.
		if (downloadedAssetBundle == null)
		{
			UnityEngine.Debug.Log(assetBundleName + "还未被下载");
			return;
		}
		// Example: a bundle downloaded once (count 1) and requested again (count 2) is unloaded
		// only on the second release. Unload(false) frees the bundle but leaves assets already
		// loaded from it in memory.
		downloadedAssetBundle.refCount--;
		if (downloadedAssetBundle.refCount == 0)
		{
			UnityEngine.Debug.Log(assetBundleName + "将下载");
			downloadedAssetBundle.assetBundle.Unload(false);
			this.downloadedAssetBundleDic.Remove(assetBundleName);
		}
	}

	public void UnloadAllAssetBundle()
	{
		List<string> ownerNames = new List<string>();
		// The keys are copied first, because entries are removed inside the loop and a dictionary
		// cannot change while it is being enumerated.
		List<string> bundleNames = new List<string>(this.downloadedAssetBundleDic.Keys);
		foreach (string bundleName in bundleNames)
		{
			DownloadedAssetBundle downloadedAssetBundle = this.downloadedAssetBundleDic[bundleName];
			downloadedAssetBundle.refCount--;
			if (downloadedAssetBundle.refCount == 0)
			{
				UnityEngine.Debug.Log(bundleName + "将下载");
				downloadedAssetBundle.assetBundle.Unload(false);
				this.downloadedAssetBundleDic.Remove(bundleName);
			}
		}
		// Owner names are collected into a separate list, because UnloadDependencies removes
		// entries from this dictionary during the next loop.
		foreach (KeyValuePair<string, string[]> keyValuePair in this.dependencies)
		{
			ownerNames.Add(keyValuePair.Key);
		}
		foreach (string assetBundleName in ownerNames)
		{
			this.UnloadAssetBundleAndDependence(assetBundleName);
		}
	}

	public void UnloadAssetBundleAndDependence(string assetBundleName)
	{
		// Releases one reference on the bundle. Once the bundle itself is unloaded, it releases one
		// on each of its listed dependencies too, then drops its dependency list.
		this.UnloadAssetBundle(assetBundleName);
		//まだ使われている間は依存ファイルも残す
		if (!this.downloadedAssetBundleDic.ContainsKey(assetBundleName))
		{
			this.UnloadDependencies(assetBundleName);
		}
	}

	private void UnloadDependencies(string assetBundleName)
	{
		string[] dependencyNames = null;
		if (!this.dependencies.TryGetValue(assetBundleName, out dependencyNames))
		{
			return;
		}
		foreach (string dependencyName in dependencyNames)
		{
			this.UnloadAssetBundle(dependencyName);
		}
		// With the entry gone, a later call for the same name releases only the bundle itself, not
		// its dependencies again.
		this.dependencies.Remove(assetBundleName);
	}

	private void Update()
	{
		//ダウンロード状態確認
		this.CheckDownloading();
		// Downloads are settled before requests are polled, so a request can start its asset load
		// in the same frame its bundle finishes.
		this.CheckLoading();
	}

	private void CheckDownloading()
	{
		// Settled keys are collected here and removed after the loop, because the dictionary
		// cannot change while it is being enumerated.
		List<string> settledKeys = new List<string>();
		foreach (KeyValuePair<string, WWW> keyValuePair in this.downloadingWWWDic)
		{	//assetbundleのwww
			WWW www = keyValuePair.Value;
			if (!string.IsNullOrEmpty(www.error))
			{
				UnityEngine.Debug.LogError(www.url + "下载失败");
				UnityEngine.Debug.LogError("error : " + www.error);
				UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
				this.downloadingErrorDic.Add(keyValuePair.Key, www.error);
				settledKeys.Add(keyValuePair.Key);
			}
			else if (www.isDone)
			{
				UnityEngine.Debug.Log(www.url + "下载成功");
				// The wrapper starts with a count of 1, which stands for the download that created
				// it.
				DownloadedAssetBundle downloadedAssetBundle = new DownloadedAssetBundle(www.assetBundle);
				this.downloadedAssetBundleDic.Add(keyValuePair.Key, downloadedAssetBundle);
				settledKeys.Add(keyValuePair.Key);
			}
		}
		foreach (string key in settledKeys)
		{	
			WWW www = this.downloadingWWWDic[key];
			this.downloadingWWWDic.Remove(key);
			// Each settled WWW is disposed once it leaves the pending map.
			www.Dispose();
		}
	}

	private void CheckLoading()
	{
		List<int> finishedIndices = new List<int>();
		if (this.progressListMax < this.inProgressList.Count)
		{
			this.progressListMax = this.inProgressList.Count;
		}
		// LoadRequest returning false means the request needs no more polling, so its index is
		// marked for removal.
		for (int i = 0; i < this.inProgressList.Count; i++)
		{
			if (!this.inProgressList[i].LoadRequest())
			{
				finishedIndices.Add(i);
			}
		}
		// Indices are removed from the highest down so that earlier removals don't shift later
		// ones. Example: marked indices 1 and 3 are removed as 3, then 1.
		for (int j = finishedIndices.Count - 1; j >= 0; j--)
		{
			this.inProgressList.RemoveAt(finishedIndices[j]);
		}
	}

	public bool IsDownloaded(string bundleName)
	{
		string error;
		// True only when the bundle is cached and has no recorded error; a pending download counts
		// as not downloaded.
		return !(this.GetDownloadedAssetBundle(bundleName, out error) == null);
	}

	private static AssetBundleManager _instance = null;

	private Dictionary<string, DownloadedAssetBundle> downloadedAssetBundleDic;

	private Dictionary<string, WWW> downloadingWWWDic;

	private Dictionary<string, string> downloadingErrorDic;

	private Dictionary<string, string[]> dependencies;

	private List<AssetBundleLoadRequestBase> inProgressList;

	private int progressListMax;

	private int downloadingWWWMax;
}
