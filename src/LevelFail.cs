/*
 * Shows the level-failed screen with music track 3 and ad actions. The player can go home, retry
 * the current theme through the loading scene, or open the rate-us panel.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour
{
    public GameObject LFpage;
    public GameObject RateUsPage;

    void Start()
    {
		// Invoke runs on scaled time, so with timeScale at 0 callAdd would never fire. Resetting
		// it here also lets later scenes run at normal speed.
		Time.timeScale = 1;
		Invoke("callAdd",0.1f);
        SoundManager.instance.ChangeBGMusic(3,false);
    }
	void callAdd(){
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page, 2);
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			WebViewExit.instance.ShowExit ();
		}
	}
    public void Gohome()
    {
        print("Home");

        Application.LoadLevel("Menu");
    }
    public void Retry()
    {
        print("retry");
		// Builds the scene name from the saved theme number for the loading scene to open next.
		// For example, selectedTheme 2 gives Theme2.
		Loading.LevelToGo = "Theme"+PlayerPrefs.GetInt("selectedTheme");
		Application.LoadLevel ("Loading");
    }
    public void Moregames()
    {
        print("Moregames");
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    public void Watch()
    {
        print("Watch");

    }
    public void rateUs()
    {
        print("rateUs");
        LFpage.SetActive(false);
        RateUsPage.SetActive(true);
    }
    public void rateUsNo()
    {
        print("rateUsNO");
        LFpage.SetActive(true);
        RateUsPage.SetActive(false);

    }
    public void rateUsYes()
    {
        print("rateUsYes");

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
