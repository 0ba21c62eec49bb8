/*
 * Loads ad settings from a server and hands them to the ad slots that AdsManager holds. AdsManager
 * sets its static instance in Awake and, in Start, asks the AdsWWW component on its own GameObject
 * to fetch the settings. AdsWWW first reads a version number from URL+Ver and compares it with the
 * version kept in PlayerPrefs. It then reads the settings either from the copy cached in
 * temporaryCachePath or from URL+Setting, and writes a fresh download to the cache. The JSON array
 * is mapped onto WWWAdsData records, whose banner and inters values overwrite the slot data; both
 * failure exits and the normal end call AdsManager.AdAwake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// One entry of the settings JSON array. LitJson fills the public fields by matching names, so the
/// fields must keep the server's key names; only banner and inters entries, and only some of their
/// fields, are applied below.
/// </summary>
public class WWWAdsData
{
    public string adType;
    public int number;
    /// <summary>
    /// switchTime and interval are held as double here and narrowed to float when they are applied
    /// to a slot.
    /// </summary>
    public double switchTime;
    public int rateNend;
    public int rateZucks;
    public int rateUnity;
    public int rateIm;
    public int rateAP;
    public int frequency;
    public double interval;
    public string wallAdn;
}

public class AdsWWW : MonoBehaviour
{
	/// <summary>
	/// When true, WWWConnectStart logs each step and also deletes the stored versions, so iFileVer
	/// reads 0 and the settings are downloaded again.
	/// </summary>
	public bool bDebugLog = false;

    // ------------------------------------------------------------------
    // WWWを指定時間で途切れさせます。
    // ------------------------------------------------------------------
    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut)
    {
        // Waits until the request is done or fTimeOut seconds of scaled game time pass. On timeout
        // the request is left unfinished, and callers count it as failed.
        float fRequestTime = Time.time;

        while (!www.isDone)
        {
            if (Time.time - fRequestTime < fTimeOut)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

        yield return null;
    }

    // ------------------------------------------------------------------
    // サーバの情報を取ってくる
    // ------------------------------------------------------------------
    public void WWWConnectStart()
    {
		if (bDebugLog)
		{
			Debug.Log("WWWConnectStart");

			// Clearing the saved versions makes the next check read 0 for every key.
			PlayerPrefs.DeleteKey ("AdsVer_AndroidDev");
			PlayerPrefs.DeleteKey ("AdsVer_iOSDev");
			PlayerPrefs.DeleteKey ("AdsVer_AndroidPub");
			PlayerPrefs.DeleteKey ("AdsVer_iOSPub");
		}

        // The coroutine is started by its name as a string, so the method must keep the name
        // scWWWConnectStart.
        StartCoroutine("scWWWConnectStart");
    }
        
    // データベースから情報を取ってくる
    private IEnumerator scWWWConnectStart()
    {
		string strAdsParse = null;
		List<WWWAdsData> adsList = new List<WWWAdsData>();

		// version check connect
		if (bDebugLog)
			Debug.Log("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);

		WWW wwwVer = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		// Only the Android keys are read here; bModeDev picks the development counter or the
		// published one.
		int iFileVer = 0;
		if (AdsManager.instance.C_AdsWWWInfo.bModeDev)
		{
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidDev", 0);
		}
		else
		{
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidPub", 0);
		}
		if (bDebugLog)
			Debug.Log("iFileVer => " + iFileVer);

		bool bChkLocal = false;
		bool bFileLoad = false;

		// On a timeout wwwVer is left not done, and the check below treats that the same as a
		// network error.
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
		if (!wwwVer.isDone || wwwVer.error != null)
		{
			if (bDebugLog)
				Debug.Log("Ver Connect Failded");

			// file load chk
			if (iFileVer == 0)
			{
				// With no stored version there is no cached file to fall back on, so the slots
				// start with their Inspector values.
				AdsManager.instance.AdAwake();
				yield break;
			}
			bChkLocal = true;
		}
		else
		{
			if (bDebugLog)
				Debug.Log("Ver Connect Success");

			// The response body must be a plain integer, because int.Parse throws otherwise.
			// Example: server 5 and stored 5 uses the cached copy, while server 6 and stored 5
			// goes on to the download.
			if (int.Parse(wwwVer.text) <= iFileVer)
			{
				if (bDebugLog)
					Debug.Log("Local Success Start");

				bChkLocal = true;
			}
		}

		if (bChkLocal)
        {
			if (bDebugLog)
				Debug.Log("Local FilePath => " + "file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);

			// connect Local
			WWW www = new WWW("file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);

            yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
            // A missing or unreadable cached file only leaves bFileLoad false, which sends control
            // on to the download below.
            if (www.error != null)
            {
				if (bDebugLog)
	                Debug.Log("Local Connect Failed");

				bFileLoad = false;
			}
			else
			{
				if (bDebugLog)
					Debug.Log("Local Connect Success");

				bFileLoad = true;
				strAdsParse = www.text;
				if (bDebugLog)
					Debug.Log(strAdsParse);
			}
		}


		// Reached when the server version is newer or when the cached read failed.
		if (!bFileLoad)
		{
			if (bDebugLog)
				Debug.Log("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);

			// connect
			WWW www = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);

			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			if (!www.isDone || www.error != null)
			{
				if (bDebugLog)
					Debug.Log("Json Connect Failed");

				AdsManager.instance.AdAwake();
				yield break;
			}

			if (bDebugLog)
				Debug.Log("Json Connect Success");

			// The cache file is named after the last segment of the download URL, and the local
			// read above looks for Setting in the same folder.
			File.WriteAllBytes(Application.temporaryCachePath + "/" + System.IO.Path.GetFileName(www.url), www.bytes);
			strAdsParse = www.text;

			if (bDebugLog)
				Debug.Log(strAdsParse);

			// The version is stored only after the new file is written, and only when the version
			// check answered.
			if (wwwVer.isDone && wwwVer.error == null)
			{
				if (AdsManager.instance.C_AdsWWWInfo.bModeDev)
					PlayerPrefs.SetInt("AdsVer_AndroidDev", int.Parse(wwwVer.text));
				else
					PlayerPrefs.SetInt("AdsVer_AndroidPub", int.Parse(wwwVer.text));
				PlayerPrefs.Save();
			}
		}

		// strAdsParse now holds either the cached text or the downloaded text; a cached file that
		// loaded skips the download branch entirely.
		WWWAdsData[]json_data = LitJson.JsonMapper.ToObject<WWWAdsData[]>(strAdsParse);

		adsList.AddRange(json_data);

		int iNum = 0;
		// Entries whose adType is neither banner nor inters leave every slot unchanged.
		for (int i = 0; i < adsList.Count; i++)
        {
            WWWAdsData C_adsData = adsList[i];
            switch(C_adsData.adType)
            {
				// バナー
				case "banner":
					// 番号
					iNum = C_adsData.number;
					// バナー
					if (iNum <= AdsManager.instance.iBannerNumInspector)
					{
						// number is 1-based, so an entry with number 2 fills CArr_AdsBanner[1];
						// numbers above iBannerNumInspector were skipped by the check above.
						AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.fSwitchTime = (float)C_adsData.switchTime;
						AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateNend = C_adsData.rateNend;
						AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateZucks = C_adsData.rateZucks;
					}
					break;

				// 挿入
				case "inters":
					// Each inters entry sets all five interstitial values, so a later inters entry
					// in the array overwrites an earlier one.
					AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency = C_adsData.frequency;
					AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval = (float)C_adsData.interval;
					AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateNend = C_adsData.rateNend;
					AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateZucks = C_adsData.rateZucks;
					AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateIm = C_adsData.rateIm;
					break;
            }
        }

		// 初期設定
		AdsManager.instance.AdAwake();

    }
}

/// <summary>
/// AdsManagerVideo calls this after a finished Unity Ads video, passing the zone name that was
/// shown, or null for the default placement.
/// </summary>
public class VideoReward : MonoBehaviour 
{
    public void setVideoRewardUnity(string strUseZoneName = null)
	{
		Debug.Log("strUseZoneName => " + strUseZoneName);

		// Every zone name, null included, goes through the default branch to setVideoReward.
		switch (strUseZoneName)
		{
			default:
				setVideoReward();
                break;
		}
	}

	public void setVideoReward()
	{
	}
}

/// <summary>
/// 広告の管理。シーン遷移でも消えず、各広告スロットを準備して表示・非表示を振り分ける。
/// </summary>
public class AdsManager : MonoBehaviour
{
	//　バナー表示位置
	public enum adPosition
	{
		TOP_CENTER,
		BOTTOM_CENTER,
	}

	//　端末情報
	[System.Serializable]
	public class AdsDeviceInfo
	{
		public float fWDIP;			//　dp換算比率
		public int iWDensity;		//　横幅(dp)
		public float fRatioCalc;	//　320dp基準の比率
	}

	//　広告設定の取得先
	[System.Serializable]
	public class AdsWWWInfo
	{
		/// <summary>
		/// URL is the prefix to which Ver and Setting are appended for the two server requests.
		/// </summary>
		public string URL;
		public string Ver;
		public string Setting;
		public bool bModeDev;
		/// <summary>
		/// Seconds of scaled game time that each request may take, used for the version check, the
		/// cached read and the download alike.
		/// </summary>
		public float fTimeOut = 10f;
	}

	/// <summary>
	/// Each wrapper holds one slot component, so the slots can be assigned in the Inspector as
	/// arrays or single fields.
	/// </summary>
	[System.Serializable]
	public class AdsBanner { public AdsManagerBanner gcAdsBanner; }
	[System.Serializable]
	public class AdsIcon { public AdsManagerIcon gcAdsIcon; }
	[System.Serializable]
	public class AdsInters { public AdsManagerInters gcAdsInters; }
	[System.Serializable]
	public class AdsVideo { public AdsManagerVideo gcAdsVideo; }
	[System.Serializable]
	public class AdsWall { public AdsManagerWall gcAdsWall; }

	/// <summary>
	/// Set in Awake; AdsWWW, AdsViewSeting and the slot code reach the manager through this field.
	/// </summary>
	public static AdsManager instance;

	[HideInInspector]
	public AdsDeviceInfo C_AdsDeviceInfo = new AdsDeviceInfo();
	public AdsWWWInfo C_AdsWWWInfo = new AdsWWWInfo();
	[HideInInspector]
	public bool bBannerFit = false;

	/// <summary>
	/// Number of banner slots in use. AdAwake, the settings loader and the position lookup read
	/// only this many entries, so CArr_AdsBanner must have at least that many.
	/// </summary>
	public int iBannerNumInspector;
	public AdsBanner[] CArr_AdsBanner = new AdsBanner[0];
	public AdsIcon[] CArr_AdsIcon = new AdsIcon[0];
	public AdsInters C_AdsInters = new AdsInters();
	public AdsVideo C_AdsVideo = new AdsVideo();
	public AdsWall C_AdsWall = new AdsWall();

	void Awake()
	{
		instance = this;
		// Persists across scene loads so the slots and their loaded settings survive.
		DontDestroyOnLoad(gameObject);

		//　端末の画面幅をdpで取得
		C_AdsDeviceInfo.fWDIP = Screen.dpi / 160f;
		// Worked example: a dpi of 480 gives fWDIP 3, a 1080-pixel width then gives 360 dp, and
		// fRatioCalc is 360/320 = 1.125.
		C_AdsDeviceInfo.iWDensity = (int)(Screen.width / C_AdsDeviceInfo.fWDIP);
		C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320f;
	}

	/// <summary>
	/// AdsWWW must sit on the same GameObject. Its coroutine ends by calling AdAwake, so the slots
	/// are prepared after Start returns, not during it.
	/// </summary>
	void Start()
	{
		//　サーバから広告設定を取得し、終わったらAdAwake
		GetComponent<AdsWWW>().WWWConnectStart();
	}

	//　各広告の準備
	public void AdAwake()
	{
		// Banners are prepared up to iBannerNumInspector and every icon is prepared. The wall slot
		// is not touched here, because AdsManagerWall registers itself in its own Start.
		for (int i = 0; i < iBannerNumInspector; i++)
		{
			CArr_AdsBanner[i].gcAdsBanner.AwakeBanner();
		}
		foreach (AdsIcon C_AdsIcon in CArr_AdsIcon)
		{
			C_AdsIcon.gcAdsIcon.AwakeIcon();
		}
		C_AdsInters.gcAdsInters.AwakeInters();
		C_AdsVideo.gcAdsVideo.AwakeVideo();
	}

	//　バナー表示（1～）
	public void ctrlShowBanner(int iNum, bool bShow)
	{
		// iNum is 1-based, so ctrlShowBanner(1, ...) drives CArr_AdsBanner[0].
		if (bShow)
			CArr_AdsBanner[iNum - 1].gcAdsBanner.setDispersion();
		else
			CArr_AdsBanner[iNum - 1].gcAdsBanner.setHide();
	}

	//　指定位置のバナー表示
	public void ctrlShowBanner(adPosition E_Position, bool bShow)
	{
		// Any position other than TOP_CENTER maps to BOTTOM.
		AdsDataClass.enumAdsPosH E_AdsPosH = E_Position == adPosition.TOP_CENTER ? AdsDataClass.enumAdsPosH.TOP : AdsDataClass.enumAdsPosH.BOTTOM;
		// Only the first banner at that position is switched; if none matches, nothing happens.
		for (int i = 0; i < iBannerNumInspector; i++)
		{
			if (CArr_AdsBanner[i].gcAdsBanner.C_AdsDataBanner.E_AdsPosH == E_AdsPosH)
			{
				ctrlShowBanner(i + 1, bShow);
				return;
			}
		}
	}

	//　アイコン表示（1～）
	public void ctrlShowIcon(int iNum, bool bShow)
	{
		// 1-based like the banner overload, so icon 1 is CArr_AdsIcon[0].
		if (bShow)
			CArr_AdsIcon[iNum - 1].gcAdsIcon.setDispersion();
		else
			CArr_AdsIcon[iNum - 1].gcAdsIcon.setHide();
	}

	//　挿入広告表示
	public void ctrlShowInters(bool bFrequency, float fInterval)
	{
		C_AdsInters.gcAdsInters.setDispersion(bFrequency, fInterval);
	}

	//　動画広告表示
	public void ctrlShowVideo(int iTarget)
	{
		// iTarget 0 shows the default placement; 1 and above pick a zone from the video slot's
		// list.
		C_AdsVideo.gcAdsVideo.showExecUnityAds(iTarget);
	}

	//　ウォール広告表示
	public void ctrlShowWall()
	{
		C_AdsWall.gcAdsWall.setShow();
	}
}
