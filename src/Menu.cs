/*
 * Drives the main menu scene and shows one page at a time: menu, car selection, level selection,
 * store, settings, rate-us or quit. It displays the saved car and totals and routes store buttons
 * to Google Play purchases. Start signs in to Play Games once per app run. It opens car selection
 * when another scene set GoTOMenu to carselection, and the main page otherwise. Every page switch
 * goes through hideAllPages first, which also hides the extra buttons when gameConfigs.mee exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{
	public Text Totalcoins;
	public GameObject settingPanel;
	public GameObject storePanel;

	public GameObject quitPage;
	public GameObject menuPage;
	public GameObject carselectionPage;
	public GameObject rateUsPage;
	public GameObject levelSelectionPage;
	public Text levelNum;
	/// <summary>
	/// Set in Start; other scripts reach the active menu through it.
	/// </summary>
	public static Menu instance;

	public GameObject MenuCar;
	private bool isMenu;
	public GameObject[] cars;
	/// <summary>
	/// Static, so it survives scene reloads and limits the sign-in attempt to the first menu visit
	/// of the run.
	/// </summary>
	public static bool AlreadyCame;
	void Start ()
	{
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.MENU_page, 1);
			PlusButtonsAPIExample.mee.ShoweButtons ();
		}
		if (!AlreadyCame) {
			AlreadyCame = true;
			if (!Prime31.PlayGameServices.isSignedIn ()) {
				Prime31.PlayGameServices.authenticate ();
			}
		}

		// SelectedCar is 1-based and defaults to 1, so cars[0] is shown on a first run.
		if(!PlayerPrefs.HasKey("SelectedCar"))
		{
			PlayerPrefs.SetInt("SelectedCar",1);
		}
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i].SetActive(false);
		}
		// Indexes cars with SelectedCar minus 1, so a saved 3 shows cars[2]. SelectedCar must lie
		// between 1 and cars.Length.
		cars[PlayerPrefs.GetInt("SelectedCar") - 1].SetActive(true);

		instance=this;
		SoundManager.instance.ChangeBGMusic(0,true);
		levelNum.text=PlayerPrefs.GetInt ("LevelsUnlocked")+"/ 25";
		Totalcoins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();
		// showMenu runs before hideAllPages, so only the page chosen just below stays visible.
		showMenu ();
		hideAllPages ();
		if(PlayerPrefs.GetString("GoTOMenu")=="carselection")
		{
			showCarsection ();
			// Resets the value so the next visit opens on the main page.
			PlayerPrefs.SetString ("GoTOMenu", "Menu");
		}else
		{
			showMenu ();
		}
		// Initializes Unity Ads once; later menu visits skip this because isInitialized is already
		// true.
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
		}
	}
	public void showLevelsection()
	{
		hideAllPages ();
		levelSelectionPage.SetActive (true);
	}
	public void showCarsection()
	{
		hideAllPages ();
		carselectionPage.SetActive (true);
	}
	public void showMenu()
	{
		hideAllPages ();
		menuPage.SetActive (true);
		if (gameConfigs.mee) {
			PlusButtonsAPIExample.mee.ShoweButtons ();
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			WebViewExit.instance.ShowExit ();
		}
	}
	void ShowSelectedCar()
	{

		for (int i = 0; i < cars.Length; i++)
		{
			cars[i].SetActive(false);
		}
		print ("SelectedCar" + PlayerPrefs.GetInt ("SelectedCar"));
		cars[PlayerPrefs.GetInt("SelectedCar") - 1].SetActive(true);
	}
	public void BackBtn()
	{
		ShowSelectedCar();
		// Closes whichever page is open, checked in this priority order. Level selection steps
		// back to car selection, not to the menu.
		if (settingPanel.activeInHierarchy)
		{
			settingPanel.SetActive(false);
			menuPage.SetActive(true);
		}
		else if (storePanel.activeInHierarchy)
		{
			storePanel.SetActive(false);
			menuPage.SetActive(true);
		}
		else if (carselectionPage.activeInHierarchy)
		{
			carselectionPage.SetActive(false);
			menuPage.SetActive(true);
			PlusButtonsAPIExample.mee.ShoweButtons ();
		}else if (levelSelectionPage.activeInHierarchy)
		{
			levelSelectionPage.SetActive(false);
			carselectionPage.SetActive(true);
		}
	}
	void hideAllPages()
	{

		if (gameConfigs.mee) {
			PlusButtonsAPIExample.mee.HideButtons ();
		}
		menuPage.SetActive(false);
		carselectionPage.SetActive(false);
		levelSelectionPage.SetActive(false);
		rateUsPage.SetActive(false);
		storePanel.SetActive(false);
		quitPage.SetActive(false);
		settingPanel.SetActive(false);
	}
	public void SettingClose()
	{
		showMenu();
	}
	public void storeClose()
	{
		// Gostore set isMenu, so closing the store returns to the page it was opened from.
		if (isMenu)
		{
			showMenu ();
		}
		else
		{
			showCarsection ();

		}
	}
	public void PlayBtn()
	{
		print("play");

		MenuCar.SetActive (false);
		menuPage.SetActive(false);
		carselectionPage.SetActive (true);
		// Calls ShowCarSel by name on the car selection page's components.
		carselectionPage.SendMessage ("ShowCarSel");
		if (gameConfigs.mee) {
			PlusButtonsAPIExample.mee.HideButtons ();
		}
	}
	public void Gosettings()
	{
		print("Settings");
		hideAllPages();
		settingPanel.SetActive(true);
	}
	public void Gostore()
	{
		print("store");
		if (menuPage.activeInHierarchy) {
			isMenu = true;
		} else {
			isMenu = false;
		}
		hideAllPages ();
		storePanel.SetActive(true);
	}
	public void GoMoreGames()
	{
		print("moregames");
		Application.OpenURL("market://search?q=pub:Example Studio");

	}
	public void GoAch()
	{
		print("Ach");
		GSConfig.ShowAchievements();
	}
	public void GoLeaderBoard()
	{
		print("leaderB");
		GSConfig.ShowLeaderBoard();
	}
	public void rateUs()
	{
		print("rateUs");
		menuPage.SetActive(false);
		rateUsPage.SetActive(true);

	}
	public void rateUsYes()
	{
		print("rateUs");

	}
	public void rateUsNo()
	{
		print("rateUs");
		menuPage.SetActive(true);
		rateUsPage.SetActive(false);
	}
	public void Subscribe()
	{
		print("Subscribe");
	}
	public void fbLike()
	{
		print("fbLike");
	}

	public void follow()
	{
		print("follow");
	}
	public void UnlockCars()
	{
		print ("UnlockCars");

	}
	/// <summary>
	/// buy1 to buy8 start purchases for allSkus indices 0 to 7. Rewards are applied later by
	/// InAppPurchaseManager's billing events, not here.
	/// </summary>
	public void buy1(){
		print ("buy1");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [0]);
	}
	public void buy2(){
		print ("buy2");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [1]);
	}
	public void buy3(){
		print ("buy3");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [2]);
	}
	public void buy4(){
		print ("buy4");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [3]);
	}
	public void buy5(){
		print ("buy5");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [4]);
	}

	public void buy6(){
		print ("buy6");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [5]);
	}
	public void buy7(){
		print ("unlocklevel");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [6]);
	}
	public void buy8(){
		print ("unlockvehicle");
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [7]);
	}

	public void WatchVideo()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = result=> {
				Debug.Log("UnityAdsss="+result.ToString());
				// Only a finished view adds 100 cash, and the coin label is refreshed at once.
				if(result.ToString()=="Finished"){
					PlayerPrefs.SetInt("totalcoins",PlayerPrefs.GetInt("totalcoins")+100);
					Totalcoins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();
					gameConfigs.mee.jarToast("Congratulations! 100 Cash added succesfully.");

				}
			}
			};
			Advertisement.Show ("rewardedVideo", options);
		} else {
			if (gameConfigs.mee) {
				gameConfigs.mee.jarToast ("Video is getting ready, please wait");
			}
		}
	}


	public void ExitYes()
	{
		print ("Yes");
		Application.Quit ();
	}
	public void ExitNo()
	{
		print ("No");
		quitPage.SetActive (false);
	}

}
