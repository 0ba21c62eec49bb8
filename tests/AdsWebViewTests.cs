// Tests of the ads and the web view, through the game as example/ joins it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class AdsWebViewTests
{
	/// <summary>
	/// Banners and icons are numbered from 1 in the game, so number n reads array slot n - 1.
	/// </summary>
	static AdsDataClass.AdsDataBanner Banner(int n) { return AdsManager.instance.CArr_AdsBanner[n - 1].gcAdsBanner.C_AdsDataBanner; }
	static AdsDataClass.AdsDataIcon Icon(int n) { return AdsManager.instance.CArr_AdsIcon[n - 1].gcAdsIcon.C_AdsDataIcon; }
	static AdsDataClass.AdsDataInters Inters { get { return AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters; } }
	/// <summary>
	/// Counts interstitial shows logged since the mark, whichever of the three networks showed
	/// them.
	/// </summary>
	static int IntersShown(int mark)
	{
		return Play.Since(mark).Count(l => l.StartsWith("ZucksInterstitial Show") || l.StartsWith("NendAdInterstitial Show") || l.StartsWith("i-mobile show im-inters"));
	}

	static string AdsFolder(int version, float switchTime)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		WriteAds(dir, version, switchTime);
		return dir;
	}

	static void WriteAds(string dir, int version, float switchTime)
	{
		File.WriteAllText(Path.Combine(dir, "AdsVer.txt"), version + "\n");
		// Banner 1 gets the given switch time and rates of 1 Nend to 4 Zucks, and banner 3 gets a
		// switch time of 5. The interstitial gets frequency 3, interval 1.5 and rates of 2 Nend, 0
		// Zucks and 1 i-mobile. Banner 2 has no entry.
		File.WriteAllText(Path.Combine(dir, "AdsSetting.json"), "[{\"adType\":\"banner\",\"number\":1,\"switchTime\":" + switchTime
			+ ",\"rateNend\":1,\"rateZucks\":4},{\"adType\":\"banner\",\"number\":3,\"switchTime\":5},"
			+ "{\"adType\":\"inters\",\"frequency\":3,\"interval\":1.5,\"rateNend\":2,\"rateZucks\":0,\"rateIm\":1}]");
	}

	/// <summary>A local ad settings address whose file under the folder "slow/" answers a minute late.</summary>
	static TcpListener SlowAds(string slow)
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await server.AcceptTcpClientAsync();
				_ = Task.Run(async () =>
				{
					byte[] buffer = new byte[4096];
					string request = Encoding.ASCII.GetString(buffer, 0, await client.GetStream().ReadAsync(buffer));
					// A request naming AdsVer.txt gets version 7, and any other request gets the
					// settings with switch time 12. Only the file named by slow, under slow/,
					// waits a minute before answering.
					string body = request.Contains("AdsVer.txt") ? "7" : "[{\"adType\":\"banner\",\"number\":1,\"switchTime\":12}]";
					if (request.Contains("slow/" + slow)) await Task.Delay(60000);
					await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
					client.Close();
				});
			}
		});
		return server;
	}

	[Fact]
	public void AdSettingsAreDownloadedCachedAndApplied()
	{
		string dir = AdsFolder(3, 12);
		Play.Start(settings: new GameSettings { AdsURL = "file://" + dir + "/" });
		// These values come from the file: switch time 12 and Zucks rate 4. Banner 2 is absent
		// from the file and keeps 30, the same value seen when no settings arrive.
		Assert.Equal(12f, Banner(1).fSwitchTime);
		Assert.Equal(4, Banner(1).iRateZucks);
		Assert.Equal(30f, Banner(2).fSwitchTime);
		Assert.Equal(3, Inters.iFrequency);
		Assert.Equal(1.5f, Inters.fInterval);
		Assert.Equal(0, Inters.iRateZucks);
		Assert.Equal(3, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
		Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "AdsSetting.json")));
		Assert.True(Inters.bUseNend);

		// Same version 3 with new content: the test expects the cached 12, not 99, so an unchanged
		// version brings no new download.
		WriteAds(dir, 3, 99);
		Play.Start(settings: new GameSettings { AdsURL = "file://" + dir + "/" }, keepSave: true);
		Assert.Equal(12f, Banner(1).fSwitchTime);

		// A higher version, 4, makes the new switch time of 99 take effect.
		WriteAds(dir, 4, 99);
		Play.Start(settings: new GameSettings { AdsURL = "file://" + dir + "/" }, keepSave: true);
		Assert.Equal(99f, Banner(1).fSwitchTime);

		// No version answer, a stored version and no cache: the settings are downloaded, the version kept.
		File.Delete(Path.Combine(dir, "AdsVer.txt"));
		File.Delete(Path.Combine(Application.temporaryCachePath, "AdsSetting.json"));
		Play.Start(settings: new GameSettings { AdsURL = "file://" + dir + "/" }, keepSave: true);
		Assert.Equal(99f, Banner(1).fSwitchTime);
		Assert.Equal(4, PlayerPrefs.GetInt("AdsVer_AndroidPub"));

		// A fresh start whose address has no files leaves the defaults: switch time 30 and Nend
		// rate 2.
		Play.Start(settings: new GameSettings { AdsURL = "file://" + dir + "/missing/" });
		Assert.Equal(30f, Banner(1).fSwitchTime);
		Assert.Equal(2, Banner(1).iRateNend);
		Assert.True(Inters.bUseNend);

		// An answer later than the 10 s timeout, of the version or of the settings, counts as none.
		foreach (string slow in new[] { "AdsVer.txt", "AdsSetting.json" })
		{
			TcpListener server = SlowAds(slow);
			Play.Start(settings: new GameSettings { AdsURL = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/slow/" });
			// After 9.5 s the test expects the defaults and no stored version, as if nothing had
			// answered.
			Play.Wait(9.5f);
			server.Stop();
			Assert.Equal(30f, Banner(1).fSwitchTime);
			Assert.Equal(0, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
		}
	}

	[Fact]
	public void BannersRotateByWeightAndShiftObjects()
	{
		Play.Start(settings: new GameSettings { Width = 720, Height = 1280 });
		AdsDataClass.AdsDataBanner banner = Banner(1);
		Assert.Equal("Nend", banner.strNowAdn);
		for (int cycle = 0; cycle < 2; cycle++)
		{
			int nend = 0;
			for (int pick = 0; pick < 3; pick++)
			{
				if (cycle + pick > 0) Play.Wait(banner.fSwitchTime);
				// Exactly one network's banner shows at each pick, and each run of three picks has
				// two Nend picks, in both cycles.
				if (banner.strNowAdn == "Nend") nend++;
				Assert.True(banner.gcNend.isShown ^ banner.gcZucks.isShown);
			}
			Assert.Equal(2, nend);
		}
		AdsManager.instance.ctrlShowBanner(1, false);
		Assert.False(banner.gcNend.isShown || banner.gcZucks.isShown);
		Assert.False(AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.IsInvoking("setDispersion"));

		// 360 dp wide: ratio 1.125, so a 50 dp banner needs (56.25 - 50) / 1.125 * 2 more units.
		GameObject down = new GameObject("Down");
		down.AddComponent<AdObjPosDown>();
		GameObject up = new GameObject("Up");
		up.AddComponent<AdObjPosUp>().iAdsNum = 2;
		Play.Wait(0.1f);
		// The lower object moves down by 11.111 within 0.1 s. The upper object for banner 2 has
		// not yet moved at that point, and reaches 22.222, twice that distance, by 1.1 s.
		Assert.Equal(-11.111f, down.transform.localPosition.y, 3);
		Assert.Equal(0f, up.transform.localPosition.y);
		Play.Wait(1f);
		Assert.Equal(22.222f, up.transform.localPosition.y, 3);
	}

	[Fact]
	public void IconsFollowCountScreenAndPriority()
	{
		Play.Start(settings: new GameSettings { Width = 680, Height = 1136 });
		// On the 680 by 1136 screen, icon set 3 holds five icons, and icons 1 and 2 stay hidden
		// even when asked for. At 720 by 1280 the set holds six, and both show.
		Assert.Equal(5, Icon(3).gcNend.icon.Length);
		AdsViewSeting.Instance.InitadsView(true, true, false, false, false);
		Assert.False(Icon(1).gcNend.isShown || Icon(2).gcNend.isShown);

		Play.Start(settings: new GameSettings { Width = 720, Height = 1280 });
		Assert.Equal(6, Icon(3).gcNend.icon.Length);
		// At 720 width set 1 puts 13.5 on the set and on its icon at index 1 but 0 on the first
		// icon, while set 2 gives 24 to its icon at index 3 and 0 to the set.
		Assert.Equal(13.5f, Icon(1).gcNend.margin.left);
		Assert.Equal(13.5f, Icon(1).gcNend.icon[1].margin.left);
		Assert.Equal(0f, Icon(1).gcNend.icon[0].margin.left);
		Assert.Equal(24f, Icon(2).gcNend.icon[3].margin.left);
		Assert.Equal(0f, Icon(2).gcNend.margin.left);
		AdsViewSeting.Instance.InitadsView(true, true, false, false, false);
		Assert.True(Icon(1).gcNend.isShown && Icon(2).gcNend.isShown);
		// Asking for icon 3 as well hides icon 1 and shows icon 3, so icon 3 takes priority over
		// icon 1.
		AdsViewSeting.Instance.InitadsView(true, true, true, false, false);
		Assert.False(Icon(1).gcNend.isShown);
		Assert.True(Icon(3).gcNend.isShown);
	}

	[Fact]
	public void InterstitialsCountWeighAndWait()
	{
		Play.Start();
		AdsManager ads = AdsManager.instance;
		int mark = Play.Mark;
		// The test expects no show after one call with true, one show once a true and a false
		// follow, and then one more for each later false call.
		ads.ctrlShowInters(true, 0.1f);
		Play.Wait(0.5f);
		Assert.Equal(0, IntersShown(mark));
		ads.ctrlShowInters(true, 0.1f);
		ads.ctrlShowInters(false, 0.1f);
		Play.Wait(0.5f);
		Assert.Equal(1, IntersShown(mark));
		ads.ctrlShowInters(false, 0.1f);
		Play.Wait(0.5f);
		// Even with 9999 as its second argument, this call shows within 0.6 s.
		ads.ctrlShowInters(false, 9999f);
		Assert.Equal(2, IntersShown(mark));
		Play.Wait(0.6f);
		Assert.Equal(3, IntersShown(mark));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Inters.iDispNumNend, Inters.iDispNumIm, Inters.iDispNumZucks });

		mark = Play.Mark;
		Play.Key(KeyCode.Escape);
		// Escape shows the Zucks interstitial at once, with no other log line.
		Assert.Equal(new[] { "ZucksInterstitial Show zucks-inters" }, Play.Since(mark));
		Play.Wait(1f);
		Play.Key(KeyCode.Menu);
		Play.Wait(1f);
		// Menu one second after the Escape show adds none; Home four seconds after it adds one.
		Assert.Equal(1, IntersShown(mark));
		Play.Wait(2f);
		Play.Key(KeyCode.Home);
		Play.Wait(0.1f);
		Assert.Equal(2, IntersShown(mark));

		Play.Wait(3f);
		// With Zucks switched off and its rate at 0, Escape still shows through another network,
		// and bOnDisp is cleared afterwards.
		Inters.bUseZucks = false;
		Inters.iRateZucks = 0;
		Play.Key(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.Equal(3, IntersShown(mark));
		Assert.False(Inters.bOnDisp);
	}

	[Fact]
	public void VideoAdRewardsOnlyAFinishedView()
	{
		Play.Start();
		int mark = Play.Mark;
		Play.Click("VideoButton");
		// A finished view logs the button sound, the Unity Ads result and then a zone name line,
		// here empty.
		Assert.Equal(new[] { "PlayOneShot SE_Button", "UnityAds Show default -> Finished", "strUseZoneName => " }, Play.Since(mark));
		Play.Click("PlayVideoButton");
		Assert.False(Play.Active("CM_A") || Play.Active("CM_B"));
		Assert.Equal(2, Play.Count("strUseZoneName => ", mark));

		BtnActController.ButtonPushFlag(false);
		// Index 1 uses the rewardedVideo zone, and the game buttons are enabled again afterwards.
		AdsManager.instance.ctrlShowVideo(1);
		Assert.Contains("strUseZoneName => rewardedVideo", Engine.Log);
		Assert.True(BtnActController.GameButtonFlg);

		// A skipped view logs no zone line but still re-enables the buttons.
		Advertisement.Result = ShowResult.Skipped;
		BtnActController.ButtonPushFlag(false);
		mark = Play.Mark;
		AdsManager.instance.ctrlShowVideo(0);
		Assert.Equal(0, Play.Count("strUseZoneName", mark));
		Assert.True(BtnActController.GameButtonFlg);
	}

	[Fact]
	public void OfferWallIsRegisteredAndShown()
	{
		Play.Start();
		Assert.Contains("i-mobile register im-wall-spot", Engine.Log);
		int mark = Play.Mark;
		Play.Click("WallButton");
		Assert.Contains("i-mobile show im-wall-spot", Play.Since(mark));
	}

	[Fact]
	public void WebViewShowsGuidesFollowsLinksAndUnloads()
	{
		UniWebViewEdgeInsets none = null;
		// Checks that the insets' equality operators accept null on either side.
		Assert.True(none == null && null != new UniWebViewEdgeInsets(0, 0, 0, 0));
		Play.Start();
		Assert.Contains(Engine.Log, l => l.StartsWith("WebView Load file://") && !l.Contains("failed"));
		int mark = Play.Mark;
		Play.Click("WebViewButton");
		Assert.Contains(Play.Since(mark), l => l.StartsWith("WebView Show") && l.EndsWith("insets 200,50,100,50"));
		Assert.True(BtnActController.WebViewFlg);
		Assert.True(Play.Active("Guidance_WebView(Clone)"));

		mark = Play.Mark;
		Object.FindObjectOfType<UniWebView>().gameObject.SendMessage("ReceivedMessage", "game://com.example.otherapp?from=top");
		Assert.Equal("WebView Hide", Play.Since(mark)[0]);
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.otherapp", Play.Since(mark)[1]);
		Assert.StartsWith("WebView Show", Play.Since(mark)[2]);

		Engine.Pause(true);
		Assert.False(Object.FindObjectOfType<UniWebView>().isShown);
		Engine.Pause(false);
		Assert.True(Object.FindObjectOfType<UniWebView>().isShown);

		Play.Click("CloseButton");
		Assert.False(Object.FindObjectOfType<UniWebView>().isShown);
		Assert.False(Play.Active("Guidance_WebView(Clone)"));
		Assert.False(BtnActController.WebViewFlg);

		Play.Click("StartButton");
		// After leaving through the start button and waiting 1.5 s, the web view object is gone
		// and setShowFlg is cleared.
		Play.Wait(1.5f);
		Assert.True(Object.FindObjectOfType<UniWebView>() == null);
		Assert.False(WebViewManager.instance.setShowFlg);
	}
}
