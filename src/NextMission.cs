/*
 * Offers the next mission from the result screen and is hidden on the last mission. It shows an
 * interstitial ad on every second game counted here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextMission : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(Param.missionNo==MissionParameter.missions.Length-1){
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Next(){
		Param.gameCount++;
		if(Param.gameCount % 2 == 0){
			GoogleMobileAdManager.ShowInterstitial();
		}
		
		Time.timeScale = 1;
		Param.modeNo = Const.MODE.MISSION;
		Param.missionNo = Param.missionNo + 1;
		SceneManager.LoadScene ("mission");
	}
}
