// Main シーンの代役のプレゼントとお店の側: プレゼント箱 (一覧, 1 つ受け取るパネル, 全部受け取る), シーンのプレゼント
// (ItemPresenter と機種変更のプレゼント表), ドンヤツ棒・魚・ハートのお店と交換の確認, 通貨パックの購入と値段,
// 広告の動画 (報酬はプレゼント箱へ) とおすすめ (インタースティシャル).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    // ボタンの文字列の引数: Unity のシーンでは onClick の呼び出しが引数を持つ
    public class ButtonArgument : MonoBehaviour
    {
        public UnityEvent<string> call = new UnityEvent<string>();
        public string argument;
        public void Invoke() { call.Invoke(argument); }
    }

    public static partial class Main
    {
        // プレゼント箱: 一覧 (行は 120 ずつ, 見えるのは 3 行) と全部受け取るボタン
        static partial void PresentPanel(GameObject panel)
        {
            var scroll = UI("Scroll", panel);
            Add<RectMask2D>(scroll);
            scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 600f);
            var maker = UI("PresentButtonMaker", UI("Content", scroll));
            var all = Button("AllGetButton", panel, null);
            all.onClick.AddListener(Add<AllGetPresentButton>(all.gameObject).PushButton);
            // 絵は PresentData.CATEGORY の順 (ネコと服は自分の絵)
            var sprites = new Sprite[(int)PresentData.CATEGORY.PRESENT_NO_CATEGORY];
            for (int i = 0; i < sprites.Length; i++) sprites[i] = Sprite.Placeholder("present_" + (PresentData.CATEGORY)i);
            var row = Player.BuildAsset(() =>
            {
                var go = UI("PresentObject");
                go.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 120f);
                Add<PresentObject>(go, "baseImage", Add<Image>(go), "itemImage", Add<Image>(UI("ItemImage", go)),
                    "textMain", Text("Main", go, ""), "textExplain", Text("Explain", go, ""), "textDate", Text("Date", go, ""));
                var get = Button("GetButton", go, null);
                get.onClick.AddListener(Add<GetPresentButton>(get.gameObject).PushButton);
                return go;
            });
            Add<PresentObjectMaker>(maker, "allGetButton", all, "spritePresent", sprites, "baseObject", row);
        }

        static partial void PanelPrefabs(PanelManager panelManager)
        {
            Set(panelManager, "OneGetExplainPrefab", Prefab("OneGetExplainPanel", p =>
            {
                var one = Add<OneGetExplainPanel>(p, "itemImage", Add<Image>(UI("ItemImage", p)), "AmountText", Text("Amount", p, ""));
                CloseAfter(Button("GetButton", p, one.GivePresent));
            }));
            Set(panelManager, "GetDonyatsuPrefab", Prefab("GetDonyatsuPanel", p => Text("Message", p, "ドンヤツ棒がプレゼントに届きました")));
            Set(panelManager, "checkBuyDonyatsuPrefab", Prefab("CheckBuyDonyatsuPanel", p =>
            {
                var check = Add<CheckBuyDonyatsuPanel>(p, "DonyatsuCountText", Text("Count", p, ""), "RequireYenText", Text("Yen", p, ""));
                CloseAfter(Button("BuyButton", p, check.Buy));
            }));

            var packs = Prefab("PurchasePanel", Packs);
            // 交換の確認: 最初の 2 つのテキストがもらう数と払う数
            var checkTrade = Prefab("CheckTradePanel", p =>
            {
                Text("GiveText", p, "");
                Text("RequireText", p, "");
                CloseAfter(Button("OKButton", p, Add<CheckTradePanel>(p).ExecuteTrade));
            });
            var canvas = GameObject.Find("Canvas");
            ShopButton("DonyatsuShopButton", canvas, Prefab("TradeItemPanel", p => Trades(Add<TradeItemPanel>(p), p, checkTrade, packs, "Heart5", "Fish1000", "Guard3", "NekoHoi")));
            ShopButton("FishShopButton", canvas, Prefab("BuyCurrencyPanel", p => FishShop(p, checkTrade, packs)));

            // ハート屋さん: ドンヤツ棒があればシーンのハートの交換, 無ければシーンの購入の画面
            var heartShop = ScenePanel("HeartTradePanel", p => Trades(Add<TradeItemPanel>(p), p, checkTrade, packs, "Heart1", "Heart5"));
            var heartPacks = ScenePanel("HeartPurchasePanel", Packs);
            var heart = Button("HeartShopButton", canvas, null);
            heart.onClick.AddListener(Add<HeartTradeButton>(heart.gameObject, "RequiredDonyatubouNum", 1, "tradePanel", heartShop, "purchasePanel", heartPacks).CheckDonyatubouTrade);

            // 動画: 残りの回数と再生のボタン (再生するとパネルは閉じる)
            var movie = Button("MovieButton", canvas, null);
            movie.onClick.AddListener(Add<OpenPanelButton>(movie.gameObject, "nextMakePanelPrefab", Prefab("MoviePanel", p =>
                Add<MoviePanel>(p, "NowCountText", Text("Count", p, ""), "MovieButton", CloseAfter(AdMovieButton("PlayButton", p))))).CallMakePanel);
            Button("RecommendButton", canvas, canvas.GetComponent<MainMenu>().PushReccomendButton);

            // シーンのプレゼント: チュートリアルの後, Init の PresentDataTable と機種変更の表を一度ずつ送る
            var presenter = Obj("ItemPresenter");
            var table = Add<ChangeModelPresentDataTable>(Obj("ChangeModelPresentDataTable", presenter), "_presentUserIDList", new[] { GameData.PresentUserID },
                "_presentNum", "3000,2", "_presentDate", "20240401", "_presentAddressee", "運営");
            foreach (var c in new[] { PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_IMAGE_TICKET })
                Add<PresentData>(Obj("ChangeModel" + c, table.gameObject), "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_category", c,
                    "_reason", PresentData.REASON.REASON_APOLOGY);
            Add<ItemPresenter>(presenter, "changeModelPresentDataTable", new[] { table });
        }

        // 押した後でパネルを閉じるボタン
        static Button CloseAfter(Button b)
        {
            b.onClick.AddListener(Add<OpenPanelButton>(b.gameObject).CallDestroyPanel);
            return b;
        }

        static void ShopButton(string name, GameObject canvas, GameObject panel)
        {
            var b = Button(name, canvas, null);
            b.onClick.AddListener(Add<OpenPanelButton>(b.gameObject, "nextMakePanelPrefab", panel).CallMakeTradePanel);
        }

        // シーンに置いたパネル: 閉じるボタンで隠れる
        static GameObject ScenePanel(string name, System.Action<GameObject> content)
        {
            var go = UI(name, GameObject.Find("PanelCanvas"));
            content(go);
            Button("CloseButton", go, () => go.SetActive(false));
            go.SetActive(false);
            return go;
        }

        // 広告の動画のボタン (報酬のデータを持つ)
        static Button AdMovieButton(string name, GameObject parent)
        {
            var b = Button(name, parent, null);
            b.onClick.AddListener(Add<MovieButton>(b.gameObject, "rewardData", Add<PresentData>(Obj("RewardData", b.gameObject))).PushSeeAdvertiseMovieButton);
            return b;
        }

        // ドンヤツ棒で買う交換の一覧: 行は交換の名前で, 数のテキストは TradeItemPanel が書く
        static void Trades(TradeItemPanel panel, GameObject p, GameObject checkTrade, GameObject packs, params string[] names)
        {
            var content = UI("Content", Add<RectMask2D>(UI("Scroll", p)).gameObject);
            Set(panel, "productName", names);
            Set(panel, "content", content.transform);
            panel.checkTradePanel = checkTrade;
            panel.purchasePanel = packs;
            foreach (var n in names)
            {
                var row = Button(n, content, null).gameObject;
                var text = UI("Text", row);
                Text("TradeCountText", text, "");
                Text("RequireDonyaText", text, "");
                row.GetComponent<Button>().onClick.AddListener(Add<ButtonArgument>(row, "argument", n).Invoke);
                row.GetComponent<ButtonArgument>().call.AddListener(panel.CheckDonyatsuTrade);
            }
        }

        // 魚のお店: 魚で買う交換 (数はパネルに書いてある), 広告の動画とその残りの回数, ドンヤツ棒を買うボタン
        static void FishShop(GameObject p, GameObject checkTrade, GameObject packs)
        {
            string[][] trades = { new[] { "Donyatsubou1", "× 1", "× 3000" }, new[] { "JumpUp1Fish", "× 1", "× 500" } };
            var names = new string[trades.Length];
            var rows = new GameObject[trades.Length];
            for (int i = 0; i < trades.Length; i++)
            {
                names[i] = trades[i][0];
                rows[i] = UI(names[i], p);
                Text("TradeCountText", rows[i], trades[i][1]);
                Text("RequireFishText", rows[i], trades[i][2]);
            }
            var panel = Add<BuyCurrencyPanel>(p, "productName", names, "productObject", rows, "checkTradePanel", checkTrade,
                "purchasePanel", Prefab("FishShortPanel", s => Text("Message", s, "魚が足りません")), "GetDonyatsuPanelPrefab", packs,
                "movieCountText", Text("MovieCount", p, ""), "ShowMovieButton", AdMovieButton("MovieButton", p));
            foreach (var row in rows)
            {
                var b = Button("TradeButton", row, null);
                b.onClick.AddListener(Add<ButtonArgument>(b.gameObject, "argument", row.name).Invoke);
                b.GetComponent<ButtonArgument>().call.AddListener(panel.CheckFishTrade);
            }
            Button("BuyDonyatsuButton", p, panel.CreateGetDonyatsuPanel);
        }

        // 通貨パック: パックごとの購入ボタンと値段 (価格表が無ければ円の値段のまま)
        static void Packs(GameObject p)
        {
            Text("Message", p, "ドンヤツ棒を買う");
            var labels = new List<Text>();
            var keys = new List<string>();
            foreach (var pack in new CurrencyAssets().purchasableCurrencyPack)
            {
                var b = Button(pack.name, p, null);
                b.onClick.AddListener(Add<PurchaseButton>(b.gameObject, "purchaseKey", pack.name, "donyatsuCount", pack.currencyCount, "requireYen", (int)pack.price).PushButton);
                Text("Count", b.gameObject, "× " + pack.currencyCount);
                labels.Add(Text("Price", b.gameObject, "￥" + pack.price));
                keys.Add(pack.name);
            }
            Add<WelletecPrice>(p, "ll", labels, "kk", keys);
        }
    }
}
