/*
 * Runs one level scene. Awake registers the static instance, reads the selected level and car from
 * PlayerPrefs, shows only the matching level and car objects, fills the target, power-up and time
 * values from a per-level switch, and opens the target panel with time frozen. Update then
 * refreshes the counters and advances the timer each frame. It ends the level when the target
 * count is reached or time runs out, and a failure opens the rewarded-video panel. Other scripts
 * drive it through TargetCompleted, Coins and the status flags, and UI buttons call the public
 * pause, camera and popup methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject cam1;
	public GameObject cam2;
	public GameObject orbitCam;
	public GameObject timerPZCam;
	public GameObject BlasterPZCam;
	public GameObject DiffusePZCam;
	public float time_to_complete = 90;
	public GameObject PlayerHealthBar;
	public float revtime;
	public float displaySeconds;
	public float displayMinutes;
	public float MyTime;
	public bool isTimerMode;
	public bool islevelFail;
	public bool islevelCompleted;
	public bool isPowerEnable;
	public bool levelAlreadyPlayed;
	public bool isTragetFreeMode;
	public Text timertext;
	public Text CoinsText;
	public Text targetText;
	/// <summary>
	/// Enemies read this for coins, target counts and level flags, so it has to be assigned before
	/// they use it; Awake does that.
	/// </summary>
	public static GameManager instance;
	public int levelNum;
	public int levelTarget;
	public int TargetCompleted;
	public int Coins;
	public int LPowerUpCount;
	public GameObject[] levels;
	public GameObject[] cars;
	public GameObject LCparty;
	public GameObject targetPanel;
	public GameObject VideoPanel;
	public GameObject carUpgradeFilling;
	public GameObject PausePanel;
	public GameObject timerBG;
	public GameObject ingameHud;
	public Text TargetCountText;
	public Text TargetPZCountText;
	public Text TargetTimeValue;
	public Text HealthReducingText;
	public Text PowerUPCountText;
	public GameObject HelpPopupPage;
	public GameObject AccelHelp;
	public GameObject breakHelp;
	public GameObject leftHelp;
	public GameObject rightHelp;
	public GameObject playerHealthHelp;
	public GameObject targetPPHelp;
	public GameObject coinspopupHelp;
	public GameObject CamPopupHelp;
	public GameObject blasterHelp;
	public GameObject diffuseHelp;
	public GameObject TImerPHelp;
	public GameObject powerboosterPHelp;
	public GameObject InstantiateZombie;
	public bool runTimer;
	public bool popUpEnabled;
	public GameObject[] FirstLevelEnemies;

	/// <summary>
	/// Stays 1 or 2 to mark whether cam1 or cam2 is active; switchCam flips it.
	/// </summary>
	public int CamIndex = 1;

	void Start ()
	{

		// Runs only when gameConfigs.mee is set.
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.INGAME_page, 2);
		}	
		cam2.SetActive (false);
		cam1.SetActive (true);

		// Replaces any inspector value with the scene object of that name; LCCam needs it.
		orbitCam = GameObject.Find ("OrbitCam");

	}
		

	void Awake ()
	{ 
		instance = this;
		LCparty.SetActive (false);
		PausePanel.SetActive (false);
		hideAllLevels ();
		hideAllCars ();
		// The three zone cameras start hidden below level 5; the level 2 and level 4 intros switch
		// some of them on later.
		if (PlayerPrefs.GetInt ("selectedLevel") <5) {
			timerPZCam.SetActive (false);
			BlasterPZCam.SetActive (false);
			DiffusePZCam.SetActive (false);
		}
		if (SoundManager.instance) {
			SoundManager.instance.ChangeBGMusic (1, true);
		}
     
		// Level objects repeat every five levels, so level 7 uses levels[(7-1)%5] = levels[1].
		// SelectedCar counts from 1, so car 1 uses cars[0].
		levels [(PlayerPrefs.GetInt ("selectedLevel") - 1) % 5].gameObject.SetActive (true);
		cars [(PlayerPrefs.GetInt ("SelectedCar")) - 1].gameObject.SetActive (true);

		// For example, selected level 3 with 5 unlocked counts as replayed, so EnemyDead pays 50
		// coins instead of 500.
		if (PlayerPrefs.GetInt ("selectedLevel") < PlayerPrefs.GetInt ("LevelsUnlocked")) {
			levelAlreadyPlayed = true;
		} else {
			levelAlreadyPlayed = false;
		}
		// Cases that leave out LPowerUpCount, levelTarget or the time keep the inspector values.
		// An unmatched level keeps them all, including the default 90-second limit.
		switch (PlayerPrefs.GetInt ("selectedLevel")) {
		case 1:
			levelTarget = 1;
			LPowerUpCount = 0;
			isTimerMode = false;	
			break;
		case 2:
			levelTarget = 2;
			LPowerUpCount = 1;
			isTimerMode = true;
			time_to_complete = 50;	
			break;
		case 3:
			levelTarget = 4;
			isTimerMode = false;	
			break;
		case 4:
			levelTarget = 4;
			LPowerUpCount = 1;
			isTimerMode = false;	
			break;
		case 5:
			levelTarget = 5;
			LPowerUpCount = 1;
			isTimerMode = true;
			time_to_complete = 400;	
			break;
		case 6:
			levelTarget = 7;
			LPowerUpCount = 1;
			isTimerMode = false;	
			break;
		case 7:
			levelTarget = 6;
			LPowerUpCount = 2;
			isTimerMode = false;	
			break;
		case 8:
			isTragetFreeMode = true;
			levelTarget = 15;
			isTimerMode = true;
			time_to_complete = 400;	
			break;
		case 9:
			levelTarget = 7;
			LPowerUpCount = 3;
			isTimerMode = false;	
			break;
		case 10:
			levelTarget = 6;
			LPowerUpCount = 2;
			isTimerMode = true;
			time_to_complete = 350;	
			break;
		case 11:
			levelTarget = 9;
			isTimerMode = false;	
			break;
		case 12:		
			levelTarget = 9;
			isTimerMode = false;	
			break;
		case 13:			
			isTragetFreeMode = true;
			levelTarget = 10;
			isTimerMode = false;					
			break;
		case 14:				
			levelTarget = 10;
			isTimerMode = false;	
			break;
		case 15:			
			levelTarget = 8;
			isTimerMode = true;
			time_to_complete = 420;	
			break;
		case 16:	
			levelTarget = 11;
			isTimerMode = true;
			time_to_complete = 320;	
			break;
		case 17:				
			levelTarget = 8;
			isTimerMode = false;	
			break;
		case 18:					
			isTragetFreeMode = true;	
			levelTarget = 11;
			isTimerMode = true;
			time_to_complete = 300;	
			break;
		case 19:					
			levelTarget = 11;
			isTimerMode = true;
			time_to_complete = 300;	
			break;
		case 20:					
			isTragetFreeMode = true;
			isTimerMode = true;
			time_to_complete = 300;	
			break;
		}
		// The InstantiateZombie object is active only in target-free levels, which are 8, 13, 18
		// and 20.
		if (isTragetFreeMode) {
			InstantiateZombie.SetActive (true);
		} else {
			InstantiateZombie.SetActive (false);
		}
		TargetCountText.text = ":\t\t" + levelTarget.ToString ();
		PowerUPCountText.text = ":\t\t" + LPowerUpCount.ToString ();
		if (isTimerMode) {
			TargetTimeValue.text = ":\t\t" + time_to_complete.ToString ();
			timertext.gameObject.SetActive (true);
			timerBG.SetActive (true);
		} else {
			TargetTimeValue.text = ":\t\tUNLIMITED";
			timerBG.SetActive (false);
			timertext.gameObject.SetActive (false);
		}
		// This freezes time and stops the timer until CloseTargetPanel. WaitForSeconds uses scaled
		// time, so the intro coroutines below only start counting after the panel closes.
		showTarget ();
		VideoPanel.SetActive (false);

		// The flag is written first so the tutorial plays only once.
		if (PlayerPrefs.GetInt ("firstTime") == 0 && PlayerPrefs.GetInt ("selectedLevel") == 1) {
			PlayerPrefs.SetInt ("firstTime", 1);
			StartCoroutine (ShowIntroObjects ());
		} 

		if (PlayerPrefs.GetInt ("selectedLevel") == 2) {
			StartCoroutine (ShowIntroTimerPowerUP ());
		}

		if (PlayerPrefs.GetInt ("selectedLevel")==4) {
			StartCoroutine (ShowIntroPowerUP ());
		}
		if (PlayerPrefs.GetInt ("selectedPart") ==2 && PlayerPrefs.GetInt ("firstTimeUpCar") == 0) {
			PlayerPrefs.SetInt ("firstTimeUpCar", 1);
			StartCoroutine (ShowIntroboosterPowerUP());
		}
	}
		

	IEnumerator ShowIntroTimerPowerUP ()
	{
		// While this is true, EnemyZombie stops draining player health. This coroutine leaves it
		// true until closePopUp clears it.
		popUpEnabled = true;
		yield return new WaitForSeconds (3f);

		timerPZCam.SetActive(true);
		yield return new WaitForSeconds (4f);
		hideHud ();

		HelpPopupPage.SetActive(true);
		TImerPHelp.SetActive (true);
	}
	IEnumerator ShowIntroboosterPowerUP ()
	{
		print ("callinvoke");
		popUpEnabled = true;
		yield return new WaitForSeconds (3f);

		HelpPopupPage.SetActive(true);
		powerboosterPHelp.SetActive (true);
		yield return new WaitForSeconds (3f);
		// Unlike the other intros, this one clears the popup by itself after three seconds.
		popUpEnabled = false;
		HelpPopupPage.SetActive(false);
		powerboosterPHelp.SetActive (false);

	}

	IEnumerator ShowIntroPowerUP ()
	{
		popUpEnabled = true;
		yield return new WaitForSeconds (3f);

		BlasterPZCam.SetActive(true);
		yield return new WaitForSeconds (4f);
		HelpPopupPage.SetActive(true);
		blasterHelp.SetActive (true);
		yield return new WaitForSeconds (3f);

		BlasterPZCam.SetActive(false);
		DiffusePZCam.SetActive(true);
		blasterHelp.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		diffuseHelp.SetActive (true);

	}

	IEnumerator ShowIntroObjects ()
	{
		// First-level enemies stay hidden while the tutorial runs and are switched back on at its
		// end.
		if (FirstLevelEnemies.Length > 0) {
			for (int i = 0; i < FirstLevelEnemies.Length; i++) {
				FirstLevelEnemies [i].gameObject.SetActive (false);
			}
		}
		popUpEnabled = true;
		yield return new WaitForSeconds (5);
		print ("wrkng");
		HelpPopupPage.SetActive (true);
		AccelHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		AccelHelp.SetActive (false);
		breakHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		breakHelp.SetActive (false);
		leftHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		leftHelp.SetActive (false);
		rightHelp.SetActive (true);
		yield return new WaitForSeconds (2);	
		HelpPopupPage.SetActive (false);
		yield return new WaitForSeconds (2f);	
		HelpPopupPage.SetActive (true);
		rightHelp.SetActive (false);
		targetPPHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		targetPPHelp.SetActive (false);
		playerHealthHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		playerHealthHelp.SetActive (false);
		coinspopupHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		coinspopupHelp.SetActive (false);
		CamPopupHelp.SetActive (true);
		yield return new WaitForSeconds (2);
		HelpPopupPage.SetActive (false);
		popUpEnabled = false;
		if (FirstLevelEnemies.Length > 0) {
			for (int i = 0; i < FirstLevelEnemies.Length; i++) {
				FirstLevelEnemies [i].gameObject.SetActive (true);
			}
		}
	}
		
	//play level completed dance
	void LCCam ()
	{
		// Making the car kinematic stops its physics while the orbit camera plays the finish
		// animation.
		RCC_CarControllerV3.instance.rigid.isKinematic = true;
		cam1.SetActive (false);
		cam2.SetActive (false);
		orbitCam.SetActive (true);
		orbitCam.SendMessage ("LCAnim");
	}
	//Update Function
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (!PausePanel.activeInHierarchy) {
				PausePage ();
			} else {
				ResumePage ();
			}
		}
		targetText.text = TargetCompleted + "/" + levelTarget;

		//get Time
		if (islevelFail == false && revtime >= 0 && runTimer)
			MyTime += Time.deltaTime;
		
		// check target Completion
		if (levelTarget <= TargetCompleted && islevelCompleted == false) {
			LCCam ();
			print ("levelCompleted");
			islevelCompleted = true;
			Invoke ("LevelCompletedParty", 2f);
			Invoke ("LevelCompleted", 5f);
		}

		//Check Level Fail
		if (islevelFail && islevelCompleted == false) {
			// This runs on every failed frame, so timeScale stays 0 until a video succeeds or the
			// panel is closed.
			ShowWatchVideo ();
		}


		//Timer Check
		if (isTimerMode) {
			displayTime ();
			// When time runs out, regular levels fail, but target-free levels count as completed.
			if (revtime <= 0) {
				
				if (isTragetFreeMode==false) {
					print ("levelfail");
					islevelFail = true;
				} else if (islevelCompleted == false) {
					islevelCompleted = true;

					LCCam (); 
					Invoke ("LevelCompletedParty", 2f);
					Invoke ("LevelCompleted", 5f);
				}
			}
			if (revtime <= 10) {
				timertext.color = Color.red;
			}
		}


		//update Coins
		CoinsText.text = Coins.ToString ();
	}

	void ShowWatchVideo ()
	{
		VideoPanel.SetActive (true);
		hideHud ();
		Time.timeScale = 0;
	}
	void HideWatchVideo ()
	{
		Time.timeScale = 1;
		ShowHud ();
		VideoPanel.SetActive (false);
	}


	public void switchCam ()
	{
		if (CamIndex == 1) {
			CamIndex = 2;
			cam2.SetActive (true);
			cam1.SetActive (false);
		} else {
			CamIndex = 1;
			cam1.SetActive (true);
			cam2.SetActive (false);
		}

	}
	public void CloseWatchVideo ()
	{
		// timeScale is restored before the fail scene loads, because the value is global and
		// carries over.
		Time.timeScale = 1;
		LevelFail ();
	}

	//Continue Playing After Watching Add
	public void ContinueAfterVideo ()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
             {


                    Debug.Log("UnityAdsss=" + result.ToString());

                    // The result is matched by its text. A finished video restores full player
                    // health and, in timer mode, adds 50 seconds: if MyTime is 300 of 300, revtime
                    // becomes 50 on the next displayTime call.
                    if (result.ToString() == "Finished")
                    {
                        Time.timeScale = 1;
                        islevelFail = false;
                        VideoPanel.SetActive(false);
                        ShowHud();
                        PlayerController.instance.health = PlayerController.instance.maxhealth;
                        if (isTimerMode)
                        {
                            time_to_complete = time_to_complete + 50f;
                        }
                    }
              }
            });
        }else
		{
			// If the ad is not ready, only a toast is shown and the level stays failed.
			if (gameConfigs.mee) {
				gameConfigs.mee.jarToast ("Video is getting ready, please wait");
			}
		}
	}

	//show Target
	void showTarget ()
	{
		hideHud ();

		targetPanel.SetActive (true);
		runTimer = false;
		Time.timeScale = 0f;
	}
	public void CloseTargetPanel ()
	{
		Time.timeScale = 1;
		targetPanel.SetActive (false);
		ShowHud ();
		runTimer = true;
	}

	public void closePopUp (GameObject popUp)
	{
		popUpEnabled = false;
		// All three zone cameras are hidden whichever popup is closed.
		timerPZCam.SetActive (false);
		BlasterPZCam.SetActive (false);
		DiffusePZCam.SetActive (false);
		popUp.SetActive (false);
		HelpPopupPage.SetActive (false);
		ShowHud ();
	}
	void LevelCompletedParty ()
	{
		LCparty.SetActive (true);
	}

	void LevelCompleted ()
	{
		// Coins are saved under "coins" before the results scene loads.
		PlayerPrefs.SetInt ("coins", Coins);
		Application.LoadLevel ("LevelComplete");
	}

	void LevelFail ()
	{
		Application.LoadLevel ("LevelFail");
    }
	protected void hideAllLevels ()
	{
		for (int i = 0; i < levels.Length; i++) {
			levels [i].gameObject.SetActive (false);
		}

	}
	protected void hideAllCars ()
	{
		for (int i = 0; i < cars.Length; i++) {
			cars [i].gameObject.SetActive (false);
		}
	}
	protected void hideHud ()
	{
		print ("hideHud");
		ingameHud.SetActive (false);
	}
	protected void ShowHud ()
	{
		print ("showHud");
		ingameHud.SetActive (true);
	}

	void displayTime ()
	{
		revtime = time_to_complete - MyTime;
		// revtime 125.4 rounds to 125, which gives 2 minutes 5 seconds ("02:05"). Negative time
		// shows its absolute value: -65 gives -5 and -1, displayed as "01:05".
		displaySeconds = Mathf.RoundToInt (revtime) % 60;
		if (displaySeconds < 0) {
			displaySeconds = Mathf.Abs (displaySeconds);
		}
		displayMinutes = Mathf.RoundToInt (revtime) / 60;
		if (displayMinutes < 0) {
			displayMinutes = Mathf.Abs (displayMinutes);

		}
		timertext.text = string.Format ("{0:00}:{1:00}", displayMinutes, displaySeconds);
	}

	public void CarPowerEnable ()
	{
		// Power is enabled only when the fill value is exactly 1. Nothing here turns it off.
		if (fillingscript.instance.value == 1) {
			isPowerEnable = true;
		} 
	}

	public void PausePage ()
	{
		PausePanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void Replay ()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
		Application.LoadLevel ("Theme" + PlayerPrefs.GetInt ("selectedTheme"));
	}
	public void ResumePage ()
	{
		// If the target panel is still open, time stays frozen, since showTarget froze it.
		Time.timeScale = targetPanel.activeInHierarchy ? 0 : 1;
		PausePanel.SetActive (false);
	}
	public void HomePage ()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("Menu");
		PlayerPrefs.SetString ("GoTOMenu", "Menu");
	}
}
