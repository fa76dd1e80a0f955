/*
 * Request for the manifest bundle. When its asset load finishes, it stores the loaded
 * AssetBundleManifest on the manager so that ordinary bundle downloads can read hashes and
 * dependencies.
 */
using System;
using UnityEngine;

public class AssetBundleLoadManifestRequest : AssetBundleLoadAssetRequest
{
    public AssetBundleLoadManifestRequest(string bundleName, string assetName, Type type) : base(bundleName, assetName, type)
    {
    }

    public override bool LoadRequest()
    {
        // Unlike the base class, this returns true and keeps polling until the load completes,
        // because the manifest is assigned inside this poll.
        base.LoadRequest();
        if (this.request != null && this.request.isDone)
        {
			AssetBundleManager.instance.assetBundleManifest = base.GetAsset<AssetBundleManifest>();
            if (AssetBundleManager.instance.assetBundleManifest)
            {
                Debug.Log("AssetBundleManifetst读取成功");
            }
            return false;
        }
        return true;
    }
}
