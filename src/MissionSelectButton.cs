/*
 * Represents one mission button in the selection list. setMissionNo shows its number and decodes
 * the stored star digits. loadStage records the mission in Param and loads the mission scene
 * behind a loading canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
public class MissionSelectButton : MonoBehaviour {
	int selectMissionNo;
	bool selectable;
	[SerializeField] public Image[] stars;
	[SerializeField] public Sprite[] starSprites;
	[SerializeField] public Sprite notClearedSp;
	[SerializeField] public Text missionNo;
	BGMController bc;

	void Start(){
		bc = FindObjectOfType<BGMController> ();
	}
	void Update () {
		
	}

	public void loadStage(){
		StartCoroutine(loadScene());
	}

	
	private IEnumerator loadScene(){
		GoogleMobileAdManager gmam = FindObjectOfType<GoogleMobileAdManager>();
		if(gmam){
			gmam.HideBanner();
		}

		// Time scale is restored before waiting because WaitForSeconds runs on scaled time and
		// would never finish at a scale of 0.
		Time.timeScale = 1;
		Param.modeNo = Const.MODE.MISSION;
		Param.missionNo = selectMissionNo;
		yield return new WaitForSeconds (0.5f);
		AsyncOperation async = SceneManager.LoadSceneAsync ("mission");
		GameObject loading = Instantiate(Resources.Load<GameObject>("LoadingCanvas"));
		// Holding activation keeps the loading canvas up for at least half a second before the new
		// scene replaces it.
		async.allowSceneActivation = false;
		yield return new WaitForSeconds(0.5f);
		async.allowSceneActivation = true;
		yield return async;
	}

	public void setMissionNo(int no, StageClearController scc, bool cleared){
		selectMissionNo = no;
		missionNo.text = (no+1).ToString();
		if (cleared)
		{
			// Digits from the ones place upward map to stars[2], stars[1] and stars[0]; 110 lights
			// the first two and leaves the time star with starSprites[1].
			int tmp = scc.GetStarCountAtStage(no);
			if(tmp % 10 == 1)
			{
				stars[2].sprite = starSprites[0];
			}
			else
			{
				stars[2].sprite = starSprites[1];
			}
			tmp = Mathf.FloorToInt(tmp/10);
			if(tmp % 10 == 1)
			{
				stars[1].sprite = starSprites[0];
			}
			else
			{
				stars[1].sprite = starSprites[1];
			}
			tmp = Mathf.FloorToInt(tmp/10);
			if(tmp % 10 == 1)
			{
				stars[0].sprite = starSprites[0];
			}
			else
			{
				stars[0].sprite = starSprites[1];
			}
			missionNo.color = Color.black;
		}
		else
		{
			GetComponent<Image>().sprite = notClearedSp;
			foreach (Image star in stars){star.gameObject.SetActive(false);}
			missionNo.color = Color.white;
		}
	}

	public void FadeBgm(){
		bc.FadeOut(1f);
	}
}
