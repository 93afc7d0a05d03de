/*
 * Runs a mission round on top of GameMaster. Start fits the camera, hides buttons for 8- or
 * 5-button missions, sets the counter to the mission's tap target and starts the CountDown
 * coroutine. Each Tap lowers the counter and ends the round in success at zero, while a round that
 * ends any other way counts as failed. DispFinishPanel then shows the clear or failed result.
 * Cleared merges this run's stars with the stored best before saving them through
 * StageClearController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

public class MissionMaster : GameMaster {
	public Text initialMissionTxt;
	public GameObject clearObj;
	public TextMeshProUGUI[] cleartxts;

	public GameObject failedObj;
	public Text failedtxt;

	private bool isSuccess;
	public GameObject[] stars;
	public Text[] missionTexts;
	public AudioClip[] missionClips;
	public AudioClip clearClip;
	public AudioClip failedClip;

	protected int[] hiddenIdsFor8Buttons = { 6,7,9 };
	protected int[] hiddenIdsFor5Buttons = { 5,6,7,8,9,10 };

	void Awake () {
		bc = FindObjectOfType<BGMController>();
	}
	
	void Start () {
		// Widens the orthographic view on screens narrower than 16:9 so the 16:9 layout still
		// fits; at 4:3 the size becomes 5 × 1.333 ≈ 6.67.
		float aspectRatio = (float)Screen.width/Screen.height;
		if(aspectRatio<1.7777778f){
			Camera.main.orthographicSize = 5f*(1.7777778f/aspectRatio);
		}
		FixScreenRotation();

		isSuccess = false;
		missTap = 0;

		initialMissionTxt.text = "MISSION " + (Param.missionNo + 1);
		score = MissionParameter.missions[Param.missionNo].score;
		scoreTxt.text = "COUNT : " + score;

		int[] deactivateButtonIds = null;
		if (MissionParameter.missions [Param.missionNo].buttonCnt == 8) {
			deactivateButtonIds = hiddenIdsFor8Buttons;
		} else if (MissionParameter.missions [Param.missionNo].buttonCnt == 5) {
			deactivateButtonIds = hiddenIdsFor5Buttons;
		}
		if (deactivateButtonIds != null) {
			foreach (int id in deactivateButtonIds) {
				string str = "button_" + id;
				GameObject.Find (str).SetActive (false);
			}
		}
		lightBtns = FindObjectsOfType<ButtonController> ();
		if (deactivateButtonIds != null) {
			foreach (ButtonController btn in lightBtns) {
				// A reference comparison tells which array was chosen; fewer buttons get larger
				// sprites and colliders.
				if (deactivateButtonIds == hiddenIdsFor8Buttons) {
					btn.transform.localScale = btn.transform.localScale*1.3f;
					btn.GetComponent<CircleCollider2D> ().radius = btn.GetComponent<CircleCollider2D> ().radius * 1.2f;
				} else if (deactivateButtonIds == hiddenIdsFor5Buttons) {
					btn.transform.localScale = btn.transform.localScale*1.6f;
					btn.GetComponent<CircleCollider2D> ().radius = btn.GetComponent<CircleCollider2D> ().radius * 1.4f;
				}
			}
		}

		foreach(GameObject star in stars){star.SetActive(false);}
		resultObj.SetActive(false);
		finishTxt.SetActive(false);

		audioS = GetComponent<AudioSource> ();

		isStarted = false;
		StartCoroutine(CountDown());
	}

	protected override void Tap(ButtonController btn){
		Push (btn);

		score--;
		scoreTxt.text = "COUNT : " + score;
		// Turns the counter green once a quarter or less is left, e.g. at 25 taps on a 100-tap
		// mission.
		if(score<=MissionParameter.missions[Param.missionNo].score/4){
			scoreTxt.color = Color.green;
		}

		if(score==0){
			isSuccess = true;
			Finish ();
		}
	}

	protected override void MissTap(GameObject obj){
		base.MissTap (obj);
	}

	protected override void DispFinishPanel(){
		finishTxt.SetActive(false);
		resultObj.SetActive(true);

		if(isSuccess)
		{
			Cleared();
		}
		else
		{
			Failed();
		}

		ResultAdManager resultAd = FindObjectOfType<ResultAdManager> ();
		if (resultAd) {
			resultAd.ShowBanner ();
		}
	}

	/// <summary>
	/// kbn 0 counts a cool and kbn 1 a great; any other value only raises the combo count.
	/// </summary>
	public override void Combo (int kbn){
		comboCount++;
		if(kbn == 0){
			coolCount ++;
		}else if(kbn == 1){
			greatCount ++;
		}
	}

	private void Cleared(){
		clearObj.SetActive(true);
		failedObj.SetActive(false);
		audioS.PlayOneShot(clearClip);

		cleartxts[0].text = "MISSION "+(Param.missionNo+1);
		cleartxts[1].text = "MISSION "+(Param.missionNo+1);
		if(Application.systemLanguage == SystemLanguage.Japanese){
			missionTexts[0].text = "クリア";
			missionTexts[1].text = "タップミスなし";
			missionTexts[2].text = Mathf.FloorToInt(MissionParameter.missions[Param.missionNo].time*100*8.5f/10f)/100f+"秒以内";
		}else{
			missionTexts[0].text = "Clear";
			missionTexts[1].text = "Not miss tap";
			missionTexts[2].text = "Within "+Mathf.FloorToInt(MissionParameter.missions[Param.missionNo].time*100*8.5f/10f)/100f+" sec";
		}

		StageClearController scc = new StageClearController();
		int prevStars = scc.GetStarCountAtStage(Param.missionNo);
		// Stars are stored as digits: 100 for clearing, +10 for no miss taps and +1 for the time
		// goal. A star earned earlier is kept even if this run missed it, while ga_score reports
		// this run only. This local score is separate from the countdown field.
		int score = 100;
		int ga_score = 100;
		stars[0].SetActive(true);
		if(missTap==0){
			score+=10;
			ga_score+=10;
			stars[1].SetActive(true);
		}else{
			if((prevStars/10)%10==1){
				score+=10;
			}
		}
		// Compares GetTime against 15% of the limit in hundredths of a second (450 for a 30 s
		// mission), matching the 85% time shown in missionTexts[2].
		if(Mathf.FloorToInt(timerObj.GetTime())>=Mathf.FloorToInt(MissionParameter.missions[Param.missionNo].time*100*3/20f)){
			score++;
			ga_score++;
			stars[2].SetActive(true);
		}else{
			if(prevStars%10==1){
				score++;
			}
		}

		scc.SaveStageClearNo(Param.missionNo,score); //スコア

		// Google Analytics
		Camera.main.GetComponent<GAManager>().GaPlayMissionLog(ga_score);
	}

	private void Failed(){
		clearObj.SetActive(false);
		failedObj.SetActive(true);
		audioS.PlayOneShot(failedClip);
		failedtxt.text = "MISSION "+(Param.missionNo+1);
	}

    private void OnDestroy()
    {
        if (ResultAdManager.bannerView != null)
        {
			ResultAdManager.bannerView.Destroy();
		}
    }

	public override void playBgm(){
		// Random.Range with ints excludes 3, so the index is 0, 1 or 2 into missionClips.
		int rnd = UnityEngine.Random.Range(0,3);
		bc.playMusic(missionClips[rnd]);
	}
}
