/*
 * Once started, loads the scene named by the static LevelToGo.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public static string LevelToGo;

	void Start ()
	{
		Application.LoadLevel (LevelToGo);
	}
}
