/*
 * Plays or stops three assigned audio sources: menu music, selection-screen music and a click
 * sound; an unassigned source throws when used.
 */
using UnityEngine;

public class soundManagerGamePlay : MonoBehaviour {

	public AudioSource MainMenuMusic, SelectionScreenMusic, ButtonClickSound;

	public void PlayMainMenuMusic () {
		MainMenuMusic.Play ();
	}

	public void PlaySelectionScreenMusic () {
		SelectionScreenMusic.Play ();
	}

	public void StopSelectionScreenMusic () {
		SelectionScreenMusic.Stop ();
	}

	public void playButtonClickedSound () {
		ButtonClickSound.Play ();
	}
}
