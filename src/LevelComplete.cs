/*
 * Shows the level-complete screen and adds the coins earned in the level to the saved total. If
 * the player just beat the highest unlocked level, it unlocks the next one, then posts the new
 * total to the leaderboard. Its buttons return to the menu scene, with GoTOMenu telling Menu which
 * page to open, or offer a rewarded video for extra cash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelComplete : MonoBehaviour
{

    public Text CoinsText;
    public Text TotalCoinsText;
    public Text LevelNum;
    public Text missionCount;
    public Text coinsBalance;
    public GameObject LCPage;
    public GameObject rateUspage;

    void Start()
    {

        // Runs the page's ad actions a tenth of a second after the scene starts, found by method
        // name.
        Invoke("LcAdd", 0.1f);
        SoundManager.instance.ChangeBGMusic(2,false);
        missionCount.text = PlayerPrefs.GetInt("selectedLevel") + "/25";
        LevelNum.text = "LEVEL " + PlayerPrefs.GetInt("selectedLevel");




        CoinsText.text = PlayerPrefs.GetInt("coins").ToString();


        // Adds the level's coins to the total each time this scene starts. With 300 earned and
        // 1200 saved, both labels then show 1500.
        PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + PlayerPrefs.GetInt("coins"));
        TotalCoinsText.text = PlayerPrefs.GetInt("totalcoins").ToString();
        coinsBalance.text = PlayerPrefs.GetInt("totalcoins").ToString();

        // Only finishing the newest unlocked level raises the count. Beating level 4 with 4
        // unlocked makes it 5; replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("selectedLevel") == PlayerPrefs.GetInt("LevelsUnlocked"))
        {

            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked") + 1);
        }
		GSConfig.CheckAchievments ();
		Prime31.PlayGameServices.submitScore (GSConfig.LeaderBoardID, PlayerPrefs.GetInt ("totalcoins"), "HighScore");
    }
    void LcAdd()
    {
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.LEVELCOMPLETE_page, 2);
		}
    }
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			WebViewExit.instance.ShowExit ();
		}
	}

    public void Gohome()
    {
        print("Gohome");
        PlayerPrefs.SetString("GoTOMenu", "Menu");
        Application.LoadLevel("Menu");
    }
    public void GoNext()
    {
        print("Gonext");
        // Menu.Start reads this value, opens car selection and resets it to Menu.
        PlayerPrefs.SetString("GoTOMenu", "carselection");
        Application.LoadLevel("Menu");
    }
    public void WatchVideo()
    {
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = result => {
				Debug.Log("UnityAdsss="+result.ToString());
				// Only a completed view pays out; skipped or failed results add nothing.
				if(result.ToString()=="Finished"){
					PlayerPrefs.SetInt("totalcoins",PlayerPrefs.GetInt("totalcoins")+100);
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
    public void GoMoregames()
    {
        print("GoMG");
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    public void WatchForDouble()
    {
        print("WatchForDouble");
    }
    public void Watch50C()
    {
        print("Watch50C");

    }
    public void rateUs()
    {
        print("rateUs");
        LCPage.SetActive(false);
        rateUspage.SetActive(true);
    }
    public void rateUsYes()
    {
        print("rateUsyes");

    }
    public void rateUsNO()
    {
        print("rateUsNO");
        LCPage.SetActive(true);
        rateUspage.SetActive(false);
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
    public void Garage()
    {
        print("Garage");
    }
    public void Levels()
    {
        print("Levels");
    }
}
