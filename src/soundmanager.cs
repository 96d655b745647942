/*
 * Switches the global AudioListener volume fully on (1) or fully off (0).
 */
using UnityEngine;

public class soundmanager : MonoBehaviour {

	public void activ ()
	{
		AudioListener.volume = 1;
	}

	public void mute ()
	{
		AudioListener.volume = 0;
	}
}
