using System;
using UnityEngine;
using Xunit;

public class InitTests
{
    // タイトル画面でダウンロードを待ってスタートボタンを押し, Init に入る
    static Play ToInit(Play play)
    {
        return play.UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Init");
    }

    [Fact]
    public void DataManagersSetUpFromTheirDataAndSavedCounts()
    {
        // 前に遊んだときに保存されたもの
        var play = new Play();
        var save = SaveManager.Instance;
        save.SetInt("Neko[7]", 1);
        save.SetInt("Neko[0]101", 3);
        save.SetInt("Neko[0]301", 4);
        save.SetInt("Item:Glide", 2);
        save.SetInt("OtherItem:ImageTicket", 1);
        Play.SaveOneUtineko(save);
        save.Save();

        play = ToInit(play.Restart()).Run("wait 0.1");
        var neko = NekoDataManager.Instance;
        Assert.True(neko.GetNekoData(NekoData.NekoId.ID_TAMANOJOU).CanUse);
        Assert.True(neko.GetNekoData(NekoData.NekoId.ID_UNAGI).CanUse);
        Assert.False(neko.GetNekoData(NekoData.NekoId.ID_TITIUE).CanUse);

        var equipment = EquipmentDataManager.Instance;
        Assert.Equal(3, equipment.GetEquipmentData("tama101").Count);
        Assert.Equal(1, equipment.GetEquipmentData("tama301").Count);
        Assert.Equal(6, equipment.GetEquipmentDataList(NekoData.NekoId.ID_TAMANOJOU).Count);
        Assert.Equal("tama000", PlayerDataManager.Instance.equipKey);
        Assert.NotNull(equipment.GetNowEquipmentData());

        Assert.Equal(2, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GLIDE).Count);
        Assert.Equal(0, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GUARD).Count);
        Assert.Equal(1, OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET).Count);

        Assert.Equal(1, UtinekoManager.Instance.UtinekoStockCount);
        var cat = UtinekoManager.Instance.GetUtinekoData(0);
        Assert.Equal("こむぎ", cat._name);
        for (int i = 0; i < 4; i++) Assert.Same(UtinekoDataManager.Instance.GetUtinekoSpriteData(Play.UtinekoParts[i]), cat._parts[i]);
        Assert.Equal("mew02", UtinekoDataManager.Instance.GetUtinekoVoiceData(cat._mewSoundFile).VoiceName);
        Assert.Equal("uti000", EquipmentDataManager.Instance.GetNowUtinekoEquipmentData(0).name);
        Assert.DoesNotContain("exception:", play.Output);
        play.Dispose();
    }

    [Fact]
    public void GoesToOpeningFirstThenLoginBonusOncePerDayThenMainWithTheDailyMissions()
    {
        var play = ToInit(new Play()).UntilScene("Opening");

        // チュートリアルを終えた次の起動は, その日の最初なのでログインボーナス
        SaveManager.Instance.SetInt("TutorialState", 1);
        SaveManager.Instance.Save();
        play = ToInit(play.Restart()).UntilScene("LoginBonus");

        // ログインボーナスが今日の日付と今日のミッションを保存した後の起動は Main
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
        var save = SaveManager.Instance;
        for (int i = 0; i < 3; i++)
        {
            save.SetInt("Mission:[" + i + "]MissonID", (i + 1) % 3);
            save.SetInt("Mission:[" + i + "]Difficulty", i);
        }
        save.SetInt("NowMission", 1);
        save.SetInt("DailyDistance", 700);
        save.Save();
        play = ToInit(play.Restart()).UntilScene("Main");
        var mission = DailyMissionManager.instance.GetNowMission();
        Assert.Equal(DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE, mission.requireCategory);
        Assert.Equal(DailyMission.DIFFICULTY.DIFFICULTY_NORMAL, mission.difficulty);
        Assert.Equal(700, DailyMissionManager.instance.runDistance);
        play.Dispose();
    }
}
