/*
 * Holds a reference to an AudioSource that is assigned from outside; it adds no behaviour of its
 * own.
 */
using UnityEngine;

public class audiomanager : MonoBehaviour {
	public AudioSource audioS;
}
