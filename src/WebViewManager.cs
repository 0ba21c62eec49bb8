/*
 * Keeps one persistent UniWebView component and its state. setShow adds the component if missing,
 * hooks its events, stores the margins, sets the URL and loads. A successful OnLoadComplete sets
 * setShowFlg, after which ShowWebView can display the view. setHide_Unload unhooks and destroys
 * it. App pause hides the view and resume shows it again. A message from the page hides it and
 * opens a store page. A separate coroutine path fetches GetFileURL with a timeout, caches the
 * bytes and keeps the response text as a URL for setShowExecWWW.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// ===========================================================
/// WebView管理
/// ===========================================================
/// </summary>
public class WebViewManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject.
	/// </summary>
	private static WebViewManager WebViewManagerInstance = null;

	private UniWebView _webView;
	private string _errorMessage;
	public string URL_Android_Default;
	public string URL_iOS_Default;
	public bool bDebugLog;
	private string URL_iOS_WWW = string.Empty;

	// WWW Check 設定
	public string GetFileURL;							// _UrlConnectFileを利用するリクエストのURL
	private bool bWWWCheck;
	/// <summary>
	/// When true at the end of scWWWConnectStart, it is cleared and the fetched URL is loaded.
	/// </summary>
	private bool bAwakeShowCheck;						// スリープ抑止獲得中、再接続が発生した場合の自動表示

	public float fConnectWaitTime = 30f;				// 接続待機時間
	/// <summary>
	/// Set only by a successful load; ShowWebView does nothing while it is false.
	/// </summary>
	public bool setShowFlg	= false;					// WebView表示済みFlg
	public bool WebViewShowFlg = false;					// WebView表示Flg
	/// <summary>
	/// Set when ShowWebView finds no view, so the reload started there is shown and the flag
	/// cleared once loading completes.
	/// </summary>
	public bool WebViewReloadFlg = false;				// WebView再描画Flg
	/// <summary>
	/// While true, hiding only hides the view, and a resume or store return shows it again.
	/// </summary>
	bool WebViewShowNotCloas = true;					// 表示状態限定non破棄フラグ

	// マージン設定
	private int _iMarginTop		= 200;
	/// <summary>
	/// These defaults are overwritten on every setShow call, whose defaults differ: bottom 100 and
	/// right 50.
	/// </summary>
	private int _iMarginLeft	= 50;
	private int _iMarginBottom	= 50;
	private int _iMarginRight	= 100;

	//インスタンスゲットサービス
	public static WebViewManager instance{
		get{ return WebViewManagerInstance; }
	}
	//==============================
	//	起動処理
	//==============================
	void Awake(){
		if(WebViewManagerInstance != null){
			Destroy( this.gameObject );
			return;
		}
		WebViewManagerInstance = this;
		DontDestroyOnLoad( this.gameObject );
	}


	void OnApplicationQuit (){
		setHide_Unload ();
	}

	//================
	//WebView 初期設定
	//================
	public void setInitdata(){
		setShow ();
	}

	//=========================
	//WebView 表示(URL設定)
	//=========================
	public void setShow(string strLoadURL = null,int iMarginTop = 200,int iMarginLeft = 50,int iMarginBottom = 100,int iMarginRight = 50){
		// An existing component is reused, and handlers are attached only when the component is
		// newly added, so repeated calls do not subscribe twice.
		_webView = GetComponent<UniWebView>();

		// マージン設定を引数化
		_iMarginTop		= iMarginTop;
		_iMarginLeft	= iMarginLeft;
		_iMarginBottom	= iMarginBottom;
		_iMarginRight	= iMarginRight;

		
		if (_webView == null) {
			_webView = gameObject.AddComponent<UniWebView> ();
			_webView.WebViewDataSetFlg = true;

			_webView.OnReceivedMessage += OnReceivedMessage;

			_webView.OnLoadComplete += OnLoadComplete;


			_webView.OnWebViewShouldClose += OnWebViewShouldClose;


			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;


			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
		}
		
		
		// A null URL loads URL_Android_Default; an explicit URL also sets bWWWCheck.
		if (strLoadURL == null) {
			_webView.url = URL_Android_Default;
		} else {
			// 引数のＵＲＬ採用
			bWWWCheck = true;
			_webView.url = strLoadURL;
		}

		_webView.Load();
	}

	//========================
	//WebView 表示(表示時間計測)
	//========================
	public void ShowWebView(){
		// Before a successful load this does nothing. After setHide_Unload has nulled the view, it
		// sets the reload flag and reloads, and OnLoadComplete shows the result.
		if (setShowFlg) {
			if(null != _webView){
				WebViewShowFlg = true;
				_webView.Show();
			}else{
				WebViewReloadFlg = true;
				setInitdata();
			}
		}
	}

	//======================
	//WWW実行時のWebView表示
	//======================
	void setShowExecWWW(){
		// URL_iOS_WWW stays empty until scWWWConnectStart succeeds.
		_webView.url = URL_iOS_WWW;
		_webView.Load();
	}

	//=====================
	//WebView カメをといて破棄
	//=====================
	public void setHide_Unload(){
		if (null != _webView) {
			_webView.Hide();
			_webView.WebViewDataSetFlg = false;
			
			// Each event subscribed in setShow is removed here, so a later setShow can add a fresh
			// component and hook it again.
			_webView.OnReceivedMessage -= OnReceivedMessage;
			
			_webView.OnLoadComplete -= OnLoadComplete;
			
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			
			_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
			
			_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			
			Destroy(_webView);
			_webView = null;
			Resources.UnloadUnusedAssets ();
		}
		// The flags are cleared even when no view exists, so ShowWebView stays inert until the
		// next successful load.
		setShowFlg = false;
		WebViewShowFlg = false;
	}

	//=============
	//WebView 隠す
	//=============
	public void setHide(bool CloasType = true){
		// true only hides the view; false closes it through Guidane_WebView and clears
		// WebViewShowFlg.
		if (CloasType) {
			_webView.Hide();
		} else {
			// スリープ抑止を解除する
			Guidane_WebView.Instance.WebView_Close_NoWait();
			WebViewShowFlg = false;
		}
	}

	//=====================
	//WebView 動作チェック処理
	//=====================
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		if(bDebugLog){
			Debug.Log("message.rawMessage => "+message.rawMessage);
			Debug.Log("message.path => "+message.path);
		}
		// With the default true flag this only hides the view, so WebViewShowFlg stays set for the
		// reshow below.
		setHide (WebViewShowNotCloas);

		// message.path is appended as the app id of the Google Play store page.
		Application.OpenURL("https://play.google.com/store/apps/details?id="+message.path);

		if(WebViewShowNotCloas && WebViewShowFlg){
			ShowWebView ();
		}
	}

	//======================
	//WebView comp
	//======================
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
			_webView = webView;
			setShowFlg = true;

			if(WebViewReloadFlg){
				ShowWebView ();
				WebViewReloadFlg = false;
			}
		} else {
			if(bDebugLog){
				Debug.Log("Something wrong in webview loading: " + errorMessage);
			}
		}
	}

	//=======================
	//WebView should close
	//=======================
	bool OnWebViewShouldClose(UniWebView webView) {
		// Allows closing only the view this manager owns.
		if (webView == _webView) {
			return true;
		}
		return false;
	}

	//=======================
	// アプリのバックグラウンド検知
	//=======================
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			// バックグラウンド状態の場合、WebViewを閉じる
			if(WebViewShowFlg){
				// Hides only a view that is showing; the unchanged WebViewShowFlg lets resume
				// bring it back.
				setHide (WebViewShowNotCloas);
			}
		}else{
			if(WebViewShowNotCloas && WebViewShowFlg){
				ShowWebView ();
			}
		}
	}



	//=================
	//WebView JavaScript実行完了
	//=================
	void OnEvalJavaScriptFinished(UniWebView webView, string result) {
		if(bDebugLog){
			Debug.Log("js result: " + result);
		}
	}

	//=============================
	//WebView 余白取得(処理速度考慮)
	//=============================
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
		// 余白の再計算
		int iMarginTopCalc		= (int)((_iMarginTop / 2f) 
			* AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		
		// Each margin is halved and then scaled by the device's fWDIP and fRatioCalc, then
		// truncated; the top inset above uses the same formula. For example, top 200 with factors
		// 2 and 1 gives 100 * 2 * 1 = 200. The orientation argument does not change the result.
		int iMarginLeftCalc		= (int)((_iMarginLeft / 2f) 
			* AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		
		int iMarginBottomCalc	= (int)((_iMarginBottom / 2f) 
			* AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		
		int iMarginRightCalc	= (int)((_iMarginRight / 2f) 
			* AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		
		// デバッグ出力
		if(bDebugLog){
			Debug.Log("iMarginTopCalc => "+iMarginTopCalc);
			Debug.Log("iMarginLeftCalc => "+iMarginLeftCalc);
			Debug.Log("iMarginBottomCalc => "+iMarginBottomCalc);
			Debug.Log("iMarginRightCalc => "+iMarginRightCalc);
		}
		return new UniWebViewEdgeInsets(iMarginTopCalc, iMarginLeftCalc, iMarginBottomCalc, iMarginRightCalc);
	}


	//..................................................................
	//タイムアウト取得
	//..................................................................
	/// <summary>
	/// ===========================================================
	/// タイムアウト時間
	/// ===========================================================
	/// </summary>
	/// <param name="www">Www.</param>
	/// <param name="fTimeOut">F time out.</param>
	IEnumerator ResponceCheckForTimeOutWWW (WWW www, float fTimeOut){
		// The start time for the timeout.
		float fRequestTime = Time.time;

		// Polls once per frame until the request is done or fTimeOut seconds have passed.
		while (!www.isDone){
			// Stops waiting after fTimeOut seconds even if the request has not finished; the
			// caller then counts it as failed.
			if (Time.time - fRequestTime < fTimeOut){
				yield return null;
			}else{
				break;
			}
		}

		// Waits one more frame before the caller reads the result.
		yield return null;
	}
	
	/// <summary>
	/// ===========================================================
	/// WWW接続実施
	/// ===========================================================
	/// </summary>
	void WWWConnectStart (){
		if(bDebugLog){
			Debug.Log ("WWWConnectStart");
		}
		StartCoroutine ("scWWWConnectStart");
	}
	
	/// <summary>
	/// ===========================================================
	/// WWW接続処理
	/// ===========================================================
	/// </summary>
	/// <returns>The call back.</returns>
	IEnumerator scWWWConnectStart () {
		if(bDebugLog){
			Debug.Log ("WebView ConnectURL => "+GetFileURL);
		}
		WWW www = new WWW (GetFileURL);
		
		yield return StartCoroutine (ResponceCheckForTimeOutWWW(www,fConnectWaitTime));
		
		// A request that timed out (not done) or returned an error counts as failed and leaves
		// URL_iOS_WWW unchanged.
		if ( !www.isDone || www.error != null ){
			// 失敗デバッグ
			if(bDebugLog){
				Debug.Log ("WebView Connect Failed");
			}
		}else{
			if(bDebugLog){
				Debug.Log ("WebView Connect Success");
			}
			// The bytes are cached in the temporary cache folder under the URL's file name, and
			// the response text is kept as the URL for setShowExecWWW.
			File.WriteAllBytes(Application.temporaryCachePath + "/" + Path.GetFileName(www.url), www.bytes);
			
			URL_iOS_WWW = www.text;
			if(bDebugLog){
				Debug.Log("URL_iOS_WWW => "+URL_iOS_WWW);
			}
			
		}
		// Set whether the request failed or succeeded, marking the check as finished.
		bWWWCheck = true;
		
		if(bAwakeShowCheck){
			if(bDebugLog){
				Debug.Log("Auto WebView Show");
			}
			bAwakeShowCheck = false;
			setShowExecWWW ();
		}
	}

}
