/*
 * Shows interstitial ads from up to three networks: Nend, Zucks and imobile. AdsManager.AdAwake
 * calls AwakeInters after the server settings are applied; it copies the Android IDs into the
 * active fields, prepares each network that has its IDs, and zeroes the rate of any network that
 * cannot be used so the draw skips it. setDispersion counts calls against the frequency, picks a
 * network by a weighted draw that tracks shows per round, and lets scSetShow show it after a
 * delay. bOnDisp stays true from the pick until the show, so overlapping requests are dropped, and
 * Update also triggers a show on the back, home or menu key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NendUnityPlugin.AD;

public class AdsManagerInters : MonoBehaviour
{
	//　変数
	public AdsDataClass.AdsDataInters C_AdsDataInters = new AdsDataClass.AdsDataInters();	//　情報設定

	//　変数 プライバシー
	private GameObject goTmp;															//　仮保存
	/// <summary>
	/// Debounce for the key handling in Update. Android's back key arrives as KeyCode.Escape, and
	/// GetKey stays true on every frame the key is held, so this flag blocks repeats until
	/// scUpdateExec clears it three seconds later.
	/// </summary>
	private bool bUpdateExec = false;													//　Update処理制御

	// ----------------------------------------------------------------------------------
	// Awake
	// ----------------------------------------------------------------------------------
	void Awake() 
	{
		//　シーン遷移でも消えない
		DontDestroyOnLoad(this);
	}

	// ----------------------------------------------------------------------------------
	// Update
	// ----------------------------------------------------------------------------------
	void Update ()
	{
		//　flgチェック
		if (bUpdateExec || C_AdsDataInters.bOnDisp)
			return;

        //　Android
        {
            //　戻るキー
            if (Input.GetKey(KeyCode.Escape))
            {
                //　処理終了
                bUpdateExec = true;

                //　Zucks
                if (C_AdsDataInters.bUseZucks == true)
                {
                    //　画面表示フラグ
                    C_AdsDataInters.bOnDisp = true;
                	// On the back key Zucks is shown at once, without the frequency count or the
                	// rate draw. bOnDisp is set first so that setDispersion calls during the wait
                	// are dropped.
                	StartCoroutine(scSetShow("Zucks" , 0.0f));
                }
				else
					setDispersion(false, 0.0f);

                //　処理終了
                StartCoroutine("scUpdateExec");
            }
            //　ホームキー・メニューキー
            else if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Menu))
            {
                //　処理終了
                bUpdateExec = true;

                //　設置
                setDispersion(false , 0.0f);

                //　処理終了
                StartCoroutine("scUpdateExec");
            }
        }
    }

	//　処理終了
    private IEnumerator scUpdateExec()
    {
        yield return new WaitForSeconds(3.0f);
        bUpdateExec = false;
    }

	// ----------------------------------------------------------------------------------
	// ビルド時処理
	// ----------------------------------------------------------------------------------
	public void AwakeInters()
	{
        //　ビルド端末
        C_AdsDataInters.NendApiKey = C_AdsDataInters.NendApiKey_Android;
        // Only the Android IDs are copied, so the *_Android fields must be filled for any network
        // to be used.
        C_AdsDataInters.NendSpotId = C_AdsDataInters.NendSpotId_Android;
        C_AdsDataInters.ZucksMediaID = C_AdsDataInters.ZucksMediaID_Android;
        C_AdsDataInters.ImMediaId = C_AdsDataInters.ImMediaId_Android;
        C_AdsDataInters.ImSpotId = C_AdsDataInters.ImSpotId_Android;

        // ネンドのプレファブインスタンス
        if (C_AdsDataInters.goNend != null 
			&& C_AdsDataInters.NendApiKey != null && C_AdsDataInters.NendApiKey != string.Empty && C_AdsDataInters.NendSpotId != null && C_AdsDataInters.NendSpotId != string.Empty)
        {
            // Nend needs its prefab plus a non-empty key and spot ID; anything less turns Nend off
            // and zeroes its rate.
            NendPrepara();
        }
        else
        {
            C_AdsDataInters.bUseNend = false;
            C_AdsDataInters.iRateNend = 0;
        }

        //　Zucksのプレファブインスタンス
        if (C_AdsDataInters.goZucks != null 
			&& C_AdsDataInters.ZucksMediaID != null && C_AdsDataInters.ZucksMediaID != string.Empty )
        {
            ZucksPrepara();
        }
        else
        {
            C_AdsDataInters.bUseZucks = false;
            C_AdsDataInters.iRateZucks = 0;
        }

        // imobileのプレファブインスタンス
        if (C_AdsDataInters.ImPublisherId != null && C_AdsDataInters.ImMediaId != null && C_AdsDataInters.ImSpotId != null)
        {
            // imobile is checked only for null IDs and needs no prefab.
            ImPrepara();
        }
        else
        {
            C_AdsDataInters.bUseIm = false;
            C_AdsDataInters.iRateIm = 0;
        }

        goTmp = null;
	}

    private void NendPrepara()
	{
        goTmp = Instantiate(C_AdsDataInters.goNend) as GameObject;
        goTmp.name = "NendAdInterstitial";
        C_AdsDataInters.gcNend = goTmp.GetComponent<NendAdInterstitial>();
        goTmp = null;
		// The prefab must carry a NendAdInterstitial component; without one Nend is turned off and
		// no handler is subscribed.
		if (C_AdsDataInters.gcNend == null)
		{
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
            return;
		}

        // Handlers are attached through the static NendAdInterstitial.Instance, and loading starts
        // right away with the active key and spot ID.
        NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAdNend;
        NendAdInterstitial.Instance.AdShown += OnShowInterstitialAdNend;
        NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAdNend;
        C_AdsDataInters.gcNend.Load(C_AdsDataInters.NendApiKey, C_AdsDataInters.NendSpotId);
        C_AdsDataInters.bUseNend = true;
    }

    private void ZucksPrepara()
    {
        // The media ID is written into goZucks's own component before the clone is made. gcZucks
        // is then repointed to the clone's component, which scSetShow uses for the show.
        C_AdsDataInters.gcZucks = C_AdsDataInters.goZucks.GetComponent<ZucksAdStartShowInterstitial>();
        C_AdsDataInters.gcZucks.MediaId = C_AdsDataInters.ZucksMediaID;

        goTmp = Instantiate(C_AdsDataInters.goZucks) as GameObject;
        goTmp.name = "ZucksAdInters";
        C_AdsDataInters.gcZucks = goTmp.GetComponent<ZucksAdStartShowInterstitial>();
		goTmp = null;
		if (C_AdsDataInters.gcZucks == null)
		{
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
			return;
		}

		C_AdsDataInters.bUseZucks = true;
    }

    private void ImPrepara()
    {
        // Registers and starts the imobile spot; bUseIm is set without waiting for any result.
        IMobileSdkAdsUnityPlugin.registerFullScreen(C_AdsDataInters.ImPublisherId, C_AdsDataInters.ImMediaId, C_AdsDataInters.ImSpotId);
        IMobileSdkAdsUnityPlugin.start(C_AdsDataInters.ImSpotId);
        C_AdsDataInters.bUseIm = true;
    }

    // =================================================
    // 
    // 挿入広告を出す
    // 
    // =================================================
    // bFrequency = 表示頻度チェック / fInterval = 表示までの待機時間
    public void setDispersion(bool bFrequency = true , float fInterval = 9999.0f)
	{
        //　表示フラグ
        if (C_AdsDataInters.bOnDisp || (C_AdsDataInters.bUseNend == false && C_AdsDataInters.bUseZucks == false && C_AdsDataInters.bUseIm == false))
		{
			return;
		}

        // bOnDisp works as a lock from here until scSetShow runs or the call backs out below.
        C_AdsDataInters.bOnDisp = true;

        // 頻度回数チェック
        if (bFrequency == true)
        {
            // Example: with iFrequency 3, the first and second calls return here, and the third
            // goes on and resets the count to 0. An iFrequency of 0 or 1 lets every call through.
            C_AdsDataInters.iCountFrequency += 1;
            if (C_AdsDataInters.iCountFrequency < C_AdsDataInters.iFrequency)
            {
                C_AdsDataInters.bOnDisp = false;
                return;
            }
            else
            {
                C_AdsDataInters.iCountFrequency = 0;
            }
        }

        // 表示までの間隔が指定されていない場合は広告管理システムから取得
        if (fInterval == 9999.0f)
        {
            fInterval = C_AdsDataInters.fInterval;
        }

        //　広告変数
        string strAdn = null;

        // 表示割合の計算
        int iAllRate = C_AdsDataInters.iRateNend + C_AdsDataInters.iRateZucks + C_AdsDataInters.iRateIm;
        // The iDispNum fields count shows in the current round, and iSaRate is the quota left.
        // Once iSaRate reaches 0 the counts reset and a new round starts with the full total.
        int iDisNum = C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumZucks + C_AdsDataInters.iDispNumIm;
        int iSaRate = iAllRate - iDisNum;
        if (iSaRate <= 0)
        {
            C_AdsDataInters.iDispNumNend = 0;
            C_AdsDataInters.iDispNumZucks = 0;
            C_AdsDataInters.iDispNumIm = 0;
            iSaRate = iAllRate;
        }

        // Unity's int Random.Range excludes its maximum, so iRan runs from 1 to iSaRate; when
        // iSaRate is 0, Range(1, 1) returns 1.
        int iRan = Random.Range(1, iSaRate + 1);
        // The bands are cumulative over the remaining quotas: Nend first, then imobile, and Zucks
        // takes the rest. Example: rates of Nend 2, imobile 1 and Zucks 1 with no shows yet give
        // iSaRate 4, so 1 and 2 pick Nend, 3 picks imobile and 4 picks Zucks. After one Nend show
        // iSaRate is 3 and the bands become 1, 2 and 3, so over a round each network is picked as
        // many times as its rate.
        if (iRan <= C_AdsDataInters.iRateNend - C_AdsDataInters.iDispNumNend)
        {
			strAdn = "Nend";
			C_AdsDataInters.iDispNumNend++;
		}
        else if (iRan <= C_AdsDataInters.iRateNend + C_AdsDataInters.iRateIm - (C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumIm))
        {
            strAdn = "imobile";
            C_AdsDataInters.iDispNumIm++;
        }
        else if (iRan <= iSaRate)
        {
            strAdn = "Zucks";
            C_AdsDataInters.iDispNumZucks++;
        }
        else if (C_AdsDataInters.bUseNend)
        {
            // Reached when iRan is above every band, as when all rates are 0; the first usable
            // network is then taken in the order Nend, imobile, Zucks.
            strAdn = "Nend";
            C_AdsDataInters.iDispNumNend++;
        }
        else if (C_AdsDataInters.bUseIm)
        {
            strAdn = "imobile";
            C_AdsDataInters.iDispNumIm++;
        }
        else if (C_AdsDataInters.bUseZucks)
        {
            strAdn = "Zucks";
            C_AdsDataInters.iDispNumZucks++;
        }

        if (strAdn != null)
        {
			setShow(strAdn , fInterval);
        }
        else
        {
			// No usable network was found, so the lock is released.
			C_AdsDataInters.bOnDisp = false;
        }
    }
        
	//　設置
	public void setShow(string strAdn , float fInterval)
	{
        //　広告制御
        if (strAdn == "Nend" || strAdn == "Zucks" || strAdn == "imobile")
		{
			// Any name other than these three is ignored.
			StartCoroutine(scSetShow(strAdn , fInterval));
		}
	}

    // 表示遅延
    private IEnumerator scSetShow(string strAdn , float fInterVal)
    {
        // WaitForSeconds uses scaled time, so a game paused with timeScale 0 also holds back the
        // show.
        yield return new WaitForSeconds(fInterVal);

        //　表示制御フラグ
        C_AdsDataInters.bOnDisp = false;

		// bOnDisp is cleared before the show so that the fallback setDispersion calls below are
		// not turned back by its lock; those calls skip the frequency count and the delay.
		switch (strAdn)
		{
			case "Nend":
				if (C_AdsDataInters.bUseNend)
					NendAdInterstitial.Instance.Show(C_AdsDataInters.NendSpotId);
				else
					setDispersion(false, 0);
				break;

			case "imobile":
				if (C_AdsDataInters.bUseIm)
					IMobileSdkAdsUnityPlugin.show(C_AdsDataInters.ImSpotId);
				else
					setDispersion(false, 0);
				break;

			case "Zucks":
				if (C_AdsDataInters.bUseZucks)
					C_AdsDataInters.gcZucks.ShowInterstitial("ZucksAdInters", null, null);
				else
					setDispersion(false, 0);
				break;
		}
    }

    //　UIコールバック
    public void OnFinishLoadInterstitialAdNend(object sender, NendAdInterstitialLoadEventArgs args)
    {
    }

    /// <summary>
    /// These handlers are subscribed in NendPrepara and take no action.
    /// </summary>
    public void OnClickInterstitialAdNend(object sender, NendAdInterstitialClickEventArgs args)
    {
    }

    public void OnShowInterstitialAdNend(object sender, NendAdInterstitialShowEventArgs args)
    {
    }

}
