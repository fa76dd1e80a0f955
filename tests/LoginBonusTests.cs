using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginBonusTests
{
    // 前の日まで 6 日続けて来た人の, その日最初の起動
    [Fact]
    public void SeventhDayStampsItsRewardResetsTheDayAndStartGoesToMain()
    {
        var play = new Play();
        var save = SaveManager.Instance;
        save.SetInt("TutorialState", 1);
        save.SetInt(PlayerDataManager.COUNT_CONTINUE_LOGIN, 6);
        save.SetInt("CountPlayMovie", 4, false);
        save.SetInt("DailyDistance", 700);
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-1).ToString());
        save.Save();
        using (play = play.Restart().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("LoginBonus").Run("wait 0.5"))
        {
            Assert.Equal("今天「" + PresentStock.instance.GetPresentList().Last().GetPresentCategoryText() + "」到手了!", GameObject.Find("Canvas/TodayText").GetComponent<Text>().text);
            var today = PresentStock.instance.GetPresentList().Last();
            Assert.Equal(PresentData.CATEGORY.PRESENT_DONYATSU, today.category);
            Assert.Equal(PresentData.REASON.REASON_LOGIN_BONUS, today.reason);
            // 1〜6 日目は押してあり, 7 日目は今日押される
            Assert.NotNull(GameObject.Find("Canvas/StampCard/Day6/StampImage"));
            Assert.Null(GameObject.Find("Canvas/StampCard/Day7/StampImage"));
            // 7 日目の次は 1 日目から. 動画の回数と今日のミッションも新しくなる
            Assert.Equal(0, PlayerDataManager.Instance.countContinueLogin);
            Assert.Equal(0, AdvertisementMovieManager.instance.countPlayMovie);
            Assert.Equal(0, DailyMissionManager.instance.runDistance);
            Assert.NotNull(DailyMissionManager.instance.GetTodayMission(2));
            Assert.False(GameObject.Find("Canvas/StartButton").GetComponent<Button>().interactable);

            // 判子が押されてから StartWaitTime 待って Start が押せる
            play.Run("wait 0.9");
            Assert.Contains("sound: 07_landing", play.Output);
            Assert.False(GameObject.Find("Canvas/StartButton").GetComponent<Button>().interactable);
            play.Run("wait 1");
            Assert.True(GameObject.Find("Canvas/StartButton").GetComponent<Button>().interactable);
            play.Run("click Canvas/StartButton").UntilScene("Main");

            // その日の 2 回目の起動はログインボーナスを飛ばす
            using (var again = play.Restart().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Main"))
                Assert.DoesNotContain("scene: LoginBonus", again.Output);
        }
    }
}
