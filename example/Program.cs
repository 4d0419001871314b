/*
 * Drives the game from the console: it loads the scene named by the first argument, or the main
 * menu, then reads commands line by line. After each command it plays one eighth-second frame and
 * prints the visible objects. Scenes.Load registers a builder that fills each freshly cleared
 * scene with the objects the scripts expect, and records them in a shared list that Status reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Load (args.Length > 0 ? args[0] : "MainMenu");
// Starting from an empty line makes the first pass only play a frame and print the opening status;
// the loop ends when input closes and ReadLine gives null.
for (var line = ""; line != null; line = Console.ReadLine ()) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		// A command is Escape, "wait <seconds>", or "<object> <method> [int]", which calls that
		// public method on every script of the named object, passing the integer if given.
		if (line == "Escape")
			Input.pressed = KeyCode.Escape;
		else if (words.Length > 1 && words[0] == "wait")
			Scenes.Wait (float.Parse (words[1]));
		else if (words.Length > 1)
			foreach (var b in GameObject.Find (words[0]).GetComponents<MonoBehaviour> ())
				b.GetType ().GetMethod (words[1])?.Invoke (b, words.Length > 2 ? new object[] { int.Parse (words[2]) } : null);
	} catch (Exception e) {
		// Reflection wraps what the method throws, so the base exception's message is printed; an
		// object name that isn't found also ends here.
		Console.WriteLine (e.GetBaseException ().Message);
	}
	Scenes.Wait (0.125f);
	Console.WriteLine (Scenes.Status ());
}

public static class Scenes
{
	static List<GameObject> shown = new ();
	/// <summary>
	/// Contains is a substring test, so a field whose name occurs anywhere in this list starts
	/// inactive.
	/// </summary>
	const string hidden = "inAppSheet loadingScreenObject level_selection truck_selection RateusDialoge Setting aboutus";

	public static void Load (string name)
	{
		// Set before loading so the builder runs inside LoadLevel, after the engine has emptied
		// the scene.
		Application.sceneLoader = scene => {
			shown.Clear ();
			if (scene == "Level1")
				Level1 ();
			else
				MainMenu ();
		};
		Application.LoadLevel (name);
	}

	public static void Wait (float seconds)
	{
		// Eight frames per second, rounded up: 1 gives 8 frames and 0.3 gives 3.
		for (var i = 0; i < seconds * 8; i++)
			Engine.Frame (0.125f);
	}

	/// <summary>
	/// Silent sources and non-interactable buttons are left out, and objects made without Make,
	/// such as Sound, Menu and Gameplay, never appear.
	/// </summary>
	public static string Status () => string.Join (" ", shown.Where (o => o.activeSelf).Select (o =>
		o.GetComponent<AudioSource> () is AudioSource a ? (a.isPlaying ? "music:" + o.name : "")
		: o.GetComponent<Button> () is Button b ? (b.interactable ? o.name + ":open" : "")
		: o.GetComponent<Text> () is Text t ? o.name + ":" + t.text
		: o.GetComponent<Light> () is Light l ? $"{o.name}:{o.transform.eulerAngles.x:0.#}deg,{l.intensity:0.##}"
		: o.name).Where (s => s != ""));

	static GameObject Make (string name, bool active = true)
	{
		var o = new GameObject (name);
		o.SetActive (active);
		shown.Add (o);
		return o;
	}

	static void MainMenu ()
	{
		var sound = new GameObject ("Sound").AddComponent<soundManagerGamePlay> ();
		var menu = new GameObject ("Menu").AddComponent<Menus_Script_Handler> ();
		foreach (var field in typeof (Menus_Script_Handler).GetFields ().Where (f => f.FieldType == typeof (GameObject)))
			field.SetValue (menu, Make (field.Name, !hidden.Contains (field.Name)));
		menu.soundManagerGamePlayhandler = sound;
		sound.MainMenuMusic = menu.MMSound.AddComponent<AudioSource> ();
		sound.SelectionScreenMusic = menu.LsSound.AddComponent<AudioSource> ();
		sound.ButtonClickSound = menu.ButtonClick = new GameObject ("ButtonClick").AddComponent<AudioSource> ();
		menu.level = new GameObject[3];
		for (var i = 0; i < 3; i++) {
			menu.level[i] = Make ("level" + (i + 1));
			menu.level[i].AddComponent<Button> ();
			new GameObject ("lock").AddComponent<Image> ().transform.SetParent (menu.level[i].transform);
		}
	}

	static void Level1 ()
	{
		var sun = Make ("Sun");
		sun.AddComponent<Light> ();
		var day = sun.AddComponent<LevelTimer_System> ();
		day.directionalLight = sun;
		day.directionalLight_Rotation_TimingLevel = 3;
		day.dividingFactor = 0.1f;
		day.factor_ForIntensity = 0.01f;
		var gameplay = new GameObject ("Gameplay");
		gameplay.AddComponent<Gameplay_Script_Handler> ().levelFailDialog = Make ("LevelFailDialog", false);
		var timer = gameplay.AddComponent<TimeScript> ();
		timer.TimerText = Make ("Timer").AddComponent<Text> ();
		timer.TimerVal = 90;
		timer.mm_ss = true;
	}
}
