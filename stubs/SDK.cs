// Stand-in for the publisher's SDK: ads, cross-promotion buttons, the exit dialog and the Play Games
// wrapper. A plain stand-in: ads are written to the log, what the player would see to standard output.
using System;
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public const string MENU_page = "menu", INGAME_page = "in-game", LEVELCOMPLETE_page = "level complete", LEVELFAIL_page = "level fail";
	public const string NoAdsDone = "NoAdsDone";
	bool testerChecked;

	void Awake () => mee = this;

	public void runActions (string page, int action)
	{
		if (!testerChecked) {
			testerChecked = true;
			GameConfigs2015.CheckTester ();
		}
		if (PlayerPrefs.GetString (NoAdsDone) != "true")
			Debug.Log ("ad action " + action + " on the " + page + " page");
	}

	public void jarToast (string message) => Console.WriteLine (message);
}

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;
	void Awake () => mee = this;
	public void ShoweButtons () => Debug.Log ("cross-promotion buttons shown");
	public void HideButtons () => Debug.Log ("cross-promotion buttons hidden");
}

public class WebViewExit : MonoBehaviour
{
	public static WebViewExit instance;
	void Awake () => instance = this;
	public void ShowExit () => Console.WriteLine ("Exit dialog: do you want to quit the game?");
}

public static class GSConfig
{
	public const string LeaderBoardID = "leaderboard";
	public static void ShowAchievements () => Console.WriteLine ("Achievements");
	public static void ShowLeaderBoard () => Console.WriteLine ("Leaderboard");
	public static void CheckAchievments () => Debug.Log ("achievements checked");
}

public static class GameConfigs2015
{
	public delegate void TesterIam (bool iam);
	public static event TesterIam TesterEventIm;
	internal static void CheckTester () => Runtime.Raise (TesterEventIm, false);
}
