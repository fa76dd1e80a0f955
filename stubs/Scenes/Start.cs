// Start シーンの代役 (タイトル画面): ゲージ, 読み込み中の表示, バージョン, ボタン, アセットバンドルの
// ダウンロード. 音のマネージャーのプレハブは "music" バンドルの中身.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class Start
    {
        // サーバーからダウンロードするアセットバンドル
        public static readonly string[] Bundles = { "music", "text", "effect", "stageobject", "item", "kyotsu",
            "tama", "miko", "lucy", "tora", "mona", "kanpa", "uti", "una", "titi", "bube", "hoi", "utineko" };

        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var gauge = Add<Image>(UI("Gauge", canvas), "fillAmount", 0f);
            var loading = UI("Loading", canvas);
            Text("LoadingText", loading, "Now Loading...");
            var version = Text("VersionText", canvas, "");
            var start = Add<StartScene>(Obj("StartScene"), "gauge", gauge.transform, "LoadingObject", loading,
                "strMusicAssetBundleName", "music", "VersionText", version);
            Button("StartButton", canvas, start.PushStartButton);
            Button("CacheClearButton", canvas, start.PushCacheClearButton);
            Add<AssetBundleDownloader>(Obj("AssetBundleDownloader"), "downloadAssetBundleList", Bundles);
            Add<TitleSceneManager>(Obj("TitleSceneManager"));
        }

        // BGM (BGM_KIND の順) と SE (SE_KIND の順, その後にスクリプトが名前で鳴らすもの)
        static readonly string[] BgmNames = { "00_main", "01_run_start", "02_run01", "03_run02", "04_result", "05_gohuku01", "06_gohuku02" };
        static readonly string[] SeNames = { "01_decide_1", "02_decide_2", "03_cancel", "04_get_fish", "05_jump", "06_jumper", "07_landing", "08_kawaraban_hit", "09_guard", "10_water_hit",
            "11_wear", "14_knock", "15_open", "count_down", "mew01", "mew02", "mew03", "12_cut_in", "13_cut_in" };

        public static void RegisterAssets()
        {
            // Unity's AssetBundle has no RegisterAsset method. A bundle's contents come from a
            // built bundle file loaded at runtime, not from code registered under a bundle name.
            AssetBundle.RegisterAsset("music", "AudioManager", AudioManagerPrefab);
            AssetBundle.RegisterAsset("music", "SoundChangeManager",
                () => Add<SoundChangeManager>(Obj("SoundChangeManager"), "bgmName", BgmNames, "seNameList", SeNames.Take(10).ToArray()).gameObject);
        }

        static Object AudioManagerPrefab()
        {
            var go = Obj("AudioManager");
            Add<AudioManager>(go);
            Sources(Obj("BGM", go), BgmNames);
            Sources(Obj("SE", go), SeNames);
            return go;
        }

        static void Sources(GameObject group, string[] clips)
        {
            // Unity's AudioClip has no Placeholder method. Clips come from imported audio or from
            // AudioClip.Create.
            foreach (var name in clips)
                Add<AudioSource>(Obj(name, group), "clip", AudioClip.Placeholder(name));
        }
    }
}
