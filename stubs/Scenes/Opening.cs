// Opening シーンの代役: オープニングの絵 (最初の絵に次へのボタン) と, 最後に出るチュートリアルの走りへのボタン.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class Opening
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var pictures = new GameObject[4];
            for (int i = 0; i < pictures.Length; i++)
                pictures[i] = Add<Image>(UI("Picture" + i, canvas), "sprite", Sprite.Placeholder("opening_" + i)).gameObject;
            var opening = Add<OpeningButton>(Obj("OpeningButton"));
            Button("NextButton", pictures[0], opening.NextButtonFirst);
            var start = Button("StartButton", canvas, opening.TutorialRunStart);
            start.onClick.AddListener(Add<MoveSceneButton>(start.gameObject, "fadeTime", 0.6f, "moveSceenName", "TutorialRun").MoveScene);
            Add<OpeningManager>(Obj("OpeningManager"), "_pictures", pictures, "_startButton", start.gameObject);
        }
    }
}
