/*
 * Moves this object along negative local x at speed units per second of scaled time.
 */
using UnityEngine;

public class MovingObstacles : MonoBehaviour {

	public float speed;

	void Start () {}

	void Update () {
		gameObject.transform.Translate(-speed * Time.deltaTime, 0, 0);
	}
}
