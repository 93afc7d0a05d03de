/*
 * Checks the mission list and the mission intro: which buttons appear and how they look for saved
 * progress, the star totals, banner ad, music, the click that leads into a mission, and the intro
 * text in two languages. Progress is saved with StageClearController before Start, so the scene
 * reads it from the fresh prefs file.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ListTests : GameTest
{
	static MissionSelectButton[] Buttons() => Object.FindObjectsOfType<MissionSelectButton>();

	static string[] Stars(MissionSelectButton b) => b.stars.Select(s => s.sprite.name).ToArray();

	[Fact]
	public void NewPlayerSeesMissionOneLockedWithMenuMusicAndBanner()
	{
		Ad.Calls.Clear();
		Start("select");
		MissionSelectButton only = Assert.Single(Buttons());
		Assert.Equal("locked", only.GetComponent<Image>().sprite.name);
		Assert.Equal("1", only.missionNo.text);
		Assert.Equal(("0", "0"), (Text("StarCount"), Text("StarTotal")));
		Assert.Equal("menu", Get<AudioSource>("BGM").clip.name);
		Assert.Contains(Ad.Calls, c => c.StartsWith("BannerView") && c.EndsWith("load"));
	}

	[Fact]
	public void SavedProgressShowsClearedMissionsWithTheirStarDigitsAndTotals()
	{
		StageClearController scc = new StageClearController();
		// Each saved value holds one digit per star: 111 is all three, 101 the first and third,
		// 100 only the first; the totals are 3 + 2 + 1 = 6 stars out of 3 × 3 = 9.
		scc.SaveStageClearNo(0, 111);
		scc.SaveStageClearNo(1, 101);
		scc.SaveStageClearNo(2, 100);
		Start("select");
		MissionSelectButton[] buttons = Buttons();
		Assert.Equal(new[] { "1", "2", "3", "4" }, buttons.Select(b => b.missionNo.text));
		Assert.Equal(new[] { "star_on", "star_off", "star_on" }, Stars(buttons[1]));
		Assert.Equal(new[] { "star_on", "star_off", "star_off" }, Stars(buttons[2]));
		// With three missions cleared, a fourth button appears and shows the locked sprite.
		Assert.Equal("locked", buttons[3].GetComponent<Image>().sprite.name);
		Assert.Equal(("6", "9"), (Text("StarCount"), Text("StarTotal")));
	}

	[Fact]
	public void ClickingAMissionHidesTheBannerFadesMusicAndLoadsItAfterTheLoadingCanvas()
	{
		// Clearing index 1 makes the button labelled 3 clickable; it loads index 2, shown as
		// MISSION 3.
		new StageClearController().SaveStageClearNo(1, 111);
		Start("select");
		Ad.Calls.Clear();
		// After 0.6 s the loading canvas is up but the list is still active; the next 0.6 s brings
		// the mission scene.
		Run("click 3", "wait 0.6");
		Assert.Contains(Ad.Calls, c => c.EndsWith("hide"));
		Assert.NotNull(GameObject.Find("LoadingCanvas(Clone)"));
		Assert.True(Get<AudioSource>("BGM").volume < 1);
		Assert.Equal("select", SceneManager.GetActiveScene().name);
		Run("wait 0.6");
		Assert.Equal("mission", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Param.missionNo);
		Assert.Equal("MISSION 3", Text("MissionText"));
	}

	[Fact]
	public void IntroPanelShowsTheGoalAndHoldsTimeUntilStart()
	{
		Start("mission");
		Assert.Equal("Try to tap 10 times within 10 sec.", Text("InitialText"));
		// Before START the timer holds at 10:00 and no button is lit, however long the wait.
		Run("wait 5");
		Assert.Equal("10:00", Text("Timer"));
		Assert.Empty(Lit());
		Run("click START", "wait 4");
		Assert.Null(GameObject.Find("InitialText"));
		Assert.Single(Lit());
		Assert.NotEqual("10:00", Text("Timer"));
	}

	[Fact]
	public void IntroPanelSpeaksJapanese()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Start("mission");
		Assert.Equal("10 秒以内に 10 回タップせよ", Text("InitialText"));
	}
}
