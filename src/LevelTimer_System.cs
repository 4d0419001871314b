/*
 * After a delay started by callDay_lightSystem, rotates a directional light about its x axis each
 * frame, brightening it until the pitch first reaches 90, then dimming it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class LevelTimer_System : MonoBehaviour {
	public GameObject directionalLight; 
	public float directionalLight_Rotation_TimingLevel;
	public float dividingFactor,factor_ForIntensity;
	public bool limitTill_now,toggle_sunlight;

	void  Awake ()
	{

	}

	void Start(){
	}
	
	// Update is called once per frame
	void  Update (){
		if (limitTill_now == true) {
			// Once toggle_sunlight latches true, intensity only decreases, even if the pitch later
			// falls below 90.
			if (this.directionalLight.transform.eulerAngles.x < 90 && toggle_sunlight ==false) {
				this.directionalLight.GetComponent<Light> ().intensity += factor_ForIntensity;
				
			} else {
				this.directionalLight.GetComponent<Light> ().intensity -= factor_ForIntensity;
			}
			// Rotates Time.deltaTime / dividingFactor degrees per frame; with dividingFactor 0.1
			// that is 10 degrees per second.
			directionalLight.transform.Rotate(Time.deltaTime / dividingFactor,0,0);
			// The peak flag is set once the pitch has reached 90.
			if (this.directionalLight.transform.eulerAngles.x >= 90) {
				toggle_sunlight = true;
			}
		}
	
	}

	public void callDay_lightSystem(){		
		StartCoroutine (levelTiming_System ());
	}

	private IEnumerator levelTiming_System(){

		// Update does nothing until this delay ends and limitTill_now is set.
		yield	return new WaitForSeconds (directionalLight_Rotation_TimingLevel);
		limitTill_now = true;
	}
}
