/*
 * Lets a UI button play the shared button sound effect through SEController.
 */
using UnityEngine;

public class MenuButtonController : MonoBehaviour {
	private SEController sec;
	
	void Awake () {
		sec = FindObjectOfType<SEController> ();
	}
	public void PlaySe(){
		sec.PlayButtonSe ();
	}
}
