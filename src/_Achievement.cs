using UnityEngine;

/// <summary>
/// Achievements button. The scaling flag pairs each multiply with one divide, so with 1.1 the
/// button returns exactly to its size.
/// </summary>
public class _Achievement : MonoBehaviour {
	public GameObject klikAudio;
	//SCALE UP AND DOWN
	public bool scaling;
	public float scaleOnClick = 1.1f;



	void Start () {
		klikAudio = GameObject.Find ("Klik");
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
		// Undoes Pause's 0.0001 timeScale before the achievements UI opens.
		Time.timeScale = 1;
		Social.ShowAchievementsUI ();
		scaling = false;  //Remove the restriction for scaling;
	}
	
	void OnTouchExit () {
		if (!scaling)   //Prohibit scaling while scaling isn't yet finished;
			return;
		
		transform.localScale /= scaleOnClick;    //Scale the button back to its original form;
		scaling = false;  //Remove the restriction for scaling;
	}

	
}
