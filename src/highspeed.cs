/*
 * Switches between two speed presets by setting four track movers, a spawner timer and a particle
 * object together, and any reference left unassigned is skipped.
 */
using UnityEngine;

public class highspeed : MonoBehaviour {
	
	public tarckmove MyTrach1;
	public tarckmove MyTrach2;
	public tarckmove MyTrach3;
	public tarckmove MyTrach4;
	public GameObject MyParticle;
	public carSpaner CarSpanner;

	void Start()
	{
	}
	
	
	void Update ()
	{
	
	}

	public void HighSpeed()
	{
		if (MyParticle != null) {
			MyParticle.SetActive (true);
		}
		if (CarSpanner != null) {
			CarSpanner.dailyTimer = 0.5f;
		}
		if (MyTrach1 != null) {
			// The value -1.6 is 1.6 times the normal -1.0 set in NormalSpeed, and the spawner
			// timer drops from 0.9 to 0.5 to match.
			MyTrach1.speed = -1.6f;
		}
		if (MyTrach2 != null) {
			MyTrach2.speed = -1.6f;
		}
		if (MyTrach3 != null) {
			MyTrach3.speed = -1.6f;
		}
		if (MyTrach4 != null) {
			MyTrach4.speed = -1.6f;
		}
			
	}

	public void NormalSpeed()
	{
		if (MyParticle != null) {
			MyParticle.SetActive (false);
		}
		if (CarSpanner != null) {
			CarSpanner.dailyTimer = 0.9f;
		}
		if (MyTrach1 != null) {
			MyTrach1.speed = -1.0f;
		}
		if (MyTrach2 != null) {
			MyTrach2.speed = -1.0f;
		}
		if (MyTrach3 != null) {
			MyTrach3.speed = -1.0f;
		}
		if (MyTrach4 != null) {
			MyTrach4.speed = -1.0f;
		}
	}
}
