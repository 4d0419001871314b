/*
 * Runs the main menu scene. Awake saves the loading-screen mode, and Start shows a banner, sets
 * the frame rate and hides the remove-ads button if ads were already removed. Button handlers
 * switch panels and music through the shared sound manager. playButton opens level selection,
 * which enables level buttons up to the saved unlock count. Purchases go through GSSInAppPurchases
 * with this object as the callback, and PurchaseSuccessful applies each result by product id.
 * PlayLevel saves the chosen level before loading the gameplay scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
	public GameObject PlayButton, inAppSheet, RemoveAdsButton, loadingScreenObject, main_menu_screen, level_selection, truck_selection, unlockAllButton, restore;
	public GameObject[]  level;
	public int playerPrefUnlockValue;
	private Color aplhaValue;
	private Image img;

	public soundManagerGamePlay soundManagerGamePlayhandler;
	public GameObject MMSound;
	public GameObject LsSound;

	public AudioSource ButtonClick;
	public GameObject RateusDialoge;
	public GameObject Setting;
	public GameObject aboutus;
	public GameObject lockImage;

	public bool inLevelSelection;
	public bool usingSingle_LoadingScreen;

	/// <summary>
	/// Each time the scene loads, writes "Yes" or "No" under "Using_MultiLoading" from the
	/// inspector flag.
	/// </summary>
	void Awake(){
		if (usingSingle_LoadingScreen) {
			PlayerPrefs.SetString ("Using_MultiLoading", "No");
		} else {
			PlayerPrefs.SetString ("Using_MultiLoading", "Yes");
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Time.timeScale carries over between scenes, so this undoes a pause left over from
		// gameplay.
		Time.timeScale = 1;
		ConsoliGSSUtills.showBanner ();
		Application.targetFrameRate = 100;

		// Only a stored 1 hides the button; a missing key reads as 0 and leaves it visible.
		if (PlayerPrefs.GetInt ("RemoveAds",0) == 1) {
			RemoveAdsButton.SetActive(false); 
		}
		soundManagerGamePlayhandler.PlayMainMenuMusic ();

	}

	public void FreeMode ()
	{
	}

	public void careerMode ()
	{
	}

	public void CrossButton ()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
	}

	
	
	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2f);
	}
	
	void Update ()
	{
		// Escape is the Android back key. It shows the exit ad only while the main menu panel is
		// active, so pressing back on other panels does nothing here.
		if (Input.GetKeyDown (KeyCode.Escape) && main_menu_screen.activeSelf)
			ConsoliGSSUtills.showExitAd ();
	}
	
	public void rateUSButton ()
	{
		RateusDialoge.SetActive (true);
	}
	public void SettingClicked(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		Setting.SetActive (true);
	}
	public void SettingClickedOff(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		Setting.SetActive (false);
	}
	public void AboutUsOff(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		aboutus.SetActive (false);
	}
	
	public void AboutUsClicked(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		aboutus.SetActive (true);
	}


	
	
	/// <summary>
	/// Called back by GSSInAppPurchases. The two checks are independent exact string matches, and
	/// any other id is ignored.
	/// </summary>
	public void PurchaseSuccessful (string Id)
	{

		if (Id.Equals ("com.elritro.offroad.multi.truck.transport.removeads")) {
			RemoveAdsButton.SetActive (false); 
			Debug.Log("remove ads succees");
			ConsoliGSSUtills.removeAds ();
			ConsoliGSSUtills.logScreen ("Remove Ads Inapp");
			
		} 
		if (Id.Equals ("com.elritro.offroad.multi.truck.transport.unlockall")) {
			Debug.Log("unlock trucks succees");
			unlockAllButton.SetActive(false);
			ConsoliGSSUtills.logScreen ("unlock all Inapp");
			// Loop runs i = 1, 2, 3, so it sets unLockTruck1 through unLockTruck3 to 1; there is
			// no unLockTruck0.
			for (int i=1; i<4; i++) {
				PlayerPrefs.SetInt("unLockTruck"+i,1);
			}
			lockImage.SetActive(false);
		}
		
	}

	public void RemoveAdsButtonPressed (){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		handlerIAPItem ("com.elritro.offroad.multi.truck.transport.removeads");
	}


	public void UnlockAllButtonPressed ()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		handlerIAPItem ("com.elritro.offroad.multi.truck.transport.unlockall");
	}
	
	public void PurchaseCanceled (string sku)
	{
	}

	
	public void handlerIAPItem (string id)
	{
		// Passes this object as the IGSSInAppPurchases receiver, so the result arrives at
		// PurchaseSuccessful or PurchaseCanceled.
		GSSInAppPurchases.PurchaseItem  (id, this);
	}

	public void playButton ()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.MainMenuMusic.Stop ();
		soundManagerGamePlayhandler.PlaySelectionScreenMusic ();
		main_menu_screen.SetActive (false);
		level_selection.SetActive (true);
		inLevelSelection = true;
		level_selection_initaliztion ();
	}

	public void ButtonTruckSelection ()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.MainMenuMusic.Stop ();
		soundManagerGamePlayhandler.PlaySelectionScreenMusic ();
		level_selection.SetActive (false);
		truck_selection.SetActive (true);
	}

	public void RestoreButtonClick ()
	{



	}
	
	public void level_selection_initaliztion ()
	{
		print ("i was here");
		//unlock the previous levels.
		Time.timeScale = 1;
		// The key defaults to 0 when unset. With 10 level buttons, a stored 10 or more hides the
		// unlock-all button.
		if (PlayerPrefs.GetInt ("unlockLevel") >= level.Length) {
			unlockAllButton.SetActive(false);
		}
		levelCheck ();
	
	}
	
	public void levelCheck ()
	{
		// Defaults to 1, so the first level is playable on a fresh install. Example: a stored 3
		// makes level[0] to level[2] clickable and hides each one's first-child Image. The loop
		// assumes the count is no larger than level.Length.
		playerPrefUnlockValue = PlayerPrefs.GetInt ("unlockLevel", 1);
		for (int i = 0; i < playerPrefUnlockValue; i++) {
			level[i].GetComponent<Button>().interactable = true;
			level[i].transform.GetChild (0).GetComponent<Image> ().enabled = false;
		}
		
	}

	public void PlayLevel (int levelNumber){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		StartCoroutine (loadScreenDisplay());
		// Saved before the scene load so the selection outlives this scene.
		PlayerPrefs.SetInt ("Selected_level", levelNumber);
		Application.LoadLevel ("Level1");
		
	}

	/// <summary>
	/// Reverses playButton: main menu music back on, selection music off, panels swapped.
	/// </summary>
	public void backButton (){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.PlayMainMenuMusic ();
		soundManagerGamePlayhandler.StopSelectionScreenMusic ();
		main_menu_screen.SetActive (true);
		level_selection.SetActive (false);
		inLevelSelection = false;
	}
}
