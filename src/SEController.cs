using UnityEngine;

public class SEController : MonoBehaviour {
	public AudioClip buttonClip;
	private AudioSource audioS;

	void Awake () {
		audioS = GetComponent<AudioSource> ();
	}

	public void PlayButtonSe(){
		audioS.PlayOneShot (buttonClip);
	}
}
