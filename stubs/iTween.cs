// Small replacement for iTween, the tweening library: MoveTo along a path and RotateTo about z, over
// game time, sending the oncomplete message to its target at the end. Keys are read without regard
// to case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only linear exists in this stub, and every tween moves at an even pace; iTween has many ease
	/// types and defaults to an eased one.
	/// </summary>
	public enum EaseType { linear }

	Hashtable args;
	Vector3[] path;
	float from, to, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) =>
		Begin (target, args, true).path = new[] { target.transform.position }.Concat (((Transform[])args ["path"]).Select (p => p.position)).ToArray ();

	public static void RotateTo (GameObject target, Hashtable args)
	{
		var tween = Begin (target, args, false);
		tween.from = target.transform.rotation.eulerAngles.z;
		tween.to = Number (args, "z");
	}

	/// <summary>
	/// Draws nothing in this stub, unlike iTween, which draws the path with gizmos.
	/// </summary>
	public static void DrawPath (Transform[] path) { }

	static iTween Begin (GameObject target, Hashtable args, bool move)
	{
		foreach (var old in target.GetComponents<iTween> ())
			if ((old.path != null) == move)
				Destroy (old);
		var tween = target.AddComponent<iTween> ();
		tween.args = args;
		return tween;
	}

	static float Number (Hashtable args, string key) => args.Contains (key) ? Convert.ToSingle (args [key]) : 0;

	void Update ()
	{
		elapsed += Time.deltaTime;
		float time = Number (args, "time"), k = time > 0 ? Mathf.Clamp ((elapsed - Number (args, "delay")) / time, 0, 1) : 1;
		if (k <= 0)
			return;
		if (path != null)
			Move (k);
		else {
			var e = transform.rotation.eulerAngles;
			transform.rotation = Quaternion.Euler (e.x, e.y, from + (((to - from) % 360 + 540) % 360 - 180) * k);
		}
		if (k < 1)
			return;
		Destroy (this);
		if (args ["oncomplete"] is string message)
			((args ["oncompletetarget"] ?? args ["completetarget"] ?? gameObject) as GameObject).SendMessage (message);
	}

	void Move (float k)
	{
		float left = k * Enumerable.Range (1, path.Length - 1).Sum (i => Vector3.Distance (path [i - 1], path [i]));
		int n = 1;
		for (; n < path.Length - 1 && left > Vector3.Distance (path [n - 1], path [n]); n++)
			left -= Vector3.Distance (path [n - 1], path [n]);
		var leg = path [n] - path [n - 1];
		// Moves along straight legs between the path points, where iTween follows a curve through
		// them.
		transform.position = path [n - 1] + leg.normalized * Math.Min (left, leg.magnitude);
		if ((bool)(args ["orienttopath"] ?? false) && Vector3.Distance (transform.position, path [n]) > 0)
			transform.LookAt (path [n]);
	}
}
