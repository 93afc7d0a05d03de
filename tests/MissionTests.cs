/*
 * Plays whole missions through the host and checks button layouts, tap counting, the three stars
 * and how they are saved, analytics, ads, moving to the next mission, the escape key and the pause
 * reminder. Progress and logs are read back afterwards from the prefs file and the static logs.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// Sets the mission index, starts play, waits waitBefore seconds to eat into the time limit,
	/// taps the lit button taps times, then waits so the result panel is up before Stars reads it.
	/// </summary>
	static void Play(int mission, int taps, float waitBefore = 0)
	{
		Param.missionNo = mission;
		Start("mission");
		Run("click START", "wait 3.05", "wait " + waitBefore);
		TapLit(taps);
		Run("wait 1.6");
	}

	/// <summary>
	/// Star0 is the clear, Star1 is no miss and Star2 is time; a clear with a miss and a late
	/// finish shows true, false, false.
	/// </summary>
	static bool[] Stars() => Enumerable.Range(0, 3).Select(i => Find("Canvas/Result/Clear/Star" + i).activeSelf).ToArray();

	[Fact]
	public void FiveButtonMissionGrowsItsButtonsAndCountsLitTapsDownToGreen()
	{
		// The prefs file is written before Start, so the saved BGM setting of 0.5 becomes the
		// music volume.
		File.WriteAllText(PlayerPrefs.path, "{\"Setting:BGM\": 0.5}");
		Start("mission");
		Run("click START", "wait 3.05");
		ButtonController[] buttons = UnityEngine.Object.FindObjectsOfType<ButtonController>();
		Assert.Equal(new[] { "button_0", "button_1", "button_2", "button_3", "button_4" }, buttons.Select(b => b.gameObject.name));
		Assert.All(buttons, b => Assert.Equal((1.6f, 1.4f), (b.transform.localScale.x, b.GetComponent<CircleCollider2D>().radius)));
		AudioSource music = Get<AudioSource>("MissionBGM");
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume);

		GameObject lit = Assert.Single(Lit());
		Run("tap " + lit.name);
		// The count starts at mission 1's goal of 10: one tap gives 9, six more give 3 with green
		// still 0, and one more gives 2 with green at 1.
		Assert.Equal("COUNT : 9", Text("Canvas/ScoreText"));
		Assert.Equal("normal", lit.GetComponent<AudioSource>().lastOneShot.name);
		Assert.NotEqual(lit, Assert.Single(Lit()));
		TapLit(6);
		Assert.Equal(0, Get<Text>("Canvas/ScoreText").color.g);
		TapLit();
		Assert.Equal(("COUNT : 2", 1f), (Text("Canvas/ScoreText"), Get<Text>("Canvas/ScoreText").color.g));
	}

	[Fact]
	public void EightButtonMissionHidesThreeAndElevenKeepsAll()
	{
		Param.missionNo = 2;
		Start("mission");
		ButtonController[] buttons = UnityEngine.Object.FindObjectsOfType<ButtonController>();
		// Names are "button_" plus an index, so Substring(7) gives the index; index 2 keeps 8 of
		// 11, hiding 6, 7 and 9.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 8, 10 }, buttons.Select(b => int.Parse(b.gameObject.name.Substring(7))));
		Assert.All(buttons, b => Assert.Equal((1.3f, 1.2f), (b.transform.localScale.x, b.GetComponent<CircleCollider2D>().radius)));

		Param.missionNo = 3;
		Start("mission");
		Assert.All(UnityEngine.Object.FindObjectsOfType<ButtonController>(), b => Assert.Equal(1f, b.transform.localScale.x));
		Assert.Equal(11, UnityEngine.Object.FindObjectsOfType<ButtonController>().Length);
	}

	[Fact]
	public void ClearWithoutMissAndInTimeEarnsThreeStarsSavesLogsAndShowsTheBanner()
	{
		FirebaseAnalytics.Logged.Clear();
		Ad.Calls.Clear();
		Play(0, 10);
		Assert.Equal(new[] { true, true, true }, Stars());
		Assert.Equal("MISSION 1", Get<TMPro.TextMeshProUGUI>("Canvas/Result/Clear/ClearTitle").text);
		Assert.False(Find("Canvas/Result/Failed").activeSelf);
		// The three stars are saved as 111, and the highest cleared index becomes 0.
		Assert.Equal(111, new StageClearController().GetStarCountAtStage(0));
		Assert.Equal(0, new StageClearController().GetClearStage());
		Assert.Contains("select_content content_type=Mission 0001, item_id=111", FirebaseAnalytics.Logged);
		Assert.Contains(Ad.Calls, c => c.StartsWith("BannerView") && c.EndsWith("load"));
		Run("key escape");
		Assert.Contains(Ad.Calls, c => c.StartsWith("BannerView") && c.EndsWith("destroy"));
	}

	[Fact]
	public void TimeStarNeedsFifteenPercentOfTheLimitLeft()
	{
		// Mission 1's limit is 10 s, so 15% is 1.5 s; taps that start after an 8.2 s wait must
		// still finish with at least that left.
		Play(0, 10, 8.2f);
		Assert.True(Stars()[2]);
	}

	[Fact]
	public void ReplayWithMissAndLateKeepsEarlierStarsButShowsOnlyThisPlays()
	{
		new StageClearController().SaveStageClearNo(0, 111);
		FirebaseAnalytics.Logged.Clear();
		Param.missionNo = 0;
		Start("mission");
		// The stored 111 stays because a lower result does not replace it, while the log reports
		// this play's 100.
		Run("click START", "wait 3.05", "wait 8.6");
		TapUnlit();
		TapLit(10);
		Run("wait 1.6");
		Assert.Equal(new[] { true, false, false }, Stars());
		Assert.Equal(111, new StageClearController().GetStarCountAtStage(0));
		Assert.Contains("select_content content_type=Mission 0001, item_id=100", FirebaseAnalytics.Logged);
	}

	[Fact]
	public void RunningOutOfTimeFailsAndSavesNothing()
	{
		// Mission index 4 with no taps runs out its time; GetClearStage returning -1 shows nothing
		// was saved.
		Play(4, 0, 1);
		Assert.Equal("00:00", Text("Canvas/Timer"));
		Assert.True(Find("Canvas/LimitImage0").activeSelf);
		Assert.False(Find("Canvas/Result/Clear").activeSelf);
		Assert.Equal("MISSION 5", Text("Canvas/Result/Failed/FailedText"));
		Assert.Equal(-1, new StageClearController().GetClearStage());
	}

	[Fact]
	public void NextLoadsTheFollowingMissionWithAnInterstitialEverySecondPress()
	{
		Ad.Calls.Clear();
		Play(4, 1);
		Run("click NEXT");
		Assert.Equal(("MISSION 6", 5), (Text("Canvas/MissionText"), Param.missionNo));
		Assert.DoesNotContain(Ad.Calls, c => c.StartsWith("InterstitialAd"));
		// The 13 s wait runs mission 6 out of time so NEXT is shown again, and that second press
		// shows an interstitial.
		Run("click START", "wait 13", "click NEXT");
		Assert.Equal("MISSION 7", Text("Canvas/MissionText"));
		Assert.Contains(Ad.Calls, c => c.StartsWith("InterstitialAd") && c.EndsWith("show"));

		// On the last mission NEXT is hidden.
		Param.missionNo = MissionParameter.missions.Length - 1;
		Start("mission");
		Assert.False(Find("Canvas/Result/NEXT").activeSelf);
	}

	[Fact]
	public void EscapeHeldLeavesTheMissionOnceThenQuitsFromTheList()
	{
		Start("mission");
		// Holding escape for 0.5 s returns to scene 0 without quitting; a further escape there
		// requests a quit.
		Run("key escape 0.5");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.False(Engine.quitRequested);
		Run("key escape");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void PauseRegistersOneReminderAtTheNextEightOClockAWeekAheadAndResumeCancelsIt()
	{
		Start("select");
		DateTime now = DateTime.Now;
		Run("pause");
		var (delay, message, _) = Assert.Single(UniLocalNotification.Registered);
		// The reminder is for 8:00 a week ahead: at hour 7 or earlier, seven days from today,
		// otherwise eight; for example, at 10:00 it is eight days from today at 8:00. At hours 8
		// and 9 the delay is exactly 604800 s, and otherwise 2 s of leeway covers the time between
		// now and pause.
		DateTime eight = now.Date.AddDays(now.Hour <= 7 ? 7 : 8).AddHours(8);
		if (now.Hour == 8 || now.Hour == 9) Assert.Equal(604800, delay);
		else Assert.InRange((now.AddSeconds(delay) - eight).TotalSeconds, -2, 2);
		Assert.Equal("How about taps ?", message);
		Run("resume");
		// Resume clears the reminder that was registered.
		Assert.Empty(UniLocalNotification.Registered);

		// The language is read at pause time, so the same scene gives the Japanese message.
		Application.systemLanguage = SystemLanguage.Japanese;
		Run("pause");
		Assert.Equal("タップする？", UniLocalNotification.Registered.Single().message);
	}
}
