using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	StringWriter log = new StringWriter ();

	/// <summary>
	/// Xunit builds a new instance per test, so each test starts with empty stored preferences,
	/// unpaid purchases and its own captured console, where the stub's Debug.Log output lands.
	/// </summary>
	public JobTests ()
	{
		PlayerPrefs.DeleteAll ();
		GSSInAppPurchases.paid = false;
		Console.SetOut (log);
	}

	/// <summary>
	/// Throws a NullReferenceException when no object has that name.
	/// </summary>
	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	static Menus_Script_Handler OpenMenu ()
	{
		Scenes.Load ("MainMenu");
		Scenes.Wait (0.125f);
		return Get<Menus_Script_Handler> ("Menu");
	}

	static void Click (Menus_Script_Handler menu, Action button)
	{
		// Stopping first makes the assertion prove that this button itself started the click
		// sound.
		menu.ButtonClick.Stop ();
		button ();
		Assert.True (menu.ButtonClick.isPlaying);
	}

	[Fact]
	public void MainMenuOpensWithBannerMusicAndStoredLoadingMode ()
	{
		var menu = OpenMenu ();
		Assert.Equal ("Yes", PlayerPrefs.GetString ("Using_MultiLoading"));
		Assert.Contains ("banner", log.ToString ());
		Assert.True (menu.soundManagerGamePlayhandler.MainMenuMusic.isPlaying);
		Assert.True (menu.RemoveAdsButton.activeSelf);

		PlayerPrefs.SetInt ("RemoveAds", 1);
		Scenes.Load ("MainMenu");
		// Set before the first frame, when the menu's startup methods run, so they see the single
		// loading screen mode.
		Get<Menus_Script_Handler> ("Menu").usingSingle_LoadingScreen = true;
		Scenes.Wait (0.125f);
		Assert.Equal ("No", PlayerPrefs.GetString ("Using_MultiLoading"));
		Assert.False (Get<Menus_Script_Handler> ("Menu").RemoveAdsButton.activeSelf);
	}

	[Fact]
	public void PlayOpensLevelSelectionUpToTheSavedLevel ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 2);
		var menu = OpenMenu ();
		Click (menu, menu.playButton);
		Assert.False (menu.main_menu_screen.activeSelf);
		Assert.True (menu.level_selection.activeSelf);
		Assert.False (menu.soundManagerGamePlayhandler.MainMenuMusic.isPlaying);
		Assert.True (menu.soundManagerGamePlayhandler.SelectionScreenMusic.isPlaying);
		for (var i = 0; i < menu.level.Length; i++) {
			// With unlockLevel 2, levels 1 and 2 are clickable and only level 3 shows its lock,
			// the child Image added in Scenes.MainMenu.
			Assert.Equal (i < 2, menu.level[i].GetComponent<Button> ().interactable);
			Assert.Equal (i >= 2, menu.level[i].transform.GetChild (0).GetComponent<Image> ().enabled);
		}
		Assert.True (menu.unlockAllButton.activeSelf);

		PlayerPrefs.SetInt ("unlockLevel", menu.level.Length);
		menu.level_selection_initaliztion ();
		Assert.False (menu.unlockAllButton.activeSelf);
	}

	[Fact]
	public void MenuScreensOpenAndClose ()
	{
		var menu = OpenMenu ();
		var music = menu.soundManagerGamePlayhandler;
		Click (menu, menu.playButton);
		Click (menu, menu.backButton);
		Assert.True (menu.main_menu_screen.activeSelf);
		Assert.False (menu.level_selection.activeSelf);
		Assert.True (music.MainMenuMusic.isPlaying);
		Assert.False (music.SelectionScreenMusic.isPlaying);
		Click (menu, menu.ButtonTruckSelection);
		Assert.True (menu.truck_selection.activeSelf);
		Click (menu, menu.SettingClicked);
		Assert.True (menu.Setting.activeSelf);
		Click (menu, menu.SettingClickedOff);
		Assert.False (menu.Setting.activeSelf);
		Click (menu, menu.AboutUsClicked);
		Assert.True (menu.aboutus.activeSelf);
		Click (menu, menu.AboutUsOff);
		Assert.False (menu.aboutus.activeSelf);
		menu.rateUSButton ();
		Assert.True (menu.RateusDialoge.activeSelf);
		Click (menu, menu.CrossButton);
	}

	[Fact]
	public void PlayLevelShowsLoadingAndLoadsLevel1 ()
	{
		var menu = OpenMenu ();
		Click (menu, () => menu.PlayLevel (2));
		Assert.True (menu.loadingScreenObject.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("Selected_level"));
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeAsksForTheExitAdOnlyOnTheMainMenu ()
	{
		var menu = OpenMenu ();
		Input.pressed = KeyCode.Escape;
		// The engine clears the pressed key at the end of each frame, so each press lasts one
		// frame.
		Scenes.Wait (0.125f);
		Assert.Contains ("exit ad", log.ToString ());

		menu.playButton ();
		// Cleared so the exit ad logged by the first press cannot satisfy the second check.
		log.GetStringBuilder ().Clear ();
		Input.pressed = KeyCode.Escape;
		Scenes.Wait (0.125f);
		Assert.DoesNotContain ("exit ad", log.ToString ());
	}

	[Fact]
	public void PurchasesChangeNothingUnpaidAndUnlockWhenPaid ()
	{
		var menu = OpenMenu ();
		// With paid false the purchase stub reports a cancellation, so nothing may change.
		Click (menu, menu.RemoveAdsButtonPressed);
		Click (menu, menu.UnlockAllButtonPressed);
		Assert.True (menu.RemoveAdsButton.activeSelf);
		Assert.True (menu.unlockAllButton.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("RemoveAds"));

		GSSInAppPurchases.paid = true;
		menu.RemoveAdsButtonPressed ();
		menu.UnlockAllButtonPressed ();
		Assert.False (menu.RemoveAdsButton.activeSelf);
		Assert.False (menu.unlockAllButton.activeSelf);
		Assert.False (menu.lockImage.activeSelf);
		for (var i = 1; i < 4; i++)
			Assert.Equal (1, PlayerPrefs.GetInt ("unLockTruck" + i));
		log.GetStringBuilder ().Clear ();
		OpenMenu ();
		Assert.DoesNotContain ("banner", log.ToString ());
	}

	[Fact]
	public void SunWaitsThenTurnsBrightensAndDimsPastThePeak ()
	{
		OpenMenu ().PlayLevel (1);
		Scenes.Wait (0.125f);
		var sun = Get<LevelTimer_System> ("Sun");
		var light = Get<Light> ("Sun");
		sun.callDay_lightSystem ();
		// These two frames total 3.1 s, just past the 3 set as
		// directionalLight_Rotation_TimingLevel in Scenes.Level1, yet the sun must still be
		// unturned and dark.
		Engine.Frame (2.9f);
		Engine.Frame (0.2f);
		Assert.Equal (0, light.intensity);
		Assert.Equal (0, sun.transform.eulerAngles.x);
		for (var i = 1; i <= 600; i++) {
			var before = light.intensity;
			Engine.Frame (0.07f);
			// Each 0.07 s frame turns the sun 0.7 degrees, so 600 frames reach 420, seen as 60;
			// brightening is expected through frame 129 (90.3 degrees) and not from frame 130 (91
			// degrees).
			Assert.Equal (i * 0.7 % 360, sun.transform.eulerAngles.x, 0.01);
			Assert.Equal (i < 130, light.intensity > before);
		}
		Assert.True (sun.toggle_sunlight);
	}

	[Fact]
	public void CountdownTicksHoldsWhileStoppedAndFailsAtZero ()
	{
		OpenMenu ().PlayLevel (1);
		Scenes.Wait (0.125f);
		var timer = Get<TimeScript> ("Gameplay");
		Assert.Equal ("90", timer.TimerText.text);
		// One second is eight frames, taking 90 to 89, shown as 01:29 while mm_ss is set.
		Scenes.Wait (1);
		Assert.Equal ("01:29", timer.TimerText.text);
		timer.Stop = true;
		Scenes.Wait (1);
		Assert.Equal (89, timer.TimerVal);
		Assert.Equal ("01:29", timer.TimerText.text);
		timer.Stop = false;
		timer.mm_ss = false;
		Scenes.Wait (1);
		Assert.Equal ("88", timer.TimerText.text);

		timer.TimerVal = 1;
		// Once zero is reached, the fail dialog opens and the time scale becomes 0, which makes
		// later frames' delta time 0 in the stub engine.
		Scenes.Wait (3);
		Assert.Equal (0, timer.TimerVal);
		Assert.True (GameObject.Find ("LevelFailDialog").activeSelf);
		Assert.Equal (0, Time.timeScale);
	}
}
