/*
 * Each test checks one rule behind the jobs by driving a level with the Play helpers and asserting
 * on GameManager, PlayerController, Enemy and NavMeshAgent state or on saved prefs. The theories
 * put several cases of one rule side by side, so the case that breaks shows which level, car,
 * zombie or product no longer matches.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Theory]
	[InlineData (3, "4", "0", "UNLIMITED", false)]
	[InlineData (5, "5", "1", "400", false)]
	[InlineData (13, "10", "0", "UNLIMITED", true)]
	[InlineData (20, "10", "0", "300", true)]
	[InlineData (21, "10", "0", "UNLIMITED", false)]
	public void LevelSetUpFollowsTheLevel (int level, string target, string powerUps, string time, bool spawner)
	{
		ToLevel (level);
		var gm = GameManager.instance;
		Assert.Equal ((target, powerUps, time), (gm.TargetCountText.text.Trim (':', '\t'), gm.PowerUPCountText.text.Trim (':', '\t'), gm.TargetTimeValue.text.Trim (':', '\t')));
		Assert.Equal (spawner, Sees ("Spawned1"));
		// Levels reuse five layouts: level 13 gives (12 % 5) + 1 = 3, and level 21 gives 1.
		Assert.True (Sees ("level" + ((level - 1) % 5 + 1)));
	}

	[Fact]
	public void TimerShowsMinutesAndEndsTheLevel ()
	{
		ToLevel (10);
		// Level 10 has 350 s, shown as minutes and seconds.
		Assert.Equal ("05:50", Shown ("timertext"));
		Type ("click GameManager.HomePage");
		ToLevel (18);
		Type ("wait 301");
		// After 301 s level 18 ends as completed rather than offering the failure video.
		Assert.True (GameManager.instance.islevelCompleted && !Sees ("VideoPanel"));
		Type ("wait 5");
		Assert.Equal ("LevelComplete", Runtime.scene);
	}

	[Fact]
	public void ContinuingATimedLevelAdds50Seconds ()
	{
		ToLevel (2);
		Type ("wait 8\nclick GameManager.closePopUp TImerPHelp\nwait 43\nclick GameManager.ContinueAfterVideo");
		// At 51 s the 50 s timer has run out; continuing sets it back to 50 and restarts time.
		Assert.Equal ("00:50", Shown ("timertext"));
		Assert.Equal (1, Time.timeScale);
	}

	[Theory]
	[InlineData (1, false, "Zombie3", 30, 2)]
	[InlineData (3, false, "Zombie3", 30, 0)]
	[InlineData (2, true, "Zombie3", 30, 0)]
	[InlineData (2, false, "Zombie3", 10, 3)]
	[InlineData (2, true, "Walker1", 30, 1)]
	[InlineData (2, true, "Runner1", 30, 1)]
	public void RammingDamageFollowsCarUpgradeAndSpeed (int car, bool upgraded, string zombie, int kmh, float left)
	{
		ToLevel (3, car, upgraded);
		var enemy = On<Enemy> (zombie);
		Type ("drive " + kmh + "\nhit " + zombie);
		// Car 1 at 30 km/h takes one point of three, car 3 or upgraded car 2 kills Zombie3 in one
		// ram, and 10 km/h does no damage at all.
		Assert.Equal (left, enemy.healthValue);
		Assert.Equal (left == 0, enemy.isdead);
	}

	[Theory]
	[InlineData ("Zombie3", false, 500)]
	[InlineData ("Zombie3", true, 50)]
	[InlineData ("Runner1", true, 100)]
	[InlineData ("Walker1", false, 200)]
	[InlineData ("Walker1", true, 50)]
	public void KillRewardsAreLowerOnAReplay (string zombie, bool replay, int coins)
	{
		// With 4 unlocked, level 3 has been beaten before, so its kills pay the lower replay
		// reward.
		PlayerPrefs.SetInt ("LevelsUnlocked", replay ? 4 : 3);
		ToLevel (3, 3);
		Type ("drive 30\nhit " + zombie);
		Assert.Equal (coins.ToString (), Shown ("CoinsText"));
		Assert.Equal ("1/4", Shown ("targetText"));
	}

	[Fact]
	public void SlowCarIsHurtOnlyUnshieldedAndWithNoPopUp ()
	{
		ToLevel (2);
		Type ("enter Zombie3\nwait 2");
		Assert.Equal (100, PlayerController.instance.health);
		Type ("wait 6\ndrive 5\nclick GameManager.closePopUp TImerPHelp\nwait 2");
		// No damage is done while the pop-up is open or at 5 km/h.
		Assert.Equal (100, PlayerController.instance.health);
		Type ("drive 4\nwait 1");
		// At 4 km/h one second costs about 10 health.
		Assert.InRange (PlayerController.instance.health, 88, 92);
	}

	[Theory]
	[InlineData ("FireZombie", false, 3)]
	[InlineData ("BlasterZombie", true, 0)]
	[InlineData ("DeformZombie", true, 2)]
	public void DiffuseIsNeededForBlasterFireAndDeform (string zombie, bool diffuse, float left)
	{
		ToLevel (3);
		var enemy = On<Enemy> (zombie);
		Type ("drive 30" + (diffuse ? "\nhit DiffusePZ" : "") + "\nhit " + zombie + "\nhit " + zombie + "\nhit " + zombie);
		Assert.Equal (left, enemy.healthValue);
		// Diffuse is spent after use and turned off again.
		Assert.False (PlayerController.instance.isDiffuseEnable);
	}

	[Fact]
	public void RunnerNearTheCarChasesTheNearerTargetPoint ()
	{
		ToLevel (3);
		At ("Runner1").position = new Vector3 (-12, 0, -3);
		Type ("wait 1.5");
		// From (−12, 0, −3), TargetPoint2 is the nearer point.
		Assert.Equal (At ("TargetPoint2").position, On<NavMeshAgent> ("Runner1").destination);
	}

	[Fact]
	public void GarageChecksOwnershipAndCoins ()
	{
		PlayerPrefs.SetInt ("totalcoins", 3000);
		Type ("click Menu.PlayBtn\nclick CarSelection.Next\nclick CarSelection.upgradeCar");
		// A car that is not owned shows no upgrade and no upgrade button.
		Assert.False (Sees ("CarsUpgrade2") || Sees ("upgradebtn"));
		Type ("click CarSelection.BuyCar");
		Assert.Equal ((1, 0), (Pref ("CarStatus2"), Pref ("totalcoins")));
		PlayerPrefs.SetInt ("CarupgareStatus2", 1);
		Type ("click CarSelection.upgradeCar");
		Assert.True (Sees ("select") && !Sees ("upgradebtn"));
		Assert.Equal (2, Pref ("selectedPart"));
	}

	[Fact]
	public void OnlyTheHighestLevelUnlocksTheNext ()
	{
		PlayerPrefs.SetInt ("LevelsUnlocked", 3);
		WinLevel1 ();
		// Beating level 1 again does not raise LevelsUnlocked past 3.
		Assert.Equal (3, Pref ("LevelsUnlocked"));
		Type ("click LevelComplete.GoNext\nclick CarSelection.selectCar");
		Assert.True (!Sees ("Lock3") && Sees ("Lock4"));
		GoogleIAB.paidByTest (InAppPurchaseManager.allSkus [6]);
		Type ("click Menu.buy7");
		// The paid level pack unlocks up to level 15.
		Assert.True (!Sees ("Lock15") && Sees ("Lock16"));
	}

	[Theory]
	[InlineData ("buy1", 0, "NoAdsDone", "true")]
	[InlineData ("buy2", 1, "totalcoins", "2500")]
	[InlineData ("buy4", 3, "totalcoins", "10000")]
	[InlineData ("buy5", 4, "totalcoins", "15000")]
	[InlineData ("buy6", 5, "totalcoins", "20000")]
	[InlineData ("buy7", 6, "LevelsUnlocked", "15")]
	[InlineData ("buy8", 7, "CarStatus5", "1")]
	public void EachPaidProductGrantsItsReward (string button, int sku, string key, string value)
	{
		GoogleIAB.paidByTest (InAppPurchaseManager.allSkus [sku]);
		Type ("click Menu.Gostore\nclick Menu." + button);
		// Prefs are compared as strings so ints and the NoAdsDone flag fit one column.
		Assert.Equal (value, Runtime.prefs [key].ToString ());
	}
}
