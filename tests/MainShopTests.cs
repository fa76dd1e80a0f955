/*
 * xUnit tests for the Main scene's cat list, outfit list, run items and run start, driven through
 * Play. Buttons are found by their full hierarchy path plus a 1-based position, the same path#n
 * form the click commands use. Each test seeds fish, items, owned outfits or worn outfits through
 * ToMain's callback or PlayerPrefs. Each then checks interactable and enabled flags, sprite names,
 * saved keys and values held by RunReadyManager, EquipmentManager and the other managers. The item
 * test also walks between cats to show that an item covered by the worn outfit's skill is dropped
 * again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainShopTests
{
    const string NekoButtons = "Canvas/NekoPanel/NekoScroll/ContentNeko/NekoButtonMaker/NekoButton(Clone)";
    const string EquipButtons = "Canvas/EquipmentPanel/EquipScroll/ContentEquip/EquipButtonMaker/EquipButton(Clone)";
    const string ItemButtons = "Canvas/ItemPanel/ItemButtonMaker/ItemButton(Clone)";

    // ホストの "パス#n" と同じ: そのパスの n 番目のボタン
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
    /// <summary>
    /// Keeps every Button whose full path equals path and returns the nth one (n is 1-based). It
    /// throws if fewer than n match, and the order is whatever FindObjectsOfType returns.
    /// </summary>
    static Button ButtonAt(string path, int n)
    {
        return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => PathOf(b.transform) == path).ElementAt(n - 1);
    }

    [Fact]
    public void CatListShowsLockedCatsPagesAndPicksACat()
    {
        // Neko[7] = 1 unlocks the cat behind button 7 in addition to the default ones.
        using (var play = Play.ToMain(s => s.SetInt("Neko[7]", 1)))
        {
            // 一覧: 遊べる 10 匹と "近日公開". 0〜4 と 7 (ウナギ) が解放, 残りは押せない
            Assert.Equal(11, UnityEngine.Object.FindObjectsOfType<NekoButton>().Length);
            Assert.True(ButtonAt(NekoButtons, 2).interactable);
            Assert.True(ButtonAt(NekoButtons, 7).interactable);
            Assert.False(ButtonAt(NekoButtons, 8).interactable);
            // The selected cat's button uses the "_on" sprite.
            Assert.Equal("neko_button_tama_on", ButtonAt(NekoButtons, 1).GetComponent<Image>().sprite.name);

            // 矢印で次のページ (5 匹ずつ)
            play.Run("click Canvas/NekoPanel/NekoArrows/NextButton", "wait 0.5", "show");
            // "show" dumps the scene into Output; cutting at the last "scene: Main" keeps only
            // this dump.
            var shown = play.Output.Substring(play.Output.LastIndexOf("scene: Main"));
            Assert.Contains(NekoButtons + "#7: neko_button_una", shown);
            // Five cats per page: button 7 is on the second page and button 2 is not listed there.
            Assert.DoesNotContain(NekoButtons + "#2:", shown);

            // ネコを選ぶと保存され, 着せ替えの画面になり, プロフィールが替わる
            play.Run("click " + NekoButtons + "#7");
            // Selecting saves the cat to PlayerDataManager and switches to the outfit state.
            Assert.Equal(NekoData.NekoId.ID_UNAGI, PlayerDataManager.Instance.nekoId);
            Assert.IsType<NMainScene.SelectEquipmentState>(Play.Find<MainSceneManager>()._nowState);
            Assert.Equal("ウナギ", Text("Canvas/NekoPanel/NekoProfile/Name"));
            Assert.Equal("neko_button_una_on", ButtonAt(NekoButtons, 7).GetComponent<Image>().sprite.name);
            // The "_on" sprite moves from the old cat's button to the new one.
            Assert.Equal("neko_button_tama", ButtonAt(NekoButtons, 1).GetComponent<Image>().sprite.name);
            Assert.Equal("una000_run", GameObject.Find("Canvas/EquipmentPanel/DetailPanel/Neko").GetComponent<Image>().sprite.name);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void OutfitsListOwnedLockedAndComingSoonAndWearingOneIsSaved()
    {
        using (var play = Play.ToMain(s => s.SetInt("Neko[0]101", 3), null, true))
        {
            // Without "#n" the click takes the first cat button.
            play.Run("click " + NekoButtons);
            // はだか (いつでも), 持っている 101, 持っていない 001 と 201 (鍵), 次のページに 301, NPC の 499 と近日公開
            Assert.True(ButtonAt(EquipButtons, 1).interactable);
            Assert.False(ButtonAt(EquipButtons, 2).interactable);
            Assert.True(ButtonAt(EquipButtons, 3).interactable);
            Assert.False(ButtonAt(EquipButtons, 4).interactable);
            // The locked outfit carries an Unknown marker child.
            Assert.NotNull(ButtonAt(EquipButtons, 4).transform.Find("Unknown(Clone)"));
            // Count 0 means tama201 is not owned.
            Assert.Equal(0, EquipmentDataManager.Instance.GetEquipmentData("tama201").Count);
            play.Run("click Canvas/EquipmentPanel/EquipArrows/NextButton", "wait 0.5");
            Assert.False(ButtonAt(EquipButtons, 2).interactable);
            Assert.Equal("equip_comingsoon", ButtonAt(EquipButtons, 3).GetComponent<Image>().sprite.name);
            play.Run("click Canvas/EquipmentPanel/EquipArrows/BackButton", "wait 0.5");

            // 詳しい説明: レベル n/最大と, 能力とスキルの部品から
            Assert.False(GameObject.Find("FooterCanvas/RightBottomBigButton").GetComponent<Button>().interactable);
            play.Run("click " + EquipButtons + "#3");
            Assert.Equal("3", Text("Canvas/EquipmentPanel/DetailPanel/Level"));
            // Level 3 of a maximum of 5.
            Assert.Equal("/  5", Text("Canvas/EquipmentPanel/DetailPanel/MaxLevel"));
            var skill = Text("Canvas/EquipmentPanel/DetailPanel/Skill");
            Assert.Contains("能力： 跳跃力提升", skill);
            // Splitting on the ability prefix yields two entries, so the skill text has two
            // ability lines.
            Assert.Equal(2, skill.Split(new[] { "能力： " }, StringSplitOptions.RemoveEmptyEntries).Length);

            // 着替える: 保存と SE, 次にホームのネコが出るときはその服
            play.Run("click FooterCanvas/RightBottomBigButton");
            Assert.Contains("sound: 11_wear", play.Output);
            Assert.Equal("tama101", PlayerPrefs.GetString("Equip0"));
            // Once worn, the big button turns off again.
            Assert.False(GameObject.Find("FooterCanvas/RightBottomBigButton").GetComponent<Button>().interactable);
            GameManager.instance.LoadScene("Main", 0.3f);
            play.Run("wait 1");
            // After a reload the home cat's Animator controller follows the saved outfit.
            Assert.Equal("tama101_main", GameObject.Find("Canvas/MainNeko").GetComponent<Animator>().runtimeAnimatorController.name);

            // 次のページ (近日公開のボタンがある) で選び, 選び直す: 選んだ服だけが押せなくなる
            const string debug = "PanelCanvas/DebugPanel(Clone)/";
            // The debug panel's SetEquipmentButton is used before reopening the outfit list. On
            // page two the test clicks button 1, button 2, then button 1 again.
            play.Run("click Canvas/MenuButton", "wait 1", "click MenuCanvas/EtcMenu/DebugButton", "wait 1", "click " + debug + "SetEquipmentButton", "click " + debug + "CloseButton",
                "click MenuCanvas/EtcMenu/CloseButton", "wait 1", "click " + NekoButtons, "click Canvas/EquipmentPanel/EquipArrows/NextButton", "wait 0.5",
                "click " + EquipButtons, "click " + EquipButtons + "#2", "click " + EquipButtons);
            Assert.Equal("gallery_bt_on", ButtonAt(EquipButtons, 1).GetComponent<Image>().sprite.name);
            // The selected outfit's button gets the "on" sprite and is disabled; the previous
            // choice is usable again.
            Assert.False(ButtonAt(EquipButtons, 1).enabled);
            Assert.True(ButtonAt(EquipButtons, 2).enabled && ButtonAt(EquipButtons, 2).interactable);
            play.Run("click FooterCanvas/RightBottomBigButton");
            // Button 1 on page two is tama301, now saved as worn.
            Assert.Equal("tama301", PlayerPrefs.GetString("Equip0"));
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void ItemsArePickedBoughtWithFishCancelledAndGreyedBySkill()
    {
        // Outfit tama101 is written straight to PlayerPrefs as worn and marked owned.
        using (var play = Play.ToMain(s => { s.SetInt("fish", 1000); s.SetInt("Item:Glide", 2); PlayerPrefs.SetString("Equip0", "tama101"); s.SetInt("Neko[0]101", 1); }))
        {
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3");
            // ジャンプ力は着ている服のスキルにあるので押せない
            Assert.False(ButtonAt(ItemButtons, 1).interactable);
            Assert.NotNull(ButtonAt(ItemButtons, 1).transform.Find("ImageYet"));

            // 持っているアイテムを使う
            play.Run("click " + ItemButtons + "#3", "wait 0.1");
            Assert.Equal(1, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GLIDE).Count);
            Assert.True(RunReadyManager.Instance.GetItemUse((int)ItemData.ITEM_KIND.ITEM_GLIDE));
            // 持っていないアイテムは魚で買う: ゲージは払う分を引いて見せる
            play.Run("click " + ItemButtons + "#2", "wait 0.1");
            // Item 2 costs 500 fish; the gauge shows 1000 − 500 = 500.
            Assert.Equal(500, RunReadyManager.Instance.totalItemPrice);
            Assert.Equal("500", Text("Canvas/FishGauge/Text"));
            // 取り消すと戻る
            play.Run("click " + ItemButtons + "#2", "click " + ItemButtons + "#3", "wait 0.1");
            Assert.Equal(0, RunReadyManager.Instance.totalItemPrice);
            Assert.Equal(2, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GLIDE).Count);
            Assert.False(RunReadyManager.Instance.GetItemUse((int)ItemData.ITEM_KIND.ITEM_GLIDE));
            Assert.Contains("sound: 03_cancel", play.Output);
            // 払えない分は断られる
            play.Run("click " + ItemButtons + "#2", "click " + ItemButtons + "#7", "wait 0.1");
            Assert.Equal(500, RunReadyManager.Instance.totalItemPrice);
            Assert.NotNull(GameObject.Find("NoticeCanvas/FishEmptyPanel(Clone)"));

            // 服にスキルの無いミコガミでジャンプ力を選び, スキルのある服の玉之丞に戻ってパネルを開くと, アイテムは戻る
            play.Run("click FooterCanvas/LeftTopButton", "click FooterCanvas/LeftTopButton", "wait 0.3", "click " + NekoButtons + "#2", "wait 0.3",
                "click FooterCanvas/LeftTopButton", "wait 0.3", "click " + ItemButtons + "#1", "wait 0.1");
            Assert.Equal(800, RunReadyManager.Instance.totalItemPrice);
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3", "click " + NekoButtons, "wait 0.3", "click FooterCanvas/LeftTopButton", "wait 0.3");
            // Back on cat 1, whose outfit has the jump skill, the jump item is dropped and the
            // total falls to 500.
            Assert.Equal(500, RunReadyManager.Instance.totalItemPrice);
            Assert.False(ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_JUMP_UP).IsUse);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void StartingARunNeedsAHeartAndPaysForTheItems()
    {
        // Zero hearts, so the first start attempt must fail.
        using (var play = Play.ToMain(s => { s.SetInt("fish", 1000); s.SetInt("Item:Glide", 2); s.SetInt("StaminaCount", 0); }))
        {
            // Chooses jump (bought with fish) and glide (owned); the default outfit has no jump
            // skill here.
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3", "click " + ItemButtons + "#1", "click " + ItemButtons + "#3");
            play.Run("click Canvas/ItemPanel/StartButton", "wait 1");
            Assert.NotNull(GameObject.Find("NoticeCanvas/HeartEmptyPanel(Clone)"));
            // RunButton with no hearts also stays in Main.
            play.Run("click NoticeCanvas/HeartEmptyPanel(Clone)/CloseButton", "click Canvas/RunButton", "wait 1");
            Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            StaminaManager.instance.AddStamina(2);
            // The run parameters gain the chosen items' skills but not triple jump.
            play.Run("click Canvas/ItemPanel/StartButton");
            var param = EquipmentManager.instance.NekoParam;
            Assert.True(param.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_JUMP_POWER));
            Assert.True(param.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_GLIDE));
            Assert.False(param.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_TRIPLE_JUMP));
            // Starting pays 1000 − 300 = 700 fish, one heart (2 → 1) and one glide (2 → 1).
            Assert.Equal(700, FishManager.Instance.fishCount);
            Assert.Equal(1, StaminaManager.instance.staminaCount);
            Assert.Equal(1, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GLIDE).Count);
            Assert.Contains("sound: 01_run_start", play.Output);
            Assert.Equal(GameManager.RETURN_MAIN_MODE.MAIN, GameManager.instance.returnMainMode);
            // The run scene loads only after these checks; the item choice is still held there.
            play.UntilScene("FreeRun");
            // 走り終わるまで使うアイテムを覚えている
            Assert.True(RunReadyManager.Instance.GetItemUse((int)ItemData.ITEM_KIND.ITEM_JUMP_UP));
        }
        // A fresh save starts a run from RunButton with no items, leaving four hearts.
        using (var play = Play.ToMain())
        {
            play.Run("click Canvas/RunButton").UntilScene("FreeRun");
            Assert.Equal(4, StaminaManager.instance.staminaCount);
        }
    }
}
