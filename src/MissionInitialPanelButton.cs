/*
 * Fills the mission intro panel with the tap goal and time limit and freezes game time while the
 * panel shows. StartGame unfreezes time and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInitialPanelButton : MonoBehaviour {
	
	void Awake () {
		string text = string.Empty;
		
		if(Application.systemLanguage == SystemLanguage.Japanese){
			text += MissionParameter.missions[Param.missionNo].time + " 秒以内に " + MissionParameter.missions[Param.missionNo].score + " 回タップせよ";
		}else{
			text += "Try to tap " + MissionParameter.missions[Param.missionNo].score + " times within " + MissionParameter.missions[Param.missionNo].time + " sec.";
		}
		Text txt = transform.parent.Find ("InitialText").GetComponent<Text>();
		txt.text = text;

		Time.timeScale = 0;
	}

	void Update () {
	}

	public void StartGame(){
		Time.timeScale = 1;
		transform.parent.gameObject.SetActive(false);
	}
}
