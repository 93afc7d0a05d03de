/*
 * Counts the mission limit down in hundredths of a second and ends the round at zero. It shows the
 * time as seconds:hundredths and flags the last tenth of the limit.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

public class MissionTimer : Timer
{
	// Use this for initialization
	void Start () {
		limitImage.SetActive (false);
		gameMaster = GameObject.Find ("GameMaster").GetComponent<MissionMaster> ();
		limitTime = MissionParameter.missions[Param.missionNo].time;
		time = limitTime*100;
		txt = GetComponent<Text> ();
		txt.text = MissionParameter.missions[Param.missionNo].time.ToString("00") + ":00";
		isFinished = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameMaster.IsStarted () && !isFinished) {

			time -= Time.deltaTime*100;
			// Stops counting once the round has ended by other means, such as reaching the tap
			// goal.
			if(gameMaster.IsFinished()){ 
				isFinished = true;
			}
			if(time <= 0){
				time = 0;
				gameMaster.Finish();
				isFinished = true;
			}
			txt.text = Mathf.Floor(time/100).ToString("00")+":"+Mathf.Floor(time%100).ToString("00");
			// Shows limitImage at or below 10% of the limit, e.g. at 300 hundredths (3 s) on a 30
			// s mission.
			if (time <= Mathf.FloorToInt(MissionParameter.missions[Param.missionNo].time * 100 * 1 / 10f)) {
				if (limitImage.activeSelf == false) {
					limitImage.SetActive (true);
				}
			} else {
				if (limitImage.activeSelf) {
					limitImage.SetActive (false);
				}
			}
		}
	}
}
