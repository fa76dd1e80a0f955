/*
 * Downloads a configured list of asset bundles through AssetBundleManager, fetching the manifest
 * first when none is loaded. Progress is reported as a fraction of the bundles seen.
 * DownloadAssetBundle starts the Download coroutine. It waits for Unity's cache, then for the
 * manifest, then polls each frame until the manager reports completion, and finally sets
 * isCompletedDownload.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleDownloader : MonoBehaviour {

	// ダウンロードするアセットバンドル達
	[SerializeField]
	private string[] downloadAssetBundleList = null;

	// サーバーのURL
	[SerializeField]
	private string _urlToServer = string.Empty;

    public enum DownloadType
    {
      // サーバー
      Server,
      // 内部データ
      Streaming,
    }

    // ダウン
    private bool[] isDownLoadedAssetBundle;
	private int progressAseetBundleCount = 0;

    [SerializeField]
    DownloadType type;

    public string urlToServer
    {
		get;
		private set;
	}

	public bool isCompletedDownload
	{
		get;
		private set;
	}

	void Awake()
	{
		// Ensures a trailing slash before the platform folder is appended, e.g. "abc" becomes
		// "abc/Android/".
		if(_urlToServer.EndsWith("/") == false)
		{
			_urlToServer += "/";
		}

		_urlToServer += "Android/";

		urlToServer = _urlToServer;
        // urlToServer ends up holding AssetBundleUtility.GetDownloadPath(), and that is the base
        // Download passes to the manager.
        urlToServer = AssetBundleUtility.GetDownloadPath();

        isDownLoadedAssetBundle = new bool[downloadAssetBundleList.Length];
	}

    public float getProgressLoading
    {
        get
        {
            // Bundles marked done in Download divided by the list length; e.g. 3 of 4 gives 0.75.
            return (float)progressAseetBundleCount / (float)downloadAssetBundleList.Length;
        }
    }

    public void DownloadAssetBundle()
	{
		StartCoroutine(Download());
	}

	IEnumerator Download()
	{
		isCompletedDownload = false;

		// ハッシュ化ファイルが有効になるまで待つ
		while(Caching.ready == false)
		{
			yield return null;
		}

		// マニフェストファイルが無い場合はダウンロードする
		if(AssetBundleManager.instance.assetBundleManifest == null)
		{
			Debug.Log("マニフェストファイルをダウンロードします");
			AssetBundleManager.instance.DownloadManifest(urlToServer);

			// マニフェストファイルの取得完了までループ
			while(AssetBundleManager.instance.assetBundleManifest == null)
			{
				yield return null;
			}
		}
		// マニフェストファイルがあるのでアセットバンドルをダウンロード
		Debug.Log("AssetBundle下载开始");
		foreach(string name in downloadAssetBundleList)
		{
            Debug.Log(urlToServer + name + "将下载");
            AssetBundleManager.instance.DownloadAssetBundle(urlToServer, name);
		}
		// ダウンロードが終了するまでループ
		while(AssetBundleManager.instance.isCompletedDownloadAssetBundle == false)
		{
			for (int i = 0; i < isDownLoadedAssetBundle.Length; i++)
			{
				// Each bundle is counted once: the flag stops a bundle already found from raising
				// progressAseetBundleCount again.
				if (isDownLoadedAssetBundle[i] == false)
				{
					string error = string.Empty;
					DownloadedAssetBundle downloadedAsset = AssetBundleManager.instance.GetDownloadedAssetBundle(downloadAssetBundleList[i], out error);
					if (downloadedAsset != null)
					{
						isDownLoadedAssetBundle[i] = true;
						progressAseetBundleCount++;
					}
				}

			}
			yield return null;
		}

		isCompletedDownload = true;
	}
}
