/*
 * Plays the timed cover sequence: the black overlay fades out over 0.5 s, both splash sound
 * objects are enabled, the splash animation starts at 0.5 s, MainMenu loads at 6.5 s, and
 * AdManager is asked to show an ad. The animation step starts a 1 s fade-in of black after a 5 s
 * delay, so black is opaque at 6.5 s as the scene changes. Both fades step the alpha of the
 * object's sprite and child sprites each frame.
 */
using UnityEngine;
using System.Collections;

public class _coverManager : MonoBehaviour {

	public GameObject soundSplash1;
	public GameObject soundSplash2;
	public Animator splash;
	public GameObject black;

	void Start () {
		StartCoroutine(FadeOut(black, 0.5f,0));
		soundSplash1.SetActive(true);
		soundSplash2.SetActive(true);
		Invoke ("animasiMain", 0.5f);
		Invoke ("ChangeScene", 6.5f);
		AdManager.instance.ShowAd ();
	}
	void animasiMain(){
		splash.SetBool ("animasiMain", true);
		soundSplash2.GetComponent<AudioSource> ().PlayDelayed (1);
		StartCoroutine(FadeIn(black, 1,5));
	}
	void ChangeScene() {	
		Application.LoadLevel ("MainMenu");
	}

	// Opacity ke 100
	IEnumerator FadeIn(GameObject go, float time, float delay) {
		yield return new WaitForSeconds(delay);
		float rate = 1.0f/time; // rate in %/second 
		// Reactivated first because FadeOut leaves the object inactive.
		go.SetActive(true);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();
		if (sr != null)  {
			sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,0); // Set color with opacity "0" (full transparency)
		}
		if (chs != null)  {
			foreach (SpriteRenderer ch in chs){
				ch.color=new Color(sr.color.r,sr.color.g,sr.color.b,0);
			}
		}
		float temp=0;
		while (sr.color.a < 1) {
			yield return null;
			// With time 1 at 60 frames per second, alpha grows by about 0.017 a frame.
			temp += rate * Time.deltaTime;
			sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,temp);
			foreach (SpriteRenderer ch in chs){
				ch.color=new Color(sr.color.r,sr.color.g,sr.color.b,temp);
			}
		}
	}

	IEnumerator FadeOut(GameObject go, float time, float delay) {
			yield return new WaitForSeconds(delay);
			float rate = 1.0f/time; // rate in %/second 
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();
			if (sr != null)  {
				sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,1);
			}
			if (chs != null)  {
				foreach (SpriteRenderer ch in chs){
					ch.color=new Color(sr.color.r,sr.color.g,sr.color.b,1);
				}
			}
			float temp=1;
			while (sr.color.a > 0) {
				yield return null;
				temp -= rate * Time.deltaTime;
				sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,temp);
				foreach (SpriteRenderer ch in chs){
					ch.color=new Color(sr.color.r,sr.color.g,sr.color.b,temp);
				}
			}	
			// Hidden once transparent; FadeIn turns it back on.
			go.SetActive(false);
	}
}
