/*
 * xUnit tests drive the game's scripts through the stub player loop: each test builds only the
 * objects a script reads, runs frames with Engine.Frame or Engine.Run, then checks object
 * activity, PlayerPrefs, the loaded level, the time scale and text. Engine.scene, Time,
 * AudioListener and PlayerPrefs are static, so the constructor resets them and parallel runs are
 * turned off for the assembly. Names given to objects matter only where Active reports them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GameTests ()
	{
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
	}

	static T Add<T> (string name = "o") where T : Component, new ()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Names each object after its field, so Active reports field names such as MercActiv.
	/// </summary>
	static GMG Garage ()
	{
		var gmg = Add<GMG> ();
		foreach (var field in typeof (GMG).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			field.SetValue (gmg, new GameObject (field.Name));
		}
		return gmg;
	}

	/// <summary>
	/// Joins the names of the active objects in the order given; the result is empty when none are
	/// active.
	/// </summary>
	static string Active (params GameObject[] objects)
	{
		return string.Join (",", objects.Where (o => o.activeSelf).Select (o => o.name));
	}

	static string Markers (GMG g)
	{
		return Active (g.AudiActiv, g.MercActiv, g.VlozvaActivl, g.FerariActiv);
	}

	/// <summary>
	/// Buttons are named play, pause, sound and mute for Active, and the music starts playing as it
	/// does in the scene.
	/// </summary>
	static UImanager Ui ()
	{
		var ui = Add<UImanager> ();
		ui.scoreText = Add<Text> ();
		ui.hightScoreText = Add<Text> ();
		ui.playbtn = Add<Button> ("play");
		ui.pausebtn = Add<Button> ("pause");
		ui.soundButton = Add<Button> ("sound");
		ui.mute = Add<Button> ("mute");
		ui.mysound = Add<soundmanager> ();
		ui.audioM = Add<audiomanager> ();
		ui.audioM.audioS = Add<AudioSource> ();
		ui.audioM.audioS.Play ();
		return ui;
	}

	[Fact]
	public void PickingACarMarksItAndStoresItsLetter ()
	{
		var g = Garage ();
		// Runs Start once before the pick so that the pick is tested on a started object.
		Engine.Frame ();
		g.SelectedCar ("mercedes");
		Assert.Equal ("MercActiv", Markers (g));
		Assert.Equal ("b", PlayerPrefs.GetString ("CarModel"));
	}

	[Fact]
	public void SelectedCarKeepsToItsThresholdsAndIgnoresUnknownModels ()
	{
		// Each model is tried one below its threshold (the marker stays on Audi), then exactly at
		// it; for ferari, HSP 599 keeps AudiActiv and 600 gives FerariActiv. An unknown model
		// afterwards changes nothing.
		foreach (var (model, hsp, marker) in new[] { ("volvagen", 200, "VlozvaActivl"), ("ferari", 600, "FerariActiv"), ("mercedes", 1000, "MercActiv") }) {
			var g = Garage ();
			g.SelectedCar ("audi");
			g.HSP = hsp - 1;
			g.SelectedCar (model);
			Assert.Equal ("AudiActiv", Markers (g));
			g.HSP = hsp;
			g.SelectedCar (model);
			Assert.Equal (marker, Markers (g));
			g.SelectedCar ("bmw");
			Assert.Equal (marker, Markers (g));
		}
	}

	[Fact]
	public void GarageShowsTheStoredPickOnOpening ()
	{
		PlayerPrefs.SetString ("CarModel", "c");
		var g = Garage ();
		Engine.Frame ();
		Assert.Equal ("VlozvaActivl", Markers (g));
	}

	[Fact]
	public void GarageWithNoOrAnUnknownPickLeavesTheMarkersAsPlaced ()
	{
		// An empty pick and the unknown letter x are each expected to leave all four markers
		// active as created.
		foreach (var stored in new[] { "", "x" }) {
			PlayerPrefs.SetString ("CarModel", stored);
			var g = Garage ();
			Engine.Frame ();
			Assert.Equal ("AudiActiv,MercActiv,VlozvaActivl,FerariActiv", Markers (g));
		}
	}

	[Fact]
	public void LockedCarsPanelsAreHidden ()
	{
		var g = Garage ();
		Engine.Frame ();
		Assert.Equal ("AudiPanel", Active (g.AudiPanel, g.MercPanel, g.VlozvaPanel, g.FerariPanel));
	}

	[Fact]
	public void LevelShowsOnlyThePickedCar ()
	{
		var g = Garage ();
		// Start runs only in the first of these frames, so each later change of the stored letter
		// must be taken up frame by frame on the same object.
		foreach (var (letter, car) in new[] { ("a", "AudiCar"), ("b", "MercCar"), ("c", "VlozvaCar"), ("d", "FerariCar") }) {
			PlayerPrefs.SetString ("CarModel", letter);
			Engine.Frame ();
			Assert.Equal (car, Active (g.AudiCar, g.MercCar, g.VlozvaCar, g.FerariCar));
		}
	}

	[Fact]
	public void ButtonsLoadTheirScenes ()
	{
		var ui = Add<UImanager> ();
		var g = Add<GMG> ();
		// Each tuple holds a target, a method invoked with no arguments and the level expected;
		// GMG.menu is expected to load menu1, not menu.
		foreach (var (target, method, level) in new (object, string, string)[] {
			(ui, "play", "level1"), (ui, "level1", "level1"), (ui, "cars", "cars"), (ui, "garage", "cars"),
			(ui, "platform", "platf"), (ui, "tracks", "platf"), (ui, "menu", "menu"), (ui, "menu1", "menu1"),
			(ui, "ScoreS", "score"), (g, "level1", "level1"), (g, "cars", "cars"), (g, "menu", "menu1") }) {
			target.GetType ().GetMethod (method).Invoke (target, null);
			Assert.Equal (level, Application.loadedLevelName);
		}
		var quit = false;
		Application.quitting += () => quit = true;
		// exit is expected to raise Application.quitting.
		ui.exit ();
		Assert.True (quit);
	}

	[Fact]
	public void ScoreCountsGameTimeAndStopsWhilePaused ()
	{
		var ui = Ui ();
		// Ten seconds are 500 frames; the score text is expected to read 23 after them.
		Engine.Run (10);
		Assert.Equal ("score : 23", ui.scoreText.text);
		// With a time scale of 0 every deltaTime is 0 and Time.time stands still, so five more
		// seconds must leave the text unchanged.
		Time.timeScale = 0;
		Engine.Run (5);
		Assert.Equal ("score : 23", ui.scoreText.text);
	}

	[Fact]
	public void HighScoreFollowsTheScoreOnceReachedAndShowsInALaterScene ()
	{
		// A stored high score of 5 is still shown after 2 s and is expected to follow the score up
		// to 23 by 10 s.
		PlayerPrefs.SetInt ("hight score", 5);
		var ui = Ui ();
		Engine.Run (2);
		Assert.Equal ("high score : 5", ui.hightScoreText.text);
		Engine.Run (8);
		Assert.Equal ("high score : 23", ui.hightScoreText.text);
		// menu clears only the scene, so PlayerPrefs keep 23 and a fresh UI is expected to show it
		// after its first frame.
		ui.menu ();
		ui = Ui ();
		Engine.Frame ();
		Assert.Equal ("high score : 23", ui.hightScoreText.text);
	}

	[Fact]
	public void PauseAndResume ()
	{
		var ui = Ui ();
		Engine.Frame ();
		(float, bool, string) State () => (Time.timeScale, ui.audioM.audioS.isPlaying, Active (ui.playbtn.gameObject, ui.pausebtn.gameObject));
		// State gives the time scale, whether music plays and which of play and pause is shown;
		// the first pause is expected to stop time and music and show play, the second to restore
		// them.
		ui.pause ();
		Assert.Equal ((0f, false, "play"), State ());
		ui.pause ();
		Assert.Equal ((1f, true, "pause"), State ());
		// At a time scale of 0.5, pause is expected to change nothing at all.
		Time.timeScale = 0.5f;
		ui.pause ();
		Assert.Equal ((0.5f, true, "pause"), State ());
		Time.timeScale = 1;
		// Leaves the game paused before going to the menu; LoadLevel does not reset Time, yet the
		// new UI is expected to run at 1 with music playing.
		ui.pause ();
		ui.menu ();
		ui = Ui ();
		Engine.Frame ();
		Assert.Equal ((1f, true, "pause"), State ());
	}

	[Fact]
	public void SoundOffAndOn ()
	{
		var ui = Ui ();
		Engine.Frame ();
		// Both buttons start active; SoundActiv is expected to give volume 0 and show only mute,
		// and muteV to give volume 1 and show only sound.
		Assert.Equal ("sound,mute", Active (ui.soundButton.gameObject, ui.mute.gameObject));
		ui.SoundActiv ();
		Engine.Frame ();
		Assert.Equal (("mute", 0f), (Active (ui.soundButton.gameObject, ui.mute.gameObject), AudioListener.volume));
		ui.muteV ();
		Engine.Frame ();
		Assert.Equal (("sound", 1f), (Active (ui.soundButton.gameObject, ui.mute.gameObject), AudioListener.volume));
	}

	[Fact]
	public void StartAnimations ()
	{
		var ui = Add<UImanager> ();
		ui.anim = Add<Animator> ();
		ui.anim2 = Add<Animator> ();
		var over = Add<last> ();
		over.MyAnimate = Add<Animator> ();
		// One frame is expected to set playing, play and over2 on the three animators.
		Engine.Frame ();
		Assert.True (ui.anim.GetBool ("playing") && ui.anim2.GetBool ("play") && over.MyAnimate.GetBool ("over2"));
	}

	[Fact]
	public void HighSpeedAndBack ()
	{
		var hs = Add<highspeed> ();
		var tracks = new[] { hs.MyTrach1 = Add<tarckmove> (), hs.MyTrach2 = Add<tarckmove> (), hs.MyTrach3 = Add<tarckmove> (), hs.MyTrach4 = Add<tarckmove> () };
		hs.MyParticle = new GameObject ("particle");
		hs.MyParticle.SetActive (false);
		hs.CarSpanner = Add<carSpaner> ();
		hs.CarSpanner.car = new GameObject ("car");
		// 1.1 s is 55 frames; tracks at -1.76 mean a speed of -1.6, and an interval of 0.5 s
		// spawns cars at 0.5 s and 1.0 s, two in all.
		hs.HighSpeed ();
		Engine.Run (1.1);
		Assert.Equal ("particle", Active (hs.MyParticle));
		Assert.Equal (0.5f, hs.CarSpanner.dailyTimer);
		Assert.All (tracks, t => Assert.Equal (-1.6 * 1.1, t.transform.position.y, 3));
		Assert.Equal (2, Engine.scene.Count (o => o.name == "car(Clone)"));
		// After NormalSpeed, one more second takes the tracks from -1.76 to -2.76 (speed -1), and
		// the leftover 0.1 s plus the 0.9 s interval gives one more car.
		hs.NormalSpeed ();
		Engine.Run (1);
		Assert.Equal ("", Active (hs.MyParticle));
		Assert.Equal (0.9f, hs.CarSpanner.dailyTimer);
		Assert.All (tracks, t => Assert.Equal (-2.76, t.transform.position.y, 3));
		Assert.Equal (3, Engine.scene.Count (o => o.name == "car(Clone)"));
		// A highspeed with no fields set; with no assertion, the test only requires HighSpeed not
		// to throw.
		Add<highspeed> ().HighSpeed ();
	}
}
