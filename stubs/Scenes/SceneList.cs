// シーンの代役と Resources の登録
using UnityEngine;

namespace Scenes
{
    public static class SceneList
    {
        public static void RegisterAll()
        {
            Player.RegisterScene("Caution", Caution.Scene);
            Player.RegisterResource("ErrorCanvas", Caution.ErrorCanvas);
            Player.RegisterScene("Start", Start.Scene);
            Start.RegisterAssets();
            Player.RegisterScene("Init", Init.Scene);
            // Init の行き先. 中身はそれぞれの課題で作る
            Player.RegisterScene("Opening", () => { });
            Player.RegisterScene("LoginBonus", () => { });
            Player.RegisterScene("Main", Main.Scene);
            // Main のボタンの行き先. 中身はそれぞれの課題で作る
            foreach (var name in new[] { "FreeRun", "CapsuleToy", "Gallery", "ClothShop", "UtinekoMake" })
                Player.RegisterScene(name, () => { });
        }
    }
}
