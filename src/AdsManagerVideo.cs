/*
 * Plays Unity Ads videos. AdsManager.AdAwake calls AwakeVideo, which copies the Android game ID
 * into the active field and initializes Unity Ads when the platform supports it. showExecUnityAds
 * plays the default placement or a named zone and routes the result to the callbacks. Every result
 * releases App_MainManager's video lock, and only a finished view also passes the zone to
 * VideoReward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManagerVideo : MonoBehaviour
{
	//　変数
	public AdsDataClass.AdsDataVideo C_AdsDataVideo = new AdsDataClass.AdsDataVideo();	//　情報設定

	//　変数　プライバシー
	private GameObject goTmp;													//　一時保存用
	/// <summary>
	/// Zone of the video in progress, kept so the later result callback can tell VideoReward which
	/// zone was finished; null means the default placement.
	/// </summary>
	string strUseZoneName = null;

	// ----------------------------------------------------------------------------------
	// Awake
	// ----------------------------------------------------------------------------------
	void Awake() 
	{
		//　シーン遷移でも消えない
		DontDestroyOnLoad(this);
	}
	
	// ----------------------------------------------------------------------------------
	// ビルド時処理
	// ----------------------------------------------------------------------------------
	public void AwakeVideo()
	{
        //　ビルド端末
        // アプリケーションプラットフォーム
        C_AdsDataVideo.UnityAdsGameId = C_AdsDataVideo.UnityAdsGameId_Android;

        //　unityAds の設定
        if (C_AdsDataVideo.UnityAdsGameId != string.Empty && C_AdsDataVideo.UnityAdsGameId != null)
        {
            UnityAdsInit();
        }
    }

    private void UnityAdsInit()
    {
        // bUseUnity becomes true only when the platform is supported and a game ID is set;
        // otherwise showExecUnityAds skips the show.
        if (Advertisement.isSupported && C_AdsDataVideo.UnityAdsGameId != null && C_AdsDataVideo.UnityAdsGameId != string.Empty)
        {
            C_AdsDataVideo.bUseUnity = true;
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(C_AdsDataVideo.UnityAdsGameId, false);
        }
        else
        {
            C_AdsDataVideo.bUseUnity = false;
        }
    }

	public bool chkUnityAdsShow()
	{
		// The same readiness test that showExecUnityAds runs first, so callers can check it before
		// offering a video.
		if (Advertisement.isInitialized && Advertisement.isReady(null))
		{
			return true;
		}

		return false;
	}
	// ------------------------------------------------------------
	// 　Unity Ads表示
	//	iTarget 0 = ゾーン指定なし
	//	        1以上 = ゾーン番号
	// ------------------------------------------------------------
	public void showExecUnityAds(int iTarget = 0)
	{
        if (!Advertisement.isInitialized || !Advertisement.isReady(null))
        {
            Debug.Log("Unity Ads Prepara ERROR!!");
            return;
        }
		
		// unity ダイアログ表示
		if (C_AdsDataVideo.bUseUnity == true)
		{
			// Reset for each show so that a default-placement result passes null.
			strUseZoneName = null;
			// optionsなしの場合
			if (iTarget == 0)
			{
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = delegate(ShowResult result)
				{
					// Compares the ShowResult name as text; each of its three values has a
					// handler.
					switch (result.ToString())
					{
					case "Failed":
						FailedUnityAds();
						break;
						
					case "Skipped":
						SkippedUnityAds();
						break;
						
					case "Finished":
						FinishUnityAds();
						break;
					}
				};
				
				Advertisement.Show(null, options);
			}
			// optionsありの場合
			else
			{
				// iTarget is 1-based, so 1 shows ZoneName_Android[0].
				strUseZoneName = C_AdsDataVideo.ZoneName_Android[iTarget - 1];
				Advertisement.Show(C_AdsDataVideo.ZoneName_Android[iTarget - 1],
				                   new ShowOptions() {
					pause = true,
					resultCallback = delegate(ShowResult result)
					{
						switch (result.ToString())
						{
						case "Failed":
							FailedUnityAds();
							break;
							
						case "Skipped":
							SkippedUnityAds();
							break;
							
						case "Finished":
							FinishUnityAds();
							break;
						}
					}
				});
			}
		}
	}

	// 　失敗
	private void FailedUnityAds()
	{
		App_MainManager.Instance.Lock_AdsVideo();
	}

	// 　途中でやめた
	private void SkippedUnityAds()
	{
		App_MainManager.Instance.Lock_AdsVideo();
	}

	// 　見れた
	private void FinishUnityAds()
	{
		C_AdsDataVideo.C_VideoReward.setVideoRewardUnity(strUseZoneName);
		App_MainManager.Instance.Lock_AdsVideo();
	}

	// ------------------------------------------------------------
	// 　設置
	// ------------------------------------------------------------
	public void setDispersion()
	{
		showExecUnityAds(0);
	}
}
