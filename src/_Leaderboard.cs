using UnityEngine;
using GooglePlayGames;

public class _Leaderboard : MonoBehaviour {
	public GameObject klikAudio;
	//SCALE UP AND DOWN
	public bool scaling;
	public float scaleOnClick = 1.1f;



	void Awake() {
		// In Awake so Play Games is Social.Active before any Start in the scene makes a Social
		// call.
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate ();
	}

	void Start () {
		// The screen never dims while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Sign-in is deferred 0.1 s after Start.
		Invoke ("Autentifikasi", 0.1f);
		klikAudio = GameObject.Find ("Klik");

		// Achievement 01 is reported on every Start of this button, whether or not sign-in has
		// finished.
		Social.ReportProgress("<ACHIEVEMENT_ID_01>", 100, (bool success) => {
			//okay we waited for you to return.
		});
	}
	void Autentifikasi () {
		Social.localUser.Authenticate ((bool success) => {
			//okay we waited for you to return.
		});
	}

	void OnTouchDown () {
		if (scaling)   //Prohibit scaling while scaling isn't yet finished;
			return;
		
		transform.localScale *= scaleOnClick;    //Scale the button up;
		scaling = true;
		if (Global.SfxCondition) {
			klikAudio.GetComponent<AudioSource>().Play();}
	}
	
	void OnTouchUp () {
		if (!scaling)   //Prohibit scaling while scaling isn't yet finished;
			return;
		
		transform.localScale /= scaleOnClick;    //Scale the button back to its original form;    
		// Undoes Pause's 0.0001 timeScale before the leaderboard UI opens.
		Time.timeScale = 1;
		Social.ShowLeaderboardUI ();
		scaling = false;  //Remove the restriction for scaling;
	}
	
	void OnTouchExit () {
		if (!scaling)   //Prohibit scaling while scaling isn't yet finished;
			return;
		
		transform.localScale /= scaleOnClick;    //Scale the button back to its original form;
		scaling = false;  //Remove the restriction for scaling;
	}

}
