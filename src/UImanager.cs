/*
 * Runs the in-game HUD and menu buttons: it counts score on a timer, keeps a saved high score,
 * mirrors a saved sound setting onto two buttons and a sound manager, toggles pause, and loads
 * scenes by name. Settings pass through the PlayerPrefs keys "Sound" and "hight score", so a
 * button handler only writes a value and Update applies it on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UImanager : MonoBehaviour 
{
	public Text scoreText;
	public int score;

	public Text hightScoreText;
	public int highSccore;

	private bool gameOver;

	public Button[] buttons;
	public Button btn;
	public Button btn1;
	public Button btn3;

	public UImanager myUI;
	public audiomanager audioM;

	public bool sound;
	public Button playbtn;
	public Button pausebtn;

	public Animator anim;
	public Animator anim2;
	public Button soundButton;
	public Button mute;
	public string SoundText;
	public soundmanager mysound;

	void Start () 
	{
		// Only the stored values "SoundActiv" and "SoundMute" change the buttons, and any other
		// value leaves both as they were placed in the scene.
		if (soundButton != null) {
			SoundText = PlayerPrefs.GetString ("Sound");
			if (SoundText == "SoundActiv") {
				soundButton.gameObject.SetActive (true);
				mute.gameObject.SetActive (false);
				if (mysound != null) {
					mysound.activ ();
				}
			}
			if (SoundText == "SoundMute") {
				soundButton.gameObject.SetActive (false);
				mute.gameObject.SetActive (true);
				if (mysound != null) {
					mysound.mute ();
				}
			}
		}


		if (playbtn != null) {
			playbtn.gameObject.SetActive (false);
			pausebtn.gameObject.SetActive (true);
		}

		gameOver = false;
		score = 0;
		// A scene left while paused starts with time running again.
		Time.timeScale = 1;
		// The first tick comes after 1 second and then every 0.4 seconds, so score grows by about
		// 2.5 per second while gameOver is false.
		InvokeRepeating ("scoreUpdate", 1.0f, 0.4f);

		if (anim != null) {
			anim.SetBool ("playing", true);
		}
		if (anim2 != null) {
			anim2.SetBool ("play", true);
		}

		highSccore = PlayerPrefs.GetInt ("hight score");

		if (hightScoreText != null) {
			hightScoreText.text = "high score : " + highSccore;
		}
	}

	void Update () 
	{

		if (scoreText != null) {
			scoreText.text = "score : " + score;
		}

		if (hightScoreText != null) {
			// The stored value is read before it is updated, so the label lags one frame: with 40
			// stored and a score of 41 it shows 40, writes 41, then shows 41 on the next frame.
			highSccore = PlayerPrefs.GetInt ("hight score");
			hightScoreText.text = "high score : " + highSccore;

			if (score >= highSccore) {
				PlayerPrefs.SetInt ("hight score", score);
			}
		}

		if (soundButton != null) {
			SoundText = PlayerPrefs.GetString ("Sound");
			if (SoundText == "SoundActiv") {
				soundButton.gameObject.SetActive (true);
				mute.gameObject.SetActive (false);
				if (mysound != null) {
					mysound.activ ();
				}
			}
			if (SoundText == "SoundMute") {
				soundButton.gameObject.SetActive (false);
				mute.gameObject.SetActive (true);
				if (mysound != null) {
					mysound.mute ();
				}
			}
		}
	}
	
	void scoreUpdate()
	{
		if (gameOver == false) {
			score++;
		}
	}

	public void play()
	{
		Application.LoadLevel ("level1");
	}

	public void cars()
	{
		Application.LoadLevel ("cars");
	}

	public void platform()
	{
		Application.LoadLevel ("platf");
	}

	/// <summary>
	/// Only time scales of exactly 1 and 0 are handled, and each branch flips the scale, pauses or
	/// resumes audioM.audioS, and swaps which of the two buttons is visible.
	/// </summary>
	public void pause()
	{
		if (Time.timeScale == 1) {
			Time.timeScale = 0;
			audioM.audioS.Pause ();

		
			pausebtn.gameObject.SetActive (false);
			playbtn.gameObject.SetActive (true);


		} else if (Time.timeScale == 0) {
			Time.timeScale = 1;
			audioM.audioS.Play ();
		
			playbtn.gameObject.SetActive (false);
			pausebtn.gameObject.SetActive (true);

		}
	}

	public void menu()
	{
		Application.LoadLevel ("menu");
	}

	public void exit()
	{
		Application.Quit ();
	}

	public void level1()
	{
		Application.LoadLevel ("level1");
	}

	public void garage()
	{
		Application.LoadLevel ("cars");
	}

	public void menu1()
	{
		Application.LoadLevel ("menu1");
	}

	public void tracks()
	{
		Application.LoadLevel ("platf");
	}

	public void ScoreS()
	{
		Application.LoadLevel ("score");
	}

	/// <summary>
	/// muteV stores the active setting and SoundActiv stores the mute setting, and Update then
	/// shows the other button on the next frame.
	/// </summary>
	public void muteV()
	{
		PlayerPrefs.SetString ("Sound", "SoundActiv");
	}

	public void SoundActiv()
	{
		PlayerPrefs.SetString ("Sound", "SoundMute");
	}
}
