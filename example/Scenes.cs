// The host's scene files: builds the game's three scenes in code, with the object names the scripts look
// up and the references a scene would wire.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes.Clear();
		Engine.scenes.Add(("select", Select));
		Engine.scenes.Add(("mission", Mission));
		Engine.scenes.Add(("effects", Effects));
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		return g;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Asset(string name)
	{
		GameObject g = new GameObject(name);
		Engine.ToAsset(g);
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static Sprite Sprite(string name) => new Sprite { name = name };

	static ParticleSystem[] Particles(string name, int count, Transform parent) =>
		Enumerable.Range(1, count).Select(i => Add<ParticleSystem>(name + i, parent)).ToArray();

	static Image[] Images(string name, int count, Transform parent, string sprite) =>
		Enumerable.Range(0, count).Select(i => { Image image = Add<Image>(name + i, parent); image.sprite = Sprite(sprite); return image; }).ToArray();

	static void Basics()
	{
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<GAManager>();
		cam.AddComponent<MainController>();
		Add<AudioSource>("BGM").gameObject.AddComponent<BGMController>();
		Add<AudioSource>("SE").gameObject.AddComponent<SEController>().buttonClip = Clip("button");
	}

	static void Select()
	{
		Basics();
		Obj("AdManager").AddComponent<GoogleMobileAdManager>();
		Transform canvas = Obj("Canvas").transform;
		MissionSelector selector = Add<MissionSelector>("MissionSelector", canvas);
		selector.menuClip1 = Clip("menu");
		selector.scroll = Add<ScrollRect>("Scroll", canvas);
		selector.content = Obj("Content", selector.scroll.transform).transform;
		selector.starCountTxt = Label("StarCount", canvas);
		selector.starTotalCountTxt = Label("StarTotal", canvas);

		GameObject prefab = Asset("MissionButton");
		prefab.AddComponent<Image>().sprite = Sprite("button");
		prefab.AddComponent<MenuButtonController>();
		MissionSelectButton button = prefab.AddComponent<MissionSelectButton>();
		button.missionNo = Label("Number", prefab.transform);
		button.stars = Images("Star", 3, prefab.transform, "star_off");
		button.starSprites = new[] { Sprite("star_on"), Sprite("star_off") };
		button.notClearedSp = Sprite("locked");
		selector.missionSelectButtonObj = prefab;
	}

	static void Mission()
	{
		Basics();
		GameObject gmObj = Obj("GameMaster");
		gmObj.AddComponent<AudioSource>();
		MissionMaster gm = gmObj.AddComponent<MissionMaster>();
		gm.missionClips = new[] { Clip("mission1"), Clip("mission2"), Clip("mission3") };
		gm.clearClip = Clip("clear");
		gm.failedClip = Clip("failed");

		Transform canvas = Obj("Canvas").transform;
		gm.scoreTxt = Label("ScoreText", canvas);
		gm.initialMissionTxt = Label("MissionText", canvas);
		gm.finishTxt = Label("FinishText", canvas, "FINISH").gameObject;
		MissionTimer timer = Label("Timer", canvas).gameObject.AddComponent<MissionTimer>();
		timer.limitImage = Images("LimitImage", 1, canvas, "limit")[0].gameObject;
		gm.timerObj = timer;

		Transform result = Obj("Result", canvas).transform;
		gm.resultObj = result.gameObject;
		Transform clear = Obj("Clear", result).transform;
		gm.clearObj = clear.gameObject;
		gm.cleartxts = new[] { Add<TextMeshProUGUI>("ClearTitle", clear), Add<TextMeshProUGUI>("ClearTitleShadow", clear) };
		gm.stars = Images("Star", 3, clear, "star_on").Select(s => s.gameObject).ToArray();
		gm.missionTexts = Enumerable.Range(0, 3).Select(i => Label("StarText" + i, clear)).ToArray();
		gm.failedObj = Obj("Failed", result);
		gm.failedtxt = Label("FailedText", gm.failedObj.transform);
		GameObject next = Label("NEXT", result, "NEXT").gameObject;
		next.AddComponent<NextMission>();
		next.AddComponent<MenuButtonController>();
		Obj("ResultAd").AddComponent<ResultAdManager>();

		Transform panel = Obj("InitialPanel", canvas).transform;
		Label("InitialText", panel);
		GameObject start = Label("START", panel, "START").gameObject;
		start.AddComponent<MissionInitialPanelButton>();
		start.AddComponent<MenuButtonController>();

		GameObject missionBgm = Obj("MissionBGM");
		missionBgm.AddComponent<AudioSource>();
		MissionBGMController mbc = missionBgm.AddComponent<MissionBGMController>();
		mbc.clip1 = Clip("track1");
		mbc.clip2 = Clip("track2");
		mbc.clip3 = Clip("track3");

		SpotLightEffect spot = Add<SpotLightEffect>("SpotLight");
		spot.ps = Particles("SpotLight", 5, spot.transform);
		spot.spPs = Particles("SpecialSpotLight", 2, spot.transform);
		spot.canvas = canvas;
		spot.mirrorBallObj = Asset("MirrorBall");
		Add<Image>("Ball", spot.mirrorBallObj.transform);
		gm.spotLightEffect = spot;

		for (int i = 0; i < 11; i++)
		{
			GameObject b = Obj("button_" + i);
			b.transform.position = i < 6 ? new Vector3(-7.5f + 3 * i, 1.5f, 0) : new Vector3(-6 + 3 * (i - 6), -2.5f, 0);
			b.AddComponent<CircleCollider2D>().radius = 1;
			b.AddComponent<Animator>();
			b.AddComponent<AudioSource>();
			ButtonController bc = b.AddComponent<ButtonController>();
			bc.ps = Particles("Effect", 2, b.transform);
			bc.spPs = Particles("SpecialEffect", 2, b.transform);
			bc.basePs = Add<ParticleSystem>("Base", b.transform);
			bc.basePsSub = Add<ParticleSystem>("BaseSub", b.transform);
			bc.normalClip = Clip("normal");
		}
	}

	static void Effects()
	{
		Basics();
		GameObject button = Obj("Button");
		button.tag = "brightlight";
		button.AddComponent<CircleCollider2D>().radius = 1;
		button.AddComponent<Animator>();
		button.AddComponent<ButtonBehaviour>();
		GameObject plane = Obj("Plane", button.transform);
		plane.AddComponent<Renderer>();
		plane.AddComponent<CircleController>();
		Particles("FlatParticle", 8, button.transform);
		Evletro_GameMaster gm = Add<Evletro_GameMaster>("GameMaster");
		gm.gb = button;
		gm.plane = plane;
	}
}
