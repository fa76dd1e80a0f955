// フリーランのセクションの代役: FreeRun シーンに最初からある長いセクションと, SectionFactory が追加で読み込む
// セクションのシーン (普通 3 つ, 難しい 1 つ, 虹の魚 1 つ, ボーナス 1 つ) と, ボーナスの出入りの床. 位置はセクションの左端からの x と, 高さ y で書く.
// 屋根の上面は y = -2 で, 走る猫の中心は y = -0.92. 穴は普通 2.5, 難しいもので 3 の幅 (ジャンプは約 5.6 進む).
using System.Linq;
using UnityEngine;
using static Scenes.Build;

namespace Scenes
{
    public static class Sections
    {
        public const float RoofTop = -2f;
        // 魚の高さ: 走っていて取れる高さと, ジャンプ (か魚を引き寄せる範囲) で取れる高さ
        const float Low = -1.2f, High = 1f;

        public static readonly string[] Hard = { "SectionHard01" };
        public static readonly string[] Rainbow = { "SectionRainbow01" };
        public static readonly string[] Bonus = { "SectionBonus01" };
        // 普通のセクションの一周 (20 個)
        public static string[] Normal() { return Enumerable.Range(0, 20).Select(i => "Section0" + (i % 3 + 1)).ToArray(); }

        public static void Register()
        {
            Player.RegisterScene("Section01", () =>
            {
                var s = Section("Section01", 24f);
                Roof(s, 0f, 12f); Roof(s, 14.5f, 24f);
                FishRow(s, s, 3f, Low, 5); FishRow(s, s, 12f, High, 3); FishRow(Group(s), s, 18f, Low, 3);
            });
            Player.RegisterScene("Section02", () =>
            {
                var s = Section("Section02", 24f);
                Roof(s, 0f, 11f); Water(s, 11f, 13.5f); Roof(s, 13.5f, 24f);
                Oke(s, 6f); FishRow(s, s, 16f, Low, 5);
            });
            Player.RegisterScene("Section03", () =>
            {
                var s = Section("Section03", 24f);
                Roof(s, 0f, 24f);
                FishRow(s, s, 6f, High, 5); Oke(s, 16f); FishRow(Group(s), s, 19f, Low, 3);
            });
            Player.RegisterScene("SectionHard01", () =>
            {
                var s = Section("SectionHard01", 24f);
                Roof(s, 0f, 8f); Roof(s, 11f, 17f); Water(s, 17f, 19.5f); Roof(s, 19.5f, 24f);
                FishRow(s, s, 8.5f, High, 3); Oke(s, 14f);
                Kawaraban(s, "Kawaraban", global::Kawaraban.KAWARABAN_STATE.FLOWING, 0f, 0f).transform.localPosition = At(s, 22f, Low);
            });
            Player.RegisterScene("SectionRainbow01", () =>
            {
                var s = Section("SectionRainbow01", 24f);
                Roof(s, 0f, 24f);
                FishRow(s, s, 4f, Low, 5); Fish<RainbowFish>(s, s, 14f, Low);
            });
            // ボーナス: 穴も障害物も無く, 魚ばかり
            Player.RegisterScene("SectionBonus01", () =>
            {
                var s = Section("SectionBonus01", 24f);
                Roof(s, 0f, 24f);
                FishRow(s, s, 2f, Low, 8); FishRow(Group(s), s, 8f, High, 8); FishRow(s, s, 14f, Low, 8);
            });
        }

        // 最初のセクション (世界の x = -12 から 48). 猫 (x = -3) の前に, 魚の列 (1 から 5), 魚の群れ (8 から 10),
        // 高い魚の列 (14 から 18), 桶 (21), 穴 (27 から 29.5), 水の穴 (35 から 37.5) が来る
        public static void StartSection()
        {
            var s = Section("StartSection", 60f);
            s.transform.position = new Vector3(18f, 0f);
            Roof(s, 0f, 39f); Roof(s, 41.5f, 47f); Water(s, 47f, 49.5f); Roof(s, 49.5f, 60f);
            FishRow(s, s, 13f, Low, 5); FishRow(Group(s), s, 20f, Low, 3); FishRow(s, s, 26f, High, 5); Oke(s, 33f);
        }

        // ボーナスの出入りで, ホワイトアウトの間に原点に置く床 (猫の後ろから 60 の幅). セクションと同じ速さで流れ, 終わりを出ると消える
        public static GameObject StartFloor(string name)
        {
            return Player.BuildAsset(() =>
            {
                var go = Obj(name);
                go.tag = "StageObject";
                go.layer = FreeRun.GroundLayer;
                Add<Rigidbody2D>(go, "isKinematic", true);
                Add<BoxCollider2D>(go, "size", new Vector2(60f, 4f), "offset", new Vector2(18f, RoofTop - 2f));
                Add<StageObject>(go, "addSpeed", 6f);
                return go;
            });
        }

        // セクション: 幅の分のトリガー (出入り口が見る) を持ち, ステージのスピードで流れる
        internal static GameObject Section(string name, float width)
        {
            var go = Obj(name);
            go.tag = "Section";
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(width, 20f));
            Add<Rigidbody2D>(go, "isKinematic", true);
            Add<StageSection>(go);
            return go;
        }

        // セクションの左端からの x を, セクションの中の位置にする
        internal static Vector3 At(GameObject section, float x, float y)
        {
            return new Vector3(x - section.GetComponent<BoxCollider2D>().size.x / 2f, y);
        }

        internal static void Roof(GameObject s, float from, float to)
        {
            var go = Obj("Roof", s);
            go.layer = FreeRun.GroundLayer;
            go.transform.localPosition = At(s, (from + to) / 2f, RoofTop - 2f);
            Add<BoxCollider2D>(go, "size", new Vector2(to - from, 4f));
        }

        // 穴の底の水 (上面は屋根の 0.8 下)
        internal static void Water(GameObject s, float from, float to)
        {
            var go = Obj("Water", s);
            go.layer = FreeRun.WaterLayer;
            go.transform.localPosition = At(s, (from + to) / 2f, RoofTop - 2.3f);
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(to - from, 3f));
        }

        internal static void Oke(GameObject s, float x)
        {
            var go = Obj("Oke", s);
            go.transform.localPosition = At(s, x, RoofTop + 0.4f);
            // Unity's Sprite has no Placeholder member; there a sprite comes from an imported
            // asset or from Sprite.Create with a texture.
            Add<SpriteRenderer>(go, "sprite", Sprite.Placeholder("oke"));
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.8f, 0.8f));
            Add<Oke>(go);
        }

        // 魚の群れ: 全部取るとボーナス
        static GameObject Group(GameObject s)
        {
            var go = Obj("FishGroup", s);
            Add<FishParent>(go);
            return go;
        }

        internal static void FishRow(GameObject parent, GameObject s, float x, float y, int count)
        {
            for (int i = 0; i < count; i++) Fish<Fish>(parent, s, x + i, y);
        }

        static void Fish<T>(GameObject parent, GameObject s, float x, float y) where T : Fish
        {
            var go = Obj(typeof(T).Name, parent);
            go.tag = "Stage";
            go.transform.localPosition = At(s, x, y);
            Add<SpriteRenderer>(go, "sprite", Sprite.Placeholder(typeof(T) == typeof(RainbowFish) ? "rainbow_fish" : "fish"));
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.5f, 0.5f));
            Add<T>(go);
        }

        // 瓦版 (飛んで来るものとセクションに置くもの)
        public static GameObject Kawaraban(GameObject parent, string name, Kawaraban.KAWARABAN_STATE move, float gravity, float speed)
        {
            var go = Obj(name, parent);
            go.tag = "StageObject";
            Add<SpriteRenderer>(go, "sprite", Sprite.Placeholder("kawaraban"));
            Add<Rigidbody2D>(go, "gravityScale", gravity);
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.6f, 0.6f));
            Add<StageObject>(go, "addSpeed", speed);
            Add<Kawaraban>(go, "moveState", move, "DecreaseAmount", 70f);
            return go;
        }
    }
}
