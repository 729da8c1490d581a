/*
 * Each test plays one job end to end by typing command lines (click, key, wait, drive, hit, enter,
 * exit, push) through the Play helpers and then checks what that left behind: which objects are
 * visible, which texts are shown, which prefs are saved and the state of static instances such as
 * GameManager, PlayerController and SoundManager. Waits advance game time, so timers, pop-ups and
 * zombie movement are tested by how many seconds are typed. The expected prices, rewards and
 * timings are the game's own numbers, and several asserts check them by arithmetic on what was
 * paid and earned.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test for each job of ../shared/JOBS.md, played as the player types it.</summary>
public class JobTests : Play
{
	[Fact]
	public void J01_MenuOpensWithCarLevelsCoinsAndMusic ()
	{
		Assert.Equal ("1/ 25", Shown ("levelNum"));
		Assert.Equal ("0", Shown ("Totalcoins"));
		Assert.True (Sees ("MenuCar1") && !Sees ("MenuCar2"));
		Assert.Equal ("menu music", SoundManager.instance.Sources [0].clip.name);
		Assert.True (Prime31.PlayGameServices.isSignedIn () && Advertisement.isInitialized);
		Assert.Equal (1, Pref ("selectedPart"));
	}

	[Fact]
	public void J02_PagesOpenAndClose ()
	{
		Type ("click Menu.PlayBtn");
		Assert.True (Sees ("carselectionPage") && !Sees ("menuPage"));
		Type ("click CarSelection.selectCar\nclick Menu.BackBtn\nclick Menu.Gostore\nclick Menu.storeClose");
		Assert.True (Sees ("carselectionPage") && !Sees ("storePanel"));
		Type ("click Menu.BackBtn\nclick Menu.Gosettings");
		Assert.True (Sees ("settingPanel") && !Sees ("menuPage"));
		Type ("click Menu.SettingClose\nclick Menu.Gostore");
		Assert.True (Sees ("storePanel") && !Sees ("menuPage"));
		Type ("click Menu.storeClose\nclick Menu.rateUs");
		Assert.True (Sees ("rateUsPage") && !Sees ("menuPage"));
		Type ("click Menu.rateUsNo\nclick Menu.ExitNo");
		Assert.True (Sees ("menuPage") && !Sees ("rateUsPage") && !Sees ("quitPage"));
		// Confirming exit quits, so the command itself reports false and the test ends there.
		Assert.False (Program.Command ("click Menu.ExitYes"));
	}

	[Fact]
	public void J03_MoreGamesAchievementsLeaderboard ()
	{
		var seen = Type ("click Menu.GoMoreGames\nclick Menu.GoAch\nclick Menu.GoLeaderBoard");
		Assert.Contains ("Opening market://search?q=pub:", seen);
		Assert.Contains ("Achievements", seen);
		Assert.Contains ("Leaderboard", seen);
	}

	[Fact]
	public void J04_RewardedVideoPays100 ()
	{
		Assert.Contains ("Congratulations! 100 Cash added", Type ("click Menu.WatchVideo"));
		WinLevel1 ();
		Type ("click LevelComplete.WatchVideo");
		// 100 from the menu video, 500 for winning level 1 and 100 from the level-complete video
		// make 700.
		Assert.Equal (100 + 500 + 100, Pref ("totalcoins"));
	}

	[Fact]
	public void J05_StoreGrantsOnlyWhatIsPaid ()
	{
		Assert.Equal ("1|2|3", PlayerPrefs.GetString (InAppPurchaseManager.pricesArrayKey));
		Type ("click Menu.Gostore\nclick Menu.buy3");
		// The click alone grants nothing until the test marks the third SKU (index 2) as paid.
		Assert.Equal (0, Pref ("totalcoins"));
		GoogleIAB.paidByTest (InAppPurchaseManager.allSkus [2]);
		Type ("click Menu.buy3");
		Assert.Equal (5000, Pref ("totalcoins"));
		// The inventory query 5 s after start finds the pack owned and consumes it, which pays again.
		Type ("wait 5");
		Assert.Equal (10000, Pref ("totalcoins"));
	}

	[Fact]
	public void J06_EscapeOpensTheExitDialog ()
	{
		Assert.Contains ("Exit dialog", Type ("key Escape"));
		Lose ();
		Assert.Contains ("Exit dialog", Type ("key Escape"));
		Type ("click LevelFail.Gohome");
		WinLevel1 ();
		Assert.Contains ("Exit dialog", Type ("key Escape"));
	}

	[Fact]
	public void J07_BrowseTheFiveCars ()
	{
		Type ("click Menu.PlayBtn\nclick CarSelection.Next");
		Assert.True (Sees ("Car2") && Sees ("specs2") && Sees ("buy") && !Sees ("select") && !Sees ("Car1"));
		Assert.Equal ("3000", Shown ("CoinsText"));
		// The fourth Next is one past Car5 and leaves Car5 showing, so browsing stops at the last
		// car; the five prev clicks likewise stop at Car1.
		Type ("click CarSelection.Next\nclick CarSelection.Next\nclick CarSelection.Next\nclick CarSelection.Next");
		Assert.True (Sees ("Car5") && !Sees ("Car4"));
		Type ("click CarSelection.prev\nclick CarSelection.prev\nclick CarSelection.prev\nclick CarSelection.prev\nclick CarSelection.prev");
		Assert.True (Sees ("Car1") && Sees ("select") && !Sees ("buy"));
	}

	[Fact]
	public void J08_BuyACarWithCoins ()
	{
		Type ("click Menu.PlayBtn\nclick CarSelection.Next\nclick CarSelection.BuyCar");
		// With no coins, buying opens the store instead of granting the car.
		Assert.True (Sees ("storePanel"));
		Assert.Equal (0, Pref ("CarStatus2"));
		PlayerPrefs.SetInt ("totalcoins", 3500);
		Type ("click Menu.storeClose\nclick CarSelection.BuyCar");
		Assert.Equal (1, Pref ("CarStatus2"));
		// 3500 minus the 3000 price shown in J07 leaves 500.
		Assert.Equal ("500", Shown ("TotalCoins"));
		Assert.True (Sees ("select") && !Sees ("buy"));
	}

	[Fact]
	public void J09_UpgradeTheCar ()
	{
		Type ("click Menu.PlayBtn\nclick CarSelection.upgradeCar");
		Assert.Equal ("1000", Shown ("upgradeCoinsText"));
		Assert.True (Sees ("CarsUpgrade1") && Sees ("upgradebtn"));
		Type ("click CarSelection.upgradeBtn");
		Assert.True (Sees ("storePanel"));
		PlayerPrefs.SetInt ("totalcoins", 1500);
		Type ("click Menu.storeClose\nclick CarSelection.upgradeBtn");
		Assert.Equal (1, Pref ("CarupgareStatus1"));
		// 1500 minus the 1000 upgrade price leaves 500, and the upgrade switches the selected part
		// to 2.
		Assert.Equal (500, Pref ("totalcoins"));
		Assert.Equal (2, Pref ("selectedPart"));
		Type ("click CarSelection.normalCar");
		Assert.Equal (1, Pref ("selectedPart"));
		Assert.True (Sees ("carbfupgrade1") && !Sees ("CarsUpgrade1"));
	}

	[Fact]
	public void J10_SelectAnOwnedCar ()
	{
		PlayerPrefs.SetInt ("CarStatus2", 1);
		Type ("click Menu.PlayBtn\nclick CarSelection.Next\nclick CarSelection.Next\nclick CarSelection.selectCar");
		// Car 3 is not owned, so selecting it leaves SelectedCar at 1 and stays on car selection.
		Assert.Equal (1, Pref ("SelectedCar"));
		Assert.True (Sees ("carselectionPage"));
		Type ("click CarSelection.prev\nclick CarSelection.selectCar");
		Assert.Equal (2, Pref ("SelectedCar"));
		Assert.True (Sees ("levelSelectionPage") && !Sees ("carselectionPage"));
	}

	[Fact]
	public void J11_OnlyUnlockedLevelsLoad ()
	{
		Type ("click Menu.PlayBtn\nclick CarSelection.selectCar");
		Assert.True (!Sees ("Lock1") && Sees ("Lock2") && Sees ("Lock25"));
		Type ("click levelselection.selectLevel 2");
		// Level 2 is still locked, so the scene does not change.
		Assert.Equal ("Menu", Runtime.scene);
		Type ("click levelselection.selectLevel 1");
		Assert.Equal ("Theme1", Runtime.scene);
		Assert.Equal ("Theme1", Loading.LevelToGo);
		Assert.Equal (1, Pref ("selectedLevel"));
	}

	[Fact]
	public void J12_LevelSetUpAndTargetPanel ()
	{
		PlayerPrefs.SetInt ("LevelsUnlocked", 2);
		Type ("click Menu.PlayBtn\nclick CarSelection.selectCar\nclick levelselection.selectLevel 2");
		Assert.Equal (":\t\t2", Shown ("TargetCountText"));
		Assert.Equal (":\t\t1", Shown ("PowerUPCountText"));
		Assert.Equal (":\t\t50", Shown ("TargetTimeValue"));
		Assert.True (Sees ("level2") && Sees ("PlayerCar1") && !Sees ("ingameHud"));
		Assert.Equal (0, Time.timeScale);
		Type ("key Escape\nkey Escape");
		// The second Escape does not open the pause panel over the target panel, and time stays
		// frozen.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Sees ("targetPanel") && !Sees ("PausePanel"));
		Type ("click GameManager.CloseTargetPanel");
		Assert.Equal ("00:50", Shown ("timertext"));
		Assert.False (Sees ("targetPanel"));
	}

	[Fact]
	public void J13_TutorialPopUps ()
	{
		ToLevel (1);
		Assert.False (Sees ("Zombie1"));
		Type ("wait 6");
		Assert.True (Sees ("AccelHelp"));
		Type ("wait 18");
		// By 24 s the tutorial has spawned Zombie1 and closed its help pop-up.
		Assert.True (Sees ("Zombie1") && !Sees ("HelpPopupPage"));
		Type ("click GameManager.HomePage");
		ToLevel (2);
		Type ("wait 8");
		Assert.True (Sees ("TImerPHelp") && Sees ("timerPZCam"));
		Type ("click GameManager.closePopUp TImerPHelp");
		// Closing the pop-up must also hide its camera and clear popUpEnabled, which J16 and the
		// slow-car rule rely on.
		Assert.False (Sees ("TImerPHelp") || Sees ("timerPZCam") || GameManager.instance.popUpEnabled);
		Type ("click GameManager.HomePage");
		ToLevel (4, 2, true);
		Type ("wait 4");
		Assert.True (Sees ("powerboosterPHelp") && Sees ("BlasterPZCam"));
		Type ("wait 7");
		Assert.True (Sees ("diffuseHelp") && !Sees ("powerboosterPHelp"));
	}

	[Fact]
	public void J14_RammingZombiesWinsTheLevel ()
	{
		ToLevel (1);
		Type ("drive 30\nhit Zombie3");
		// Each ram takes a third of Zombie3's health, so three rams kill it.
		Assert.Equal (2f / 3, At ("Zombie3Health").localScale.x, 3);
		var log = new StringWriter ();
		var error = Console.Error;
		// The game's "levelCompleted" log goes to standard error, so it is captured here to prove
		// the completion fires once, not once per later hit.
		Console.SetError (log);
		Type ("hit Zombie3\nhit Zombie3\nwait 1");
		// Restored before the assert so a failure does not leave the console redirected for other
		// tests.
		Console.SetError (error);
		Assert.Single (log.ToString ().Split ('\n'), l => l.Trim () == "levelCompleted");
		Assert.Equal ("1/1", Shown ("targetText"));
		Assert.Equal ("500", Shown ("CoinsText"));
		var orbit = At ("OrbitCam").position;
		Type ("wait 3");
		Assert.True (Sees ("LCparty") && Sees ("OrbitCam") && !Sees ("cam1"));
		// The orbit camera keeps moving during the win party.
		Assert.NotEqual (orbit.x, At ("OrbitCam").position.x);
		Type ("wait 3");
		Assert.Equal ("LevelComplete", Runtime.scene);
		Assert.Equal (500, Pref ("coins"));
	}

	[Fact]
	public void J15_ZombiesAttackASlowCar ()
	{
		ToLevel (3);
		Type ("enter Zombie3\nwait 3");
		// Standing in Zombie3 for 3 s costs 20 to 40 percent of the health bar.
		Assert.InRange (float.Parse (Shown ("PlayerHealthBar")), 0.6f, 0.8f);
		Type ("wait 8");
		Assert.True (Sees ("VideoPanel") && !Sees ("ingameHud"));
		Type ("exit Zombie3\nclick GameManager.ContinueAfterVideo");
		// Continuing after the video restores full health.
		Assert.Equal ("1.00", Shown ("PlayerHealthBar"));
		Assert.False (Sees ("VideoPanel"));
		Type (LoseHere);
		Assert.Equal ("LevelFail", Runtime.scene);
	}

	[Fact]
	public void J16_TimerCountsDownThenFails ()
	{
		ToLevel (2);
		Assert.Equal ("00:50", Shown ("timertext"));
		Type ("wait 8\nclick GameManager.closePopUp TImerPHelp\nwait 33");
		// The 8 s with the pop-up open count against the timer: 50 − (8 + 33) leaves 9.
		Assert.Equal ("00:09", Shown ("timertext"));
		Assert.Equal (Color.red, GameManager.instance.timertext.color);
		Type ("wait 10");
		// Ten more seconds runs the timer out, which offers the video instead of failing at once.
		Assert.True (Sees ("VideoPanel"));
	}

	[Fact]
	public void J17_PowerUpZombies ()
	{
		ToLevel (2);
		Type ("wait 8\nclick GameManager.closePopUp TImerPHelp\ndrive 30\nhit TimePZ");
		Assert.Equal (110, GameManager.instance.time_to_complete);
		Type ("drive 0\nenter Zombie3\nwait 2\nexit Zombie3");
		float health = PlayerController.instance.health;
		Type ("hit HealthPZ");
		// The health power-up adds exactly 50.
		Assert.Equal (health + 50, PlayerController.instance.health);
		Type ("hit ShieldPZ\nenter Zombie3\nwait 2");
		// With the shield, 2 s inside Zombie3 costs nothing.
		Assert.Equal (health + 50, PlayerController.instance.health);
		Type ("drive 30\nhit DiffusePZ\nhit BlasterZombie\nhit BlasterZombie\nhit BlasterZombie\nhit NitroPZ\nwait 5");
		// Diffuse lets three rams kill the Blaster zombie, one of level 2's two targets.
		Assert.Equal ("1/2", Shown ("targetText"));
		Assert.False (Sees ("NitroPZ"));
	}

	[Fact]
	public void J18_CarPowerFillsAndDrains ()
	{
		ToLevel (3, 2, true);
		Assert.True (Sees ("fillsetup") && Sees ("carUpgradeFilling") && Sees ("AfterUpgrade"));
		Type ("wait 11");
		Assert.Equal ("1.00", Shown ("fillBar"));
		Type ("click GameManager.CarPowerEnable\nwait 20");
		Assert.True (GameManager.instance.isPowerEnable);
		// Enabled power drains 0.6 of the bar in 20 s; at that rate the remaining 0.40 is gone
		// within the next 17 s.
		Assert.Equal ("0.40", Shown ("fillBar"));
		Type ("wait 17");
		Assert.False (GameManager.instance.isPowerEnable);
	}

	[Fact]
	public void J19_PauseResumeReplayHomeAndCamera ()
	{
		ToLevel (3);
		Type ("key Escape");
		Assert.True (Sees ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Type ("key Escape\nclick GameManager.switchCam");
		Assert.False (Sees ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		// The switch happens only after the pause is closed, with time running again.
		Assert.True (Sees ("cam2") && !Sees ("cam1"));
		Type ("click GameManager.Replay");
		// Replay restarts the level with the target panel and the default camera.
		Assert.True (Sees ("targetPanel") && Sees ("cam1"));
		Type ("key Escape\nclick GameManager.HomePage");
		Assert.True (Sees ("menuPage"));
		// Going home from the pause panel must restore timeScale, which stays 0 while paused.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void J20_ZombiesWalkChaseAndStopWhenHit ()
	{
		ToLevel (3);
		var walker = At ("Walker1").position;
		Type ("drive 30\nhit Zombie3");
		var zombie = At ("Zombie3").position;
		Type ("wait 0.5");
		// A rammed zombie stands still for at least half a second.
		Assert.Equal (zombie, At ("Zombie3").position);
		Type ("wait 25");
		Assert.InRange (Vector3.Distance (At ("Zombie3").position, At ("TargetPoint1").position), 0, 1);
		Assert.True (Vector3.Distance (walker, At ("Walker1").position) > 5);
	}

	[Fact]
	public void J21_CamerasAndScenery ()
	{
		ToLevel (3);
		At ("PlayerCar1").position = new Vector3 (5, 0, 5);
		float windmill = At ("windmill").rotation.eulerAngles.y;
		Type ("wait 1\nenter ParkTriggerFront");
		// The camera sits 6 units behind the car on z once the car has been placed at (5, 0, 5).
		Assert.Equal (new Vector3 (5, 0, -1), At ("cam1").position);
		Assert.NotEqual (windmill, At ("windmill").rotation.eulerAngles.y);
		var bar = At ("Zombie3Health");
		// Stepping along the bar's forward axis brings it nearer the main camera, so the health
		// bar faces the camera.
		Assert.True (Vector3.Distance (bar.position + bar.forward, At ("RCCMainCamera").position) < Vector3.Distance (bar.position, At ("RCCMainCamera").position));
		var parking = On<CollisionManager> ("PlayerCar1");
		Assert.False (parking.isFrontCollided);
		Type ("enter ParkTriggerBack\nenter ParkTriggerFront");
		Assert.True (parking.isFrontCollided && parking.isBackCollided);
		Type ("exit ParkTriggerFront");
		Assert.False (parking.isFrontCollided);
		Type ("wait 45");
		// The plane finishes one loop of its waypoints within 45 s.
		Assert.Equal (1, On<waypointscript> ("plane").loopcount);
	}

	[Fact]
	public void J22_LevelCompletePaysAndUnlocks ()
	{
		WinLevel1 ();
		Assert.Equal ("500", Shown ("CoinsText"));
		Assert.Equal ("500", Shown ("TotalCoinsText"));
		Assert.Equal ("LEVEL 1", Shown ("LevelNum"));
		// Winning the highest unlocked level unlocks the next one.
		Assert.Equal (2, Pref ("LevelsUnlocked"));
		Type ("click LevelComplete.rateUs");
		Assert.True (Sees ("rateUspage") && !Sees ("LCPage"));
		Type ("click LevelComplete.rateUsNO\nclick LevelComplete.Gohome");
		Assert.True (Sees ("menuPage"));
		WinLevel1 ();
		Type ("click LevelComplete.GoNext");
		// Next goes to car selection first, not straight into level 2.
		Assert.True (Sees ("carselectionPage") && !Sees ("menuPage"));
	}

	[Fact]
	public void J23_LevelFailRetryHomeRateUsMoreGames ()
	{
		Lose ();
		Type ("click LevelFail.rateUs");
		Assert.True (Sees ("RateUsPage") && !Sees ("LFpage"));
		Type ("click LevelFail.rateUsNo");
		Assert.True (Sees ("LFpage"));
		Assert.Contains ("Opening market://", Type ("click LevelFail.Moregames"));
		Type ("click LevelFail.Retry");
		Assert.True (Runtime.scene == "Theme1" && Sees ("targetPanel"));
		Type ("click GameManager.CloseTargetPanel\n" + LoseHere + "\nclick LevelFail.Gohome");
		Assert.True (Sees ("menuPage"));
	}

	[Fact]
	public void J24_PushNotifications ()
	{
		PlayerPrefs.SetInt ("totalcoins", 200);
		Assert.Contains ("300 Coins added successfully", Type ("push coins=300"));
		// 200 already held plus the pushed 300 gives 500.
		Assert.Equal (500, Pref ("totalcoins"));
		Type ("push train=3");
		Assert.Equal ("1001000000", PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));
		Assert.Equal ("0", OneSignal.tags ["testertimuz"]);
	}

	[Fact]
	public void J25_OneSoundManagerPlaysEachScenesMusic ()
	{
		var sound = SoundManager.instance;
		ToLevel (3);
		Assert.Equal ("game music", sound.Sources [0].clip.name);
		Type (LoseHere);
		Assert.Equal ("level fail music", sound.Sources [0].clip.name);
		Type ("click LevelFail.Gohome");
		WinLevel1 ();
		Assert.Equal ("level complete music", sound.Sources [0].clip.name);
		Assert.False (sound.Sources [0].loop);
		// The same SoundManager survives every scene change and swaps its clip instead of being
		// replaced.
		Assert.Same (sound, SoundManager.instance);
	}
}
