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
        }
    }
}
