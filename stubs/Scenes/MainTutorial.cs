// Main シーンの代役のチュートリアルの部分: MainSceneManager が持つチュートリアルのパネルのプレハブ (TutorialButton が出す)
// と, チュートリアル中だけある "TutorialCanvas" (読み込むと最初のパネルを出すもの, 右下のボタンの上に重ねたボタン).
// パネルはお知らせのパネルで, 案内の文と, 押すと TutorialButton の次の段に進むボタンを持つ.
// 順: プレゼント → プレゼント箱 → 7 (着せ替えへ) → 3 → 5 → 6_7 (着せ替え, 右下で進む) → 9 (ウチネコの家, 終わり).
using UnityEngine;
using UnityEngine.Events;
using static Scenes.Build;

namespace Scenes
{
    public static partial class Main
    {
        static partial void Tutorial()
        {
            var manager = GameObject.Find("MainSceneManager").GetComponent<MainSceneManager>();
            manager.tutorialPanel7Prefab = TutorialPanel("TutorialPanel7", "次は着せ替え。ネコのボタンから服を着せ替えられるよ", "EquipmentButton",
                (p, t) => Set(t, "setTutorialState", GameManager.TUTORIAL_STATE.EQUIPMENT), t => t.SetTutorialState, t => t.TutorialEquipmentButtonPush);
            manager.tutorialEquipmentPanelPrefab3 = TutorialPanel("TutorialEquipmentPanel3", "服を着ると走るときの力が付くよ。右下のボタンを押してね", null, null);
            manager.tutorialEquipmentPanelPrefab5 = TutorialPanel("TutorialEquipmentPanel5", "服はガシャで手に入るよ。右下のボタンを押してね", null, null);
            manager.tutorialEquipmentPanelPrefab6_7 = TutorialPanel("TutorialEquipmentPanel6_7", "次はウチネコの家。家のボタンを押してね", "NagayaButton", null,
                t => t.PushTutorialNagayaButton);
            manager.tutorialPanel9Prefab = TutorialPanel("TutorialPanel9", "ウチネコの家では自分だけのネコを作れるよ。これでチュートリアルはおしまい！", "EndButton",
                Present(PresentData.CATEGORY.PRESENT_DONYATSU, TutorialButton.DONYATUBOU_PRESENT_NUM), t => t.TutorialEndButton);
            if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) return;

            // チュートリアル中だけ: 読み込むと最初のパネル (プレゼントを送る) を出し, 右下に重ねたボタンが着せ替えの段を進める
            var canvas = Canvas("TutorialCanvas");
            var box = TutorialPanel("TutorialPresentBoxPanel", "プレゼント箱に届いたよ。プレゼントのボタンから受け取れるよ。左上のボタンを押してね",
                "LeftTopButton", null, t => t.TutorialLeftTopButtonPush);
            var first = TutorialPanel("TutorialPresentPanel", "走りきったごほうびをプレゼントするよ！", "SendButton",
                (p, t) => { Present(PresentData.CATEGORY.PRESENT_FISH, 1000)(p, t); Set(t, "tutorialPanelPrefab", box); },
                t => t.SendPresentButton, t => t.DestroyTutorialPanel, t => t.MakeTutorialNorticePanel);
            // Unity's Animator has no AddState method. Its states come from the AnimatorController
            // asset assigned to it.
            Add<Animator>(Add<TutorialButton>(UI("TutorialStart", canvas), "tutorialPanelPrefab", first).gameObject)
                .AddState(null, "TutorialStart", Ev(0.5f, "MakeTutorialNorticePanel"));
            var rightBottom = Button("RightBottomButton", canvas, null);
            rightBottom.onClick.AddListener(Add<TutorialButton>(rightBottom.gameObject).TutorialRightBottomButtonPush);
        }

        // チュートリアルのパネル: 文と TutorialButton (setup で値を入れる) と, 押すと calls を順に呼ぶボタン
        static GameObject TutorialPanel(string name, string message, string button, System.Action<GameObject, TutorialButton> setup,
            params System.Func<TutorialButton, UnityAction>[] calls)
        {
            return Prefab(name, p =>
            {
                Text("Message", p, message);
                var tutorial = Add<TutorialButton>(p);
                if (setup != null) setup(p, tutorial);
                if (button == null) return;
                var b = Button(button, p, null);
                foreach (var c in calls) b.onClick.AddListener(c(tutorial));
            }, false);
        }

        // パネルの TutorialButton が送るプレゼント
        static System.Action<GameObject, TutorialButton> Present(PresentData.CATEGORY category, int num)
        {
            return (p, t) => Set(t, "presentData", Add<PresentData>(p, "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentUserIDList", new uint[0],
                "_category", category, "_reason", PresentData.REASON.REASON_FIRST_PLAY, "_presentNum", num));
        }
    }
}
