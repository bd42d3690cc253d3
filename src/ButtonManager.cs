/*
 * Drives the main menu. It fades a black cover out on entry and fades it back in before loading
 * the Loading scene. It toggles the SFX and music flags in Global along with their checkmarks, and
 * opens or closes the options panel. Setting Global.GameStart to 0 on entry is what makes the
 * Loading scene continue into Gameplay.
 */
using UnityEngine;
using System.Collections;

public class ButtonManager : MonoBehaviour {
	public GameObject black;
	public GameObject SfxCentang;
	public GameObject BgmCentang;
	public GameObject OptionUI;

	void Start () {
		StartCoroutine(FadeOut(black, 1, 0));
		Global.GameStart = 0;
	}

	void PlayGame()
	{
		StartCoroutine(FadeIn(black, 0.5f, 0));
		// The 0.7 second delay outlasts the 0.5 second fade, so the cover is fully opaque when the
		// scene changes.
		Invoke ("InvokePlayGame", 0.7f);
	}
	
	void Quit()
	{
		((GooglePlayGames.PlayGamesPlatform) Social.Active).SignOut();

		// On Android the current activity is moved to the background before the application quits.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<bool>("moveTaskToBack", true);
		Application.Quit ();
	}

	void InvokePlayGame()
	{
		Application.LoadLevel ("Loading");
	}

	IEnumerator FadeIn(GameObject go, float time, float delay) {
		yield return new WaitForSeconds(delay);
		// Alpha rises by 1/time per second; with time 0.5 the rate is 2, so the cover is opaque
		// after about half a second.
		float rate = 1/time;
		go.SetActive(true);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		// GetComponentsInChildren also returns the renderer on go itself, and every entry is given
		// the root renderer's colour with the shared alpha.
		SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();
		
		if (sr != null)
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
		
		if (chs != null) {
			foreach (SpriteRenderer ch in chs) {
				ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
			}
		}
		
		float temp = 0;
		while (sr.color.a < 1) {
			yield return null;
			temp += rate * Time.deltaTime;
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
			foreach (SpriteRenderer ch in chs) {
				ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
			}
		}
	}

	IEnumerator FadeOut(GameObject go, float time, float delay) {
		yield return new WaitForSeconds(delay);
		float rate = 1/time;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();
		
		if (sr != null)
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
		
		if (chs != null) {
			foreach (SpriteRenderer ch in chs) {
				ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
			}
		}
		
		float temp = 1;
		while (sr.color.a > 0) {
			yield return null;
			temp -= rate * Time.deltaTime;
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
			foreach (SpriteRenderer ch in chs) {
				ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
			}
		}
		
		// A faded-out object is deactivated; FadeIn activates it again.
		go.SetActive(false);
	}

	/// <summary>
	/// Each call flips the SFX flag and shows the checkmark only while the flag is on.
	/// </summary>
	void SoundFX()
	{
		if (Global.SfxCondition) {
			SfxCentang.SetActive(false);
			Global.SfxCondition = false;
		}
		else
		{
			SfxCentang.SetActive(true);
			Global.SfxCondition = true;
		}
	}

	void SoundBgm()
	{
		if (Global.BgmCondition) {
			BgmCentang.SetActive(false);
			Global.BgmCondition = false;
		}
		else
		{
			BgmCentang.SetActive(true);
			Global.BgmCondition = true;
		}
	}

	void Back()
	{
		OptionUI.SetActive (false);
	}

	void Option() {
		OptionUI.SetActive (true);
		// Opening options re-syncs the SFX and BGM checkmarks with Global's conditions.
		SfxCentang.SetActive(Global.SfxCondition);
		if (Global.BgmCondition) {
			BgmCentang.SetActive(true);
		}
		else {
			BgmCentang.SetActive(false);
		}
	}
}
