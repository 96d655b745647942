/*
 * Each frame moves its object along y by speed units per second of scaled game time, so the
 * default of -1 moves it down.
 */
using UnityEngine;

public class tarckmove : MonoBehaviour {
	public float speed = -1.0f;

	void Update ()
	{
		transform.Translate (0, speed * Time.deltaTime, 0);
	}
}
