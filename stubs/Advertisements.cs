// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: a plain stand-in in which every
// rewarded video is ready once the service is initialised and plays to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log ("ads initialised: " + gameId);
		}

		public static bool IsReady (string placementId) => isInitialized;

		public static void Show (string placementId, ShowOptions options)
		{
			Console.WriteLine ("(the video " + placementId + " plays to its end)");
			options.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
