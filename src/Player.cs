/*
 * Acts on trigger contacts by tag: Obstacle calls GameManager.Fail, Spawn calls SpawnObstacles,
 * and other tags do nothing.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Obstacle") {
			GameManager.instance.Fail ();
		} else if (col.gameObject.tag == "Spawn") {
			GameManager.instance.SpawnObstacles ();
		}
	}
}
