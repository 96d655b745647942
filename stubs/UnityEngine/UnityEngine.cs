// A stand-in for the Unity engine, which can't be had here: only the members that the game's scripts,
// the example and the tests call, and the engine's player loop (Engine) that runs the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<(string method, double due, float rate)> repeats = new List<(string, double, float)> ();

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			repeats.Add ((methodName, Time.now + time, repeatRate));
		}

		/// <summary>
		/// Gives a bare object with the name plus (Clone) and the original's active state, and
		/// copies no components or children, unlike Unity, which clones the whole object.
		/// </summary>
		public static GameObject Instantiate (GameObject original)
		{
			var copy = new GameObject (original.name + "(Clone)");
			copy.SetActive (original.activeSelf);
			return copy;
		}

		internal void Call (string method)
		{
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public class GameObject
	{
		public string name;
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Engine.scene.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public class Transform
	{
		public Vector3 position;

		public void Translate (float x, float y, float z)
		{
			position.x += x;
			position.y += y;
			position.z += z;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run, unlike Unity, which saves them to disk between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static string GetString (string key)
		{
			return prefs.GetValueOrDefault (key) as string ?? "";
		}

		public static void SetString (string key, string value)
		{
			prefs[key] = value;
		}

		public static int GetInt (string key)
		{
			return prefs.GetValueOrDefault (key) as int? ?? 0;
		}

		public static void SetInt (string key, int value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; }
		public static event Action quitting;

		// Loading a level destroys the scene's objects; the new level's objects are built by whoever holds the scenes.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Engine.scene.Clear ();
		}

		/// <summary>
		/// Raises quitting and returns, so execution goes on, unlike a Unity player, which shuts
		/// down.
		/// </summary>
		public static void Quit ()
		{
			quitting?.Invoke ();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.GetValueOrDefault (name);
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>The player loop: 50 frames a second of game time.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject> ();

		/// <summary>One frame: time moves on, new behaviours Start, due InvokeRepeating calls run, then every Update.</summary>
		public static void Frame ()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.now += Time.deltaTime;
			var live = scene.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToArray ();
			foreach (var b in live.Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in live) {
				for (int i = 0; i < b.repeats.Count; i++) {
					var r = b.repeats[i];
					if (r.due <= Time.now) {
						b.repeats[i] = (r.method, r.due + r.rate, r.rate);
						b.Call (r.method);
					}
				}
			}
			foreach (var b in live) {
				b.Call ("Update");
			}
		}

		public static void Run (double seconds)
		{
			for (int i = 0; i < Math.Round (seconds * 50); i++) {
				Frame ();
			}
		}

		/// <summary>Empties the scene and resets time and volume, as between tests.</summary>
		public static void Clear ()
		{
			scene.Clear ();
			Time.now = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	/// <summary>
	/// This stub has no members, unlike Unity's Button, which has onClick and the rest of
	/// Selectable.
	/// </summary>
	public class Button : Component
	{
	}
}
