/*
 * Plays scenes through the test host and checks effects: combo-driven particles, spotlights and
 * mirror balls in a mission, the effects sample's nine-step cycle and ring, editor-only input,
 * rank sprites and effects, analytics strings, and the music fade. Each test starts a scene,
 * drives it with Run commands such as click, tap and wait, and then reads component state through
 * Get paths. FirebaseAnalytics.Logged is a static list, so it is cleared before the scene starts
 * or earlier tests' entries would show.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
	/// <summary>
	/// Mirror balls are counted by their clone name across all engine objects, so the count falls
	/// only when a ball leaves Engine.Objects.
	/// </summary>
	static int Balls() => Engine.Objects().Count(g => g.name == "MirrorBall(Clone)");

	[Fact]
	public void TapEffectsFollowTheComboAndAMissClearsTheSpotlights()
	{
		Start("mission");
		// The wait after START lets play begin, so a button is lit when Lit is first read.
		Run("click START", "wait 3.05");
		MissionMaster gm = Get<MissionMaster>("GameMaster");
		SpotLightEffect spot = Get<SpotLightEffect>("SpotLight");
		// Raises the combo with Combo(0) until it reaches the target, then taps the lit button so
		// the effect code sees a known combo; the loop does nothing if the count is already there.
		void TapAtCombo(int combo)
		{
			while (gm.GetComboCount() < combo) gm.Combo(0);
			TapLit();
		}

		// The lit button is taken before tapping because a tap moves the light to another button.
		GameObject lit = Lit()[0];
		TapAtCombo(21);
		ButtonController bc = lit.GetComponent<ButtonController>();
		Assert.Equal(21, bc.basePs.emission.GetBurst(0).count);
		Assert.Equal((16f, 16f), (bc.basePsSub.main.startSize, bc.basePsSub.emission.rateOverTime));
		Assert.True(bc.ps[0].isPlaying);
		Assert.Equal(new[] { 3, 3, 2, 2, 2 }, spot.ps.Select(p => p.main.maxParticles));
		TapAtCombo(45);
		// No ball at 45 and one at 48 puts the first ball's threshold above 45 and at or below 48;
		// a second has appeared by 60.
		Assert.Equal(0, Balls());
		TapAtCombo(48);
		Assert.Equal(1, Balls());
		Assert.False(spot.spPs[0].isPlaying);
		// Re-read because the taps since the first read have moved the light.
		lit = Lit()[0];
		TapAtCombo(60);
		Assert.Contains(lit.GetComponent<ButtonController>().spPs, p => p.isPlaying);
		Assert.True(spot.spPs[0].isPlaying);
		Assert.Equal(2, Balls());

		// One miss resets the combo to 0, removes every mirror ball and stops all spotlight
		// particle systems.
		TapUnlit();
		Assert.Equal(0, gm.GetComboCount());
		Assert.Equal(0, Balls());
		Assert.DoesNotContain(spot.ps.Concat(spot.spPs), p => p.isPlaying);
	}

	[Fact]
	public void EffectSampleStepsThroughNineEffectsAndTheRingGrowsThenClears()
	{
		Start("effects");
		ParticleSystem Flat(int i) => Get<ParticleSystem>("FlatParticle" + i);
		Run("click Button");
		Assert.True(Flat(1).isPlaying);
		// The second click shows the ring instead of a flat particle, so the nine effects run flat
		// 1, the ring, then flats 2 to 8; 0.133 s in, the radii are partway grown, and 0.3 s later
		// both are back to 0.
		Run("click Button", "wait 0.133");
		Material ring = Get<Renderer>("Button/Plane").material;
		Assert.Equal(0.2639, ring.GetFloat("_OuterRadius"), 2);
		Assert.Equal(0.05, ring.GetFloat("_InnerRadius"), 2);
		Assert.False(Flat(2).isPlaying);
		Run("wait 0.3");
		Assert.Equal((0f, 0f), (ring.GetFloat("_OuterRadius"), ring.GetFloat("_InnerRadius")));
		for (int i = 2; i <= 8; i++)
		{
			Run("click Button");
			Assert.True(Flat(i).isPlaying);
		}
		// Flat 1 is stopped first so the next check proves the tenth click wraps round and
		// restarts it, not that it was still playing.
		Flat(1).Stop();
		Run("click Button");
		Assert.True(Flat(1).isPlaying);
	}

	[Fact]
	public void EditorInputPushesTheLitButtonAndTogglesThePlaneOnlyInTheEditor()
	{
		// The platform is set before Start so the scene runs with editor input.
		Application.platform = RuntimePlatform.WindowsEditor;
		Start("effects");
		Run("tap Button");
		Assert.Equal("push", Get<Animator>("Button").lastTrigger);
		// In the editor, a tap that hits no button toggles Plane: the first takes it out of Find's
		// reach, the second brings it back.
		Run("tap 100 100");
		Assert.Null(GameObject.Find("Plane"));
		Run("tap 100 100");
		Assert.NotNull(GameObject.Find("Plane"));

		// Switching the platform mid-scene changes the result, so the platform is checked at tap
		// time, not only at Start.
		Application.platform = RuntimePlatform.Android;
		Run("tap 100 100");
		Assert.NotNull(GameObject.Find("Plane"));
	}

	[Fact]
	public void RankShowsItsSpritesAndEffectsOrTheUnrankedObject()
	{
		Start("effects");
		// The controller is built by hand with three images and one particle system per rank, so
		// no scene supplies its fields.
		RankEffectController rank = new GameObject("Rank").AddComponent<RankEffectController>();
		rank.unRankedObj = new GameObject("Unranked");
		rank.rankAnimImages = Enumerable.Range(0, 3).Select(i => new GameObject("Image" + i).AddComponent<Image>()).ToArray();
		ParticleSystem[] Effect(string name) => new[] { new GameObject(name).AddComponent<ParticleSystem>() };
		(rank.effectSS, rank.effectS, rank.effectA, rank.effectB) = (Effect("SS"), Effect("S"), Effect("A"), Effect("B"));
		ParticleSystem[] effects = rank.effectSS.Concat(rank.effectS).Concat(rank.effectA).Concat(rank.effectB).ToArray();
		foreach (string r in new[] { "SS", "S", "A", "B" })
		{
			rank.SetRank(r);
			rank.PlayEffect();
			string n = r.ToLower();
			// Sprite names are the lower-cased rank plus _0, _1, _1; for example "S" gives s_0,
			// s_1, s_1.
			Assert.Equal(new[] { n + "_0", n + "_1", n + "_1" }, rank.rankAnimImages.Select(i => i.sprite.name));
			Assert.False(rank.unRankedObj.activeSelf);
			// Exactly one effect plays, the one named for the rank; all are stopped afterwards so
			// the next round's Single check sees only its own effect.
			Assert.Equal(r, Assert.Single(effects, p => p.isPlaying).gameObject.name);
			foreach (ParticleSystem p in effects) p.Stop();
		}

		// The "-" rank shows the unranked object and deactivates the rank object itself.
		rank.SetRank("-");
		Assert.True(rank.unRankedObj.activeSelf);
		Assert.False(rank.gameObject.activeSelf);
	}

	[Fact]
	public void AnalyticsLogsTheScreenAndEachEventWithItsParameters()
	{
		FirebaseAnalytics.Logged.Clear();
		Start("select");
		GAManager ga = Camera.main.GetComponent<GAManager>();
		ga.GaPlayLog(42);
		ga.GaRankingViewLog();
		ga.GaShareLog();
		ga.GaAdseedPageLog();
		ga.GaPurchaseNoads();
		// Each entry is the event name followed by its key=value parameters; the screen entry is
		// logged when the scene starts, ahead of the calls above, and GaPlayLog(42) shows up as
		// score=42.
		Assert.Equal(new[] {
			"screen select (select)",
			"post_score character=MISSION, score=42",
			"RankignVew ",
			"share content_type=English",
			"Adseed_Page Langage=English",
			"ecommerce_purchase item_id=NoAds, value=420" }, FirebaseAnalytics.Logged);
	}

	[Fact]
	public void MusicFadesToSilenceAndAMenuClickPlaysTheButtonSound()
	{
		Start("select");
		AudioSource music = Get<AudioSource>("BGM");
		Get<BGMController>("BGM").FadeOut(0.5f);
		Run("wait 0.25");
		// Halfway through a 0.5 s fade the volume is about half and the music still plays; once
		// the fade is over, the volume is 0 and playback has stopped.
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Assert.True(music.isPlaying);
		Run("wait 0.3");
		Assert.Equal((0f, false), (music.volume, music.isPlaying));
		// Clicking the list object named 1 plays the button clip as a one-shot on the SE source.
		Run("click 1");
		Assert.Equal("button", Get<AudioSource>("SE").lastOneShot.name);
	}
}
