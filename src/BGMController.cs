using System.Collections;
using UnityEngine;

public class BGMController : MonoBehaviour {
	private AudioSource audioS;
	private float volume;

	void Awake () {
		audioS = GetComponent<AudioSource> ();
		volume = audioS.volume;
	}

	public void playMusic(AudioClip clip){
		audioS.clip = clip;
		audioS.volume = volume;
		audioS.Play ();
	}

	public bool isPlaying(){
		return audioS.isPlaying;
	}

	public void FadeOut(float seconds){
		StartCoroutine(Fade(seconds));
	}

	private IEnumerator Fade(float seconds){
		float start = audioS.volume;
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			audioS.volume = start * (1 - t / seconds);
			yield return null;
		}
		audioS.volume = 0;
		audioS.Stop ();
	}
}
