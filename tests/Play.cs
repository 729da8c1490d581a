using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A fresh game for each test, played through the example's command reader.</summary>
public abstract class Play
{
	protected const string LoseHere = "enter Zombie3\nwait 11\nclick GameManager.CloseWatchVideo";

	protected Play () => Program.Start ();

	/// <summary>Types the lines and returns what the game wrote for the player.</summary>
	protected static string Type (string lines)
	{
		var seen = new StringWriter ();
		var before = Console.Out;
		Console.SetOut (seen);
		try {
			foreach (var line in lines.Split ('\n'))
				Program.Command (line);
		} finally {
			Console.SetOut (before);
		}
		return seen.ToString ();
	}

	static string[] Screen => Type ("show").Split ('\n').Select (l => l.Trim ()).ToArray ();
	protected static bool Sees (string name) => Screen.Any (l => l == name || l.StartsWith (name + ":"));
	protected static string Shown (string name) => Screen.First (l => l.StartsWith (name + ":")).Substring (name.Length + 1).Trim ();
	protected static int Pref (string key) => PlayerPrefs.GetInt (key);
	protected static Transform At (string name) => GameObject.Find (name).transform;
	protected static T On<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	/// <summary>From the menu to a level with its target panel closed, the car owned (and upgraded) first.</summary>
	protected static void ToLevel (int level, int car = 1, bool upgraded = false)
	{
		PlayerPrefs.SetInt ("LevelsUnlocked", Math.Max (level, Pref ("LevelsUnlocked")));
		PlayerPrefs.SetInt ("CarStatus" + car, 1);
		PlayerPrefs.SetInt ("CarupgareStatus" + car, upgraded ? 1 : 0);
		Type ("click Menu.PlayBtn" + string.Concat (Enumerable.Repeat ("\nclick CarSelection.Next", car - 1)) + (upgraded ? "\nclick CarSelection.upgradeCar" : "")
			+ "\nclick CarSelection.selectCar\nclick levelselection.selectLevel " + level + "\nclick GameManager.CloseTargetPanel");
	}

	protected static void WinLevel1 ()
	{
		ToLevel (1);
		Type ("drive 30\nhit Zombie3\nhit Zombie3\nhit Zombie3\nwait 6");
	}

	protected static void Lose ()
	{
		ToLevel (3);
		Type (LoseHere);
	}
}
