/*
 * Starts one of three clips at random once the mission has started, and stops it when the mission
 * finishes.
 */
using UnityEngine;

public class MissionBGMController : MonoBehaviour {
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	private AudioSource audioS;
	private MissionMaster gameMaster;
	private bool isPlaying;
	private AudioClip[] clips = new AudioClip[3];

	void Start () {
		audioS = GetComponent<AudioSource> ();
		gameMaster = GameObject.Find ("GameMaster").GetComponent<MissionMaster> ();
		isPlaying = false;

		clips [0] = clip1;
		clips [1] = clip2;
		clips [2] = clip3;
	}
	
	void Update () {
		if (gameMaster.IsStarted () && !isPlaying) {
			int rnd = Random.Range (0, clips.Length);
			// Runs only once per start because isPlaying guards it, so the saved BGM setting
			// scales the volume a single time.
			audioS.volume = audioS.volume * PlayerPrefs.GetFloat ("Setting:BGM");
			audioS.clip = clips [rnd];
			audioS.Play ();
			isPlaying = true;
		}

		if (gameMaster.IsFinished ()) {
			audioS.Stop ();
		}
	}
}
