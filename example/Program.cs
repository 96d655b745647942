// Does the engine's part for the game: builds the scene in code as the game's scenes wire the scripts,
// runs its frames and presses the buttons named on the command line (Component.method[:arg], wait:S).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Makes double.Parse read wait:1.5, and the 0.## formats print with a dot, whatever the machine's
// locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
UImanager ui;
highspeed hs;
last over;
var quit = false;
// Application.Quit only raises this event, so the flag lets the loop stop after printing the line
// for the argument that quit.
Application.quitting += () => quit = true;
Build ();
foreach (var arg in args) {
	var note = "";
	if (arg.StartsWith ("wait:")) {
		// Runs Math.Round(S × 50) frames of 0.02 s each at time scale 1, so wait:1.1 gives 55
		// frames.
		Engine.Run (double.Parse (arg.Substring (5)));
	} else {
		// UImanager.pause splits into UImanager and pause, and X.m:7 gives the call m with the
		// argument 7; an argument with no dot leaves one part, which the check below skips.
		var parts = arg.Split ('.', 2);
		var call = parts[^1].Split (':', 2);
		// Searches every object, active or not, and takes the first behaviour whose class name
		// matches.
		var target = Engine.scene.SelectMany (o => o.GetComponents<MonoBehaviour> ()).FirstOrDefault (c => c.GetType ().Name == parts[0]);
		var method = target?.GetType ().GetMethod (call[0]);
		// The method must take exactly as many parameters as there are arguments after the colon
		// (none or one); the argument is passed as a string.
		if (parts.Length < 2 || method == null || method.GetParameters ().Length != call.Length - 1) {
			note = " (no such component or method: skipped)";
		} else {
			method.Invoke (target, call.Skip (1).ToArray ());
		}
	}
	// LoadLevel empties the scene, so a button that changed level leaves nothing to print; Build
	// recreates the objects and points ui, hs and over at the new ones.
	if (Engine.scene.Count == 0) {
		Build ();
	}
	var track = hs.MyTrach1;
	var active = Engine.scene.Where (o => o.activeSelf).Select (o => o.name);
	Console.WriteLine ($"{arg}{note}: level={Application.loadedLevelName} time={Time.time:0.##} timeScale={Time.timeScale} [{ui.scoreText.text}] [{ui.hightScoreText.text}]"
		+ $" Sound={PlayerPrefs.GetString ("Sound")} volume={AudioListener.volume} music={(ui.audioM.audioS.isPlaying ? "playing" : "paused")}"
		+ $" track={track.speed} trackY={track.transform.position.y:0.##} spawnEvery={hs.CarSpanner.dailyTimer} spawned={Engine.scene.Count (o => o.name == "car(Clone)")}"
		+ $" over2={over.MyAnimate.GetBool ("over2")} active={string.Join (",", active)}");
	if (quit) {
		break;
	}
}

// Every level opens this one scene; its first frame runs every script's Start.
void Build ()
{
	// Each public GameObject field of GMG gets a fresh object named after the field.
	var gmg = Add<GMG> ("GMG");
	foreach (var field in typeof (GMG).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
		field.SetValue (gmg, new GameObject (field.Name));
	}
	ui = Add<UImanager> ("UImanager");
	ui.scoreText = Add<Text> ("scoreText");
	ui.hightScoreText = Add<Text> ("hightScoreText");
	ui.playbtn = Add<Button> ("playbtn");
	ui.pausebtn = Add<Button> ("pausebtn");
	ui.soundButton = Add<Button> ("soundButton");
	ui.mute = Add<Button> ("mute");
	ui.audioM = Add<audiomanager> ("audiomanager");
	ui.audioM.audioS = ui.audioM.gameObject.AddComponent<AudioSource> ();
	ui.audioM.audioS.Play ();
	ui.mysound = Add<soundmanager> ("soundmanager");
	ui.anim = Add<Animator> ("anim");
	ui.anim2 = Add<Animator> ("anim2");
	hs = Add<highspeed> ("highspeed");
	hs.MyTrach1 = Add<tarckmove> ("track1");
	hs.MyTrach2 = Add<tarckmove> ("track2");
	hs.MyTrach3 = Add<tarckmove> ("track3");
	hs.MyTrach4 = Add<tarckmove> ("track4");
	hs.MyParticle = new GameObject ("MyParticle");
	hs.MyParticle.SetActive (false);
	hs.CarSpanner = Add<carSpaner> ("carSpaner");
	hs.CarSpanner.car = new GameObject ("car");
	// Clones copy only the name and active state, so every spawned car is inactive and has no
	// components.
	hs.CarSpanner.car.SetActive (false);
	over = Add<last> ("last");
	over.MyAnimate = over.gameObject.AddComponent<Animator> ();
	// This frame advances time by 0.02 s × timeScale and calls Start on every active behaviour.
	Engine.Frame ();
}

static T Add<T> (string name) where T : Component, new ()
{
	return new GameObject (name).AddComponent<T> ();
}
