/*
 * Keeps this object alive across scene loads and opens MainMenu after half a second.
 */
using UnityEngine;

public class DontDestroyBGM : MonoBehaviour {
	

	void Start () {
		Invoke ("loadMainMenu", 0.5f);
		DontDestroyOnLoad(this);
	}
	
	void loadMainMenu () {
		Application.LoadLevel("MainMenu");
	}
}
