/*
 * Creates a copy of car each time dailyTimer seconds of scaled game time have built up, carrying
 * any leftover time into the next interval.
 */
using UnityEngine;

public class carSpaner : MonoBehaviour {
	public GameObject car;
	public float dailyTimer = 0.9f;
	float timer;

	void Update ()
	{
		timer += Time.deltaTime;
		if (timer >= dailyTimer) {
			timer -= dailyTimer;
			Instantiate (car);
		}
	}
}
