/*
 * Turns the pointer into touch messages. A press remembers the collider under the pointer and
 * sends it OnTouchDown. That object then gets OnTouchUp on release, or OnTouchExit as soon as the
 * pointer leaves it.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
	GameObject touched;

	void Update () {
		Collider2D col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		GameObject hit = col != null ? col.gameObject : null;
		if (Input.GetMouseButtonDown(0)) {
			touched = hit;
			if (touched != null) {
				touched.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
			}
		} else if (touched != null && hit != touched) {
			touched.SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
			touched = null;
		} else if (touched != null && Input.GetMouseButtonUp(0)) {
			touched.SendMessage("OnTouchUp", SendMessageOptions.DontRequireReceiver);
			touched = null;
		}
	}
}
