using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the game modes: reads taps while play runs, lights one button at a time, counts misses and
/// the combo, and finishes once.
/// </summary>
public abstract class GameMaster : MonoBehaviour {
	public Text scoreTxt;
	public GameObject resultObj;
	public GameObject finishTxt;
	public Timer timerObj;
	public SpotLightEffect spotLightEffect;

	protected BGMController bc;
	protected AudioSource audioS;
	protected ButtonController[] lightBtns;
	protected int score;
	protected int missTap;
	protected int comboCount;
	protected int coolCount;
	protected int greatCount;
	protected bool isStarted;
	protected bool isFinished;

	void Update () {
		if (!isStarted || isFinished || !Input.GetMouseButtonDown (0)) {
			return;
		}
		Vector3 tapPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Collider2D col2d = Physics2D.OverlapPoint (tapPoint);
		if (!col2d) {
			return;
		}
		ButtonController btn = col2d.GetComponent<ButtonController> ();
		if (col2d.gameObject.tag == "brightlight") {
			Tap (btn);
		} else if (btn) {
			MissTap (col2d.gameObject);
		}
	}

	/// <summary>
	/// Waits in game time, so the count-down stays behind the intro panel while timeScale is 0.
	/// </summary>
	protected IEnumerator CountDown(){
		yield return new WaitForSeconds (3f);
		isStarted = true;
		playBgm ();
		LightButton (null);
	}

	protected void LightButton(ButtonController prev){
		ButtonController btn;
		do {
			btn = lightBtns [Random.Range (0, lightBtns.Length)];
		} while (btn == prev && lightBtns.Length > 1);
		btn.SetTag ("brightlight");
		btn.Bright ();
	}

	protected void Push(ButtonController btn){
		btn.SetTag ("Untagged");
		btn.Push ();
		btn.PlayEffect ();
		if (spotLightEffect) {
			spotLightEffect.PlayEffect ();
		}
		LightButton (btn);
	}

	protected virtual void MissTap(GameObject obj){
		missTap++;
		BreakCombo ();
	}

	public void Dark(ButtonController btn){
		btn.SetTag ("Untagged");
		BreakCombo ();
		LightButton (btn);
	}

	private void BreakCombo(){
		comboCount = 0;
		if (spotLightEffect) {
			spotLightEffect.PlayEffect ();
		}
	}

	public void Finish(){
		if (isFinished) {
			return;
		}
		isFinished = true;
		finishTxt.SetActive (true);
		StartCoroutine (ShowResult ());
	}

	private IEnumerator ShowResult(){
		yield return new WaitForSeconds (1.5f);
		DispFinishPanel ();
	}

	protected void FixScreenRotation(){
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public bool IsStarted(){
		return isStarted;
	}

	public bool IsFinished(){
		return isFinished;
	}

	public int GetComboCount(){
		return comboCount;
	}

	protected abstract void Tap(ButtonController btn);

	protected abstract void DispFinishPanel();

	public abstract void Combo(int kbn);

	public abstract void playBgm();
}
