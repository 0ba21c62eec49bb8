// Stand-in for the i-mobile ad plug-in (an ad service): it keeps the spots registered and started
// and prints each show. No ad is fetched or drawn.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	static readonly HashSet<string> s_Started = new HashSet<string>();

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		Engine.Print("i-mobile register " + spotId);
	}

	public static void start(string spotId) { s_Started.Add(spotId); }

	public static void show(string spotId)
	{
		Engine.Print("i-mobile show " + spotId + (s_Started.Contains(spotId) ? "" : " (not started)"));
	}
}
