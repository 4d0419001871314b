/*
 * Counts TimerVal down by one each second using a coroutine that restarts itself. Each tick writes
 * either the plain number or mm:ss to TimerText, and Stop freezes both the count and the text.
 * Every frame, Update calls level_fail_dailoug on the Gameplay_Script_Handler of the same object
 * while the value is zero.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class TimeScript : MonoBehaviour {

	private float minutes;
	private float seconds;
	private float temp;

	public Text TimerText;
	public float TimerVal;
	public bool mm_ss;
	public bool Stop;
	// Use this for initialization
	void Start () {
		TimerText.text = TimerVal.ToString ();
	}
	
	void OnEnable () {
		StartCoroutine (TimeCounter());
	}

	IEnumerator TimerStart(){
		
		yield return new WaitForSeconds (3);
		StartCoroutine (TimeCounter());
		
	}	

	IEnumerator TimeCounter(){
		yield return new WaitForSeconds (1);
		if (!Stop) {
			TimerVal = TimerVal- 1;
		}
		
		if (mm_ss) {
			
			// Example: 125 ticks to 124, giving minutes 2 and seconds 4, shown as "02:04".
			minutes = Mathf.Floor (TimerVal/60);
			
			seconds	 =  TimerVal % 60;
			if (!Stop) {
				TimerText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			}
			
		} else {
			if (!Stop) {	
				TimerText.text = TimerVal.ToString ();
			}
		}

		// Schedules the next tick. Coroutines end when the object is disabled, and OnEnable starts
		// a fresh chain.
		StartCoroutine (TimeCounter());

	}
	
	// Update is called once per frame
	void Update () {
		
		if (TimerVal == 0) {
		
			gameObject.GetComponent<Gameplay_Script_Handler>().level_fail_dailoug();
		}
		
		
	}
	
	
}
