using UnityEngine;

/// <summary>
/// Level selection page: levels above LevelsUnlocked show their lock and cannot be played.
/// </summary>
public class levelselection : MonoBehaviour
{
	public GameObject[] levelLocks;
	public static levelselection instance;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		checkLevelLocks ();
	}

	public void checkLevelLocks ()
	{
		// Level 1 is open in a new game.
		if (!PlayerPrefs.HasKey ("LevelsUnlocked")) {
			PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		}
		for (int i = 0; i < levelLocks.Length; i++) {
			levelLocks [i].SetActive (i + 1 > PlayerPrefs.GetInt ("LevelsUnlocked"));
		}
	}

	public void selectLevel (int level)
	{
		if (level <= PlayerPrefs.GetInt ("LevelsUnlocked")) {
			// Theme1 is the one game scene; its GameManager holds the layouts the levels share.
			PlayerPrefs.SetInt ("selectedLevel", level);
			PlayerPrefs.SetInt ("selectedTheme", 1);
			Loading.LevelToGo = "Theme" + PlayerPrefs.GetInt ("selectedTheme");
			Application.LoadLevel ("Loading");
		}
	}
}
