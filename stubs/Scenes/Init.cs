// Init シーンの代役: ゲームのデータを用意するシーン
namespace Scenes
{
    public static class Init
    {
        public static void Scene()
        {
        }
    }
}
