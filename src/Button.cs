using UnityEngine;

public class Button : MonoBehaviour {

	//The GameObject to message when this button is touched
	public GameObject actionHandler;
	
	//The message to send to the GameObject
	public string action; 
	
	public int actionParam = -1; //Default value, where there is no parameter
	public float scaleOnClick = 1.1f;
	public bool scaling; //Indicates whether the button is scaling
	public GameObject klikAudio;

	void Start () {
		actionHandler = GameObject.Find("GameManager");
		klikAudio = GameObject.Find("Klik");
	}
	
	//Possible touch event
	void OnTouchDown () {		
		// The flag pairs every grow with one shrink, so repeated touch-downs cannot compound the
		// scale.
		if (scaling) { //First, ensure that the button is not already scaling
			return;
		}
		transform.localScale *= scaleOnClick; //Scale the button
		scaling = true;
		if (Global.SfxCondition) {
			klikAudio.GetComponent<AudioSource> ().Play ();
		}
	}
	
	//A normal TouchUp event
	void OnTouchUp () {
		if (!scaling) {
			return;
		}
		transform.localScale /= scaleOnClick;
		// -1 means no argument, so -1 itself can never be sent as a parameter.
		if (actionParam == -1) {
			actionHandler.SendMessage(action);
		} else {
			actionHandler.SendMessage(action, actionParam);
		}
		scaling = false;
	}
	
	//This event is only called if the button-down event occured, but now the pointer is outside the button’s bounding box
	void OnTouchExit () {
		if (!scaling) {
			return;
		}
		// Restores the size without sending the action, so dragging off cancels the press.
		transform.localScale /= scaleOnClick;
		scaling = false;
	}
}
