/*
 * Opens the level-fail dialog and stops game time by zeroing the time scale.
 */
using UnityEngine;

public class Gameplay_Script_Handler : MonoBehaviour {

	public GameObject levelFailDialog;

	public void level_fail_dailoug () {
		levelFailDialog.SetActive (true);
		Time.timeScale = 0;
	}
}
