// Stand-in for the Zucks ad plug-in (an ad service): banner and interstitial components that keep
// and print what they are asked. No ad is fetched or drawn.
using System;
using UnityEngine;

public enum BannerPosition { TOP, BOTTOM, LEFT, RIGHT, CENTER_HORIZONTAL, CENTER_VERTICAL }

public class ZucksAdNetworkBanner : MonoBehaviour
{
	[Serializable] public class Margin { public float left, top, right, bottom; }

	public string MediaId;
	public float Width, Height;
	public BannerPosition[] Position;
	public Margin margin = new Margin();
	public bool isShown { get; private set; }

	public void Show() { isShown = true; Engine.Print("ZucksBanner Show " + MediaId); }
	public void ShowRelative() { isShown = true; Engine.Print("ZucksBanner ShowRelative " + MediaId + " " + Width + "x" + Height); }
	public void Hide() { if (isShown) Engine.Print("ZucksBanner Hide " + MediaId); isShown = false; }
}

public class ZucksAdNetworkInterstitial : MonoBehaviour
{
	public string MediaId;
	int mCallback = -1;

	public void ShowInterstitial(string objectName, string onShow, string onClose)
	{
		Engine.Print("ZucksInterstitial Show " + MediaId);
		mCallback = 0;
	}

	public void HideInterstitial() { mCallback = -1; }

	/// <summary>What happened since the last call: 0 after a show, -1 for nothing.</summary>
	public int InterstitialCallback()
	{
		int value = mCallback;
		mCallback = -1;
		return value;
	}
}
