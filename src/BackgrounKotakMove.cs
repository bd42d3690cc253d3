/*
 * When the player enters this trigger, kotak moves 24 units up its local y axis.
 */
using UnityEngine;

public class BackgrounKotakMove : MonoBehaviour {

	public GameObject kotak;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			kotak.transform.Translate (0, 24, 0);
		}	
	}
}
