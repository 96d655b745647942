/*
 * Sets the Animator bool "over2" to true when the object starts.
 */
using UnityEngine;

public class last : MonoBehaviour {
	public Animator MyAnimate;

	void Start ()
	{
		MyAnimate.SetBool ("over2", true);
	}

	void Update ()
	{
	
	}
}
