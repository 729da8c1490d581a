// Small replacement for PlayerPrefsX, a helper script that keeps arrays in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray (string key, string[] stringArray) => PlayerPrefs.SetString (key, string.Join ("|", stringArray));
}
