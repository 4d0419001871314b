// Stand-in for the Unity engine: only what src/ and the example host call; Engine.Frame plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityStandardAssets.ImageEffects { }

namespace UnityEngine.UI
{
	public class Image : Behaviour { }
	public class Button : Behaviour { public bool interactable; }
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine
{
	public struct Vector3 { public float x, y, z; }
	public struct Color { }
	public enum KeyCode { None, Escape }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		/// <summary>
		/// This stub also finds inactive objects; Unity's GameObject.Find returns only active ones.
		/// </summary>
		public static GameObject Find (string name) => Engine.scene.Find (o => o.name == name);
		/// <summary>
		/// Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 eulerAngles;
		List<Transform> children = new ();

		public void Rotate (float x, float y, float z)
		{
			eulerAngles = new Vector3 { x = (eulerAngles.x + x) % 360, y = (eulerAngles.y + y) % 360, z = (eulerAngles.z + z) % 360 };
		}

		public Transform GetChild (int index) => children[index];
		/// <summary>
		/// Unity's SetParent moves the transform out of its earlier parent; here it is only
		/// appended to the new parent's children.
		/// </summary>
		public void SetParent (Transform parent) { parent.children.Add (this); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Light : Behaviour { public float intensity; }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Engine.Run (routine); }
		public static void print (object message) { Debug.Log (message); }
	}

	public static class Engine
	{
		internal static List<GameObject> scene = new ();
		internal static List<(IEnumerator routine, float at)> routines = new ();

		internal static void Run (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		public static void Frame (float length)
		{
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			var behaviours = scene.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			foreach (var b in behaviours.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
				Call (b, "OnEnable");
			}
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in behaviours)
				Call (b, "Update");
			foreach (var r in routines.Where (r => r.at <= Time.time).ToList ()) {
				routines.Remove (r);
				Run (r.routine);
			}
			Input.pressed = KeyCode.None;
		}

		static void Call (MonoBehaviour b, string method)
		{
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, null);
		}
	}

	public static class Time { public static float deltaTime, time, timeScale = 1; }
	public static class Mathf { public static float Floor (float f) => (float)Math.Floor (f); }
	public static class Debug { public static void Log (object message) { Console.WriteLine (message); } }

	public static class Input
	{
		public static KeyCode pressed;
		public static bool GetKeyDown (KeyCode key) => key == pressed;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static Action<string> sceneLoader;

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Engine.scene.Clear ();
			Engine.routines.Clear ();
			sceneLoader?.Invoke (name);
		}
	}

	public static class PlayerPrefs
	{
		const string file = "prefs.txt";
		static Dictionary<string, string> prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p[0], p => p[1]) : new ();

		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out var v) ? int.Parse (v) : defaultValue;
		public static string GetString (string key) => prefs.TryGetValue (key, out var v) ? v : "";
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void DeleteAll () { prefs.Clear (); Save (); }

		public static void SetString (string key, string value)
		{
			prefs[key] = value;
			Save ();
		}

		static void Save () { File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value)); }
	}
}
