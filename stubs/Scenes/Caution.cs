// Caution シーンの代役: 最初のシーン. 破棄されないマネージャー達と, 注意書き・バージョン確認・更新案内.
using UnityEngine;
using UnityEngine.EventSystems;
using static Scenes.Build;

namespace Scenes
{
    public static class Caution
    {
        // GameManager の isDebugMode: エディタでインスペクターの印を付ける代わりに, ホストの --debug で決める
        public static bool debugMode;

        public static void Scene()
        {
            Add<GameManager>(Obj("GameManager"), "isDebugMode", debugMode);
            var save = Obj("SaveManager");
            Add<SaveManager>(save);
            Add<Rijndael>(save);
            var fade = Obj("FadeManager");
            Add<FadeManager>(fade);
            Add<EventSystem>(fade);
            Add<ManagerList>(Obj("ManagerList"));
            Add<AssetBundleManager>(Obj("AssetBundleManager"));
            var camera = Add<Camera>(Obj("Main Camera"));
            camera.tag = "MainCamera";
            Add<AspectCamera>(Obj("AspectCamera"), "portrate", true);

            var canvas = Canvas("Canvas");
            var caution = UI("Caution", canvas);
            Text("CautionText", caution, "注意");
            var update = UI("Update", canvas);
            var updateInfo = Add<UpdateInfo>(update, "urlToGooglePlay", "https://www.gamestore.example/library/10723/");
            Text("UpdateText", update, "新しいバージョンがあります");
            Button("QuitButton", update, updateInfo.ApplicationQuit);
            Button("StoreButton", update, updateInfo.OpenStore);
            update.SetActive(false);

            var main = Add<CautionMain>(Obj("CautionMain"), "CautionObj", caution, "UpdateObj", update);
            Set(updateInfo, "cautionMain", main);
            Add<VersionCheck>(Obj("VersionCheck"), "textFileName", "version.txt");
        }

        // Resources/ErrorCanvas: 通信エラーの表示と終了ボタン
        public static Object ErrorCanvas()
        {
            var canvas = Canvas("ErrorCanvas");
            var info = Add<ErrorInfomation>(canvas);
            Text("ErrorText", canvas, "通信エラー");
            Button("QuitButton", canvas, info.Quit);
            return canvas;
        }
    }
}
