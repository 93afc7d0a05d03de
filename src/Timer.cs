using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the mode timers: holds the remaining time in centiseconds.
/// </summary>
public class Timer : MonoBehaviour {
	public GameObject limitImage;
	protected GameMaster gameMaster;
	protected int limitTime;
	protected float time;
	protected Text txt;
	protected bool isFinished;

	public float GetTime(){
		return time;
	}
}
