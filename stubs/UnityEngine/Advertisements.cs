// Stand-in for Unity Ads (UnityEngine.Advertisements, an ad service): no video is played. Each show
// is printed and reports `Result` to its callback: Finished unless the host sets another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult Result = ShowResult.Finished;
		public static bool isSupported = true;
		public static bool allowPrecache;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
			Engine.Print("UnityAds Initialize " + appId);
		}

		public static bool isReady(string zoneId) { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Print("UnityAds Show " + (zoneId ?? "default") + " -> " + Result);
			if (options != null && options.resultCallback != null) options.resultCallback(Result);
		}
	}
}
