// Stand-in for the Nend ad plug-in (an ad service): banner, icon and interstitial components that
// keep and print what they are asked (prepared, loaded, shown, hidden). No ad is fetched or drawn.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public enum Gravity { LEFT, TOP, RIGHT, BOTTOM, CENTER_HORIZONTAL, CENTER_VERTICAL }
	public enum Orientation { PORTRAIT, LANDSCAPE }
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAd : MonoBehaviour
	{
		[Serializable]
		public class Margin { public float left, top, right, bottom; }

		public bool automaticDisplay = true;
		public bool outputLog;
		public Gravity[] gravity;
		public Margin margin = new Margin();
		public bool isShown { get; private set; }

		// The native ad view does not belong to a scene.
		void Awake() { DontDestroyOnLoad(this); }

		public void Show() { isShown = true; Engine.Print(GetType().Name + " Show " + Describe()); }
		public void Hide() { if (isShown) Engine.Print(GetType().Name + " Hide"); isShown = false; }
		protected virtual string Describe() { return ""; }
	}

	public class NendAdBanner : NendAd
	{
		public enum BannerSize { SIZE_320X50, SIZE_320X100, SIZE_300X100, SIZE_300X250, SIZE_728X90 }
		[Serializable] public class PlatformAccount { public string apiKey; public int spotID; }
		[Serializable] public class Account { public PlatformAccount android = new PlatformAccount(); public PlatformAccount iOS = new PlatformAccount(); }

		public Account account = new Account();
		public bool adjustSize;
		public BannerSize size;

		protected override string Describe()
		{
			return "spot=" + account.android.spotID + " size=" + size + " gravity=" + string.Join("|", gravity ?? new Gravity[0])
				+ " margin=" + margin.top + "/" + margin.bottom;
		}
	}

	public class NendAdIcon : NendAd
	{
		[Serializable] public class Account { public string apiKey; public int spotID; }
		[Serializable]
		public class Icon
		{
			public int size;
			public bool spaceEnabled, titleVisible;
			public string titleColor;
			public Gravity[] gravity;
			public NendAd.Margin margin = new NendAd.Margin();
		}

		public Account account = new Account();
		public Orientation orientation;
		public Icon[] icon = new Icon[0];

		protected override string Describe()
		{
			string gaps = "";
			foreach (Icon i in icon) gaps += " " + i.margin.left + "/" + i.margin.right;
			return "spot=" + account.spotID + " icons=" + icon.Length + " gravity=" + string.Join("|", gravity ?? new Gravity[0])
				+ " margin=" + margin.left + "/" + margin.top + "/" + margin.right + "/" + margin.bottom + " gaps=" + gaps.Trim();
		}
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs { }
	public class NendAdInterstitialShowEventArgs : EventArgs { }
	public class NendAdInterstitialClickEventArgs : EventArgs { }

	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		void Awake() { Instance = this; DontDestroyOnLoad(this); }

		public void Load(string apiKey, string spotId)
		{
			Engine.Print("NendAdInterstitial Load " + spotId);
			// AdLoaded fires inside Load itself, with no request made, so handlers run before Load
			// returns. The real plug-in loads asynchronously and reports the result later.
			if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs());
		}

		public void Show(string spotId)
		{
			Engine.Print("NendAdInterstitial Show " + spotId);
			if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs());
		}
	}
}
