// LoginBonus シーンの代役: 7 日分のスタンプカード (日ごとのご褒美は LoginBonusMain の子の PresentData),
// 今日のご褒美の文, 自動で押されるスタンプ (押すと SE が鳴る), Main へのスタートボタン.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class LoginBonus
    {
        // 日ごとのご褒美 (1 日目から)
        static readonly PresentData.CATEGORY[] Rewards = { PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_ITEM_GLIDE,
            PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_HEART, PresentData.CATEGORY.PRESENT_ITEM_GUARD,
            PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_DONYATSU };
        static readonly int[] Nums = { 500, 1, 1000, 3, 1, 2000, 5 };

        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var card = UI("StampCard", canvas);
            for (int i = 0; i < Rewards.Length; i++)
            {
                var day = UI("Day" + (i + 1), card);
                var item = Add<Image>(UI("ItemImage", day)).gameObject;
                var amount = UI("Amount", item);
                Add<PresentAmountRender>(amount, "NumImage", amount, "numberSprite",
                    Digits("+"), "displayBetweenX", 30f);
                Add<Image>(UI("StampImage", day), "sprite", Sprite.Placeholder("login_stamp"));
            }
            var start = Button("StartButton", canvas, null);
            start.interactable = false;
            start.onClick.AddListener(Add<MoveSceneButton>(start.gameObject, "fadeTime", 0.6f, "moveSceenName", "Main").MoveScene);

            // スタンプのボタンと, 押したときの演出 (出るとすぐに SE)
            var effect = Player.BuildAsset(() =>
            {
                var go = UI("StampEffect");
                Add<Stamp>(go);
                Add<Animator>(go).AddState(null, "Stamp", Ev(0.2f, "PlaySE"));
                return go;
            });
            var stampButton = Player.BuildAsset(() => Add<StampButton>(UI("StampButton"), "stampEffectObj", effect).gameObject);
            Add<LoginStampChecker>(card, "SpriteGet", System.Enum.GetNames(typeof(PresentData.CATEGORY)).Select(n => Sprite.Placeholder("present_" + n.ToLower())).ToArray(),
                "StampButtonObj", stampButton, "textGet", Text("TodayText", canvas, ""));

            var main = Obj("LoginBonusMain");
            for (int i = 0; i < Rewards.Length; i++)
                Add<PresentData>(Obj("Day" + (i + 1), main), "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentUserIDList", new uint[0],
                    "_category", Rewards[i], "_reason", PresentData.REASON.REASON_LOGIN_BONUS, "_presentNum", Nums[i]);
            Add<LoginBonusMain>(main, "StartButton", start.gameObject);
        }
    }
}
