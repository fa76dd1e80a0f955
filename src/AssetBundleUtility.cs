/// <summary>
/// アセットバンドルのサーバーの場所
/// </summary>
public static class AssetBundleUtility
{
    //サーバーのURL (起動時の設定で決まる)
    public static string serverUrl = string.Empty;

    //マニフェスト "Android" のあるフォルダ. 最後は "/"
    public static string GetDownloadPath()
    {
        return (serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/") + "Android/";
    }
}
