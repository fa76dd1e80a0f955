// ギャラリー (Gallery) の仕事
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GalleryTests
{
    const string Nekos = "Canvas/NekoScroll/ContentNeko/NekoButtons/", Equips = "Canvas/EquipMask/ContentEquip/EquipButtons/";

    static Button[] Buttons(string parent) { return Obj(parent).GetComponentsInChildren<Button>(); }
    static Animator GalleryNeko() { return EquipmentManager.instance.galleryAnim.GetComponentInChildren<Animator>(); }

    [Fact]
    public void GalleryListsCatsDressesThemShowsDetailsAnimatesAndPages()
    {
        // ミコガミははっぴ (レベル 2) を持つ
        using (var play = Play.ToMain(s => s.SetInt("Neko[1]001", 2)).Run("click Canvas/GalleryButton").UntilScene("Gallery").Run("wait 0.5"))
        {
            // 11 匹: 遊べない 6 匹は押せず, 鍵の絵が重なる
            var nekos = Buttons(Nekos);
            Assert.Equal(11, nekos.Length);
            Assert.Equal(new[] { true, true, true, true, true, false, false, false, false, false, false }, nekos.Select(b => b.interactable));
            Assert.Equal(6, Obj(Nekos).GetComponentsInChildren<Image>().Count(i => i.name == "Imagelock"));
            Assert.Equal("玉之丞", Obj("Canvas/NameText").GetComponent<Text>().text);
            Assert.True(GalleryNeko().isActiveAndEnabled);

            // ミコガミを選ぶ: 名前, プロフィール, 着せ替え (はだかと持っているものだけ着られる), ページの印
            play.Run("click " + Nekos + "NekoButton(Clone)#2");
            Assert.Equal("ミコガミ", Obj("Canvas/NameText").GetComponent<Text>().text);
            Assert.Equal("gallery_profile_miko", Obj("Canvas/NekoProfileImage").GetComponent<Image>().sprite.name);
            Assert.Equal(NekoData.NekoId.ID_MIKOGAMI, PlayerDataManager.Instance.nekoId);
            play.Run("wait 0.1");
            Assert.Equal(new[] { true, true, false, false }, Buttons(Equips).Select(b => b.interactable));
            Assert.Equal(3, Obj("Canvas/ListIconEquip").transform.childCount);

            // はっぴを着る. 1 秒の長押しで詳細 (ギャラリーでは能力の最大値も出る)
            play.Run("click " + Equips + "EquipButton(Clone)#2");
            Assert.Equal("miko001", PlayerDataManager.Instance.equipKey);
            Assert.Equal(Buttons(Equips)[1].transform.localPosition, Obj("Canvas/EquipMask/ContentEquip/CheckFrameE").transform.localPosition);
            play.Run("hold " + Equips + "EquipButton(Clone)#2 0.5", "wait 1");
            Assert.Null(Obj("Canvas/DetailPanel"));
            play.Run("hold " + Equips + "EquipButton(Clone)#2 1.1", "show");
            Assert.Contains("image Canvas/DetailPanel/NekoImage: miko001_run", play.Output);
            Assert.Equal("はっぴ", Obj("Canvas/DetailPanel/EquipNameText").GetComponent<Text>().text);
            Assert.Equal("2", Obj("Canvas/DetailPanel/NowLevelText").GetComponent<Text>().text);
            Assert.Contains("最大値 : 111 ％", Obj("Canvas/DetailPanel/SkillText").GetComponent<Text>().text);
            play.Run("click Canvas/DetailPanel/CloseButton");

            // ネコの動き: 前と違う走る, 滑空, やられを順に
            var seen = new List<string>();
            string last = null;
            for (int i = 0; i < 12; i++)
            {
                play.Run("click Canvas/RandomAnimationButton");
                var state = new[] { "Run", "Tamanojou@Glide", "Tamanojou@Dead" }.Single(n => GalleryNeko().GetCurrentAnimatorStateInfo(0).IsName(n));
                Assert.NotEqual(last, state);
                seen.Add(last = state);
            }
            Assert.Equal(3, seen.Distinct().Count());

            // 着せ替えのページ (2 つずつ) はボタンの上のスワイプでめくる
            play.Run("swipe left", "wait 0.5");
            Assert.Equal(-187.5f, Obj("Canvas/EquipMask/ContentEquip").transform.localPosition.x);
            play.Run("swipe right", "wait 0.5");
            Assert.Equal(-37.5f, Obj("Canvas/EquipMask/ContentEquip").transform.localPosition.x);

            play.Run("click Canvas/BackButton").UntilScene("Main");
            Assert.Null(GalleryNeko());
            // OnGUI が 10 秒ごとにバナーを求める (電話の代役には無い)
            System.Func<int> asked = () => System.Text.RegularExpressions.Regex.Matches(play.Output, "native: bannerData\\(\\)").Count;
            int before = asked();
            play.Run("wait 10.5");
            Assert.True(asked() > before);
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
