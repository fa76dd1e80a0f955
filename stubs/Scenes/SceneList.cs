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
            // Init の行き先
            Player.RegisterScene("Opening", Opening.Scene);
            Player.RegisterScene("LoginBonus", LoginBonus.Scene);
            Player.RegisterScene("Main", Main.Scene);
            Player.RegisterScene("CapsuleToy", CapsuleToy.Scene);
            Player.RegisterScene("CapsuleOpen", CapsuleOpen.Scene);
            Player.RegisterScene("Gallery", Gallery.Scene);
            // Main のボタンの行き先
            FreeRun.Register();
            TutorialRun.Register();
            // フリーランの行き先
            Player.RegisterScene("Result", Result.Scene);
            Player.RegisterScene("ClothShop", ClothShop.Scene);
            Player.RegisterScene("UtinekoMake", UtinekoMake.Scene);
        }
    }
}
