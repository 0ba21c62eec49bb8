/*
 * Holds three static flags that gate button input and provides the button handlers for scene
 * changes, sharing, ads and a web view. The flags are static, so they outlive this component and
 * any scene load, and GameButtonManager reads GameButtonFlg before it acts on a click. The scene
 * handlers find the MainPanel-tagged object's GameManager and ask it for the next scene. The
 * share, review and ad handlers first switch the app and game flags on with ButtonPushFlag(true),
 * then hand off to SocialManager or AdsManager.
 */
using UnityEngine;



/// <summary>
/// （概要）
/// ボタンアクションのコントローラです
//（使用方法）
/// FieldButtonManager.csと同じゲームオブジェクトにアタッチ
/// /// </summary>

public class BtnActController : MonoBehaviour {

	/// <summary>ゲームボタンフラグ
	/// False=ゲームシーンのボタンが押せない
	/// </summary>
	public static bool GameButtonFlg {get;set;}
	/// <summary>アプリボタンフラグ
	/// False=アップリボタンが押せない
	/// </summary>
	public static bool AppButtonFlg  {get;set;}
	/// <summary>Webボタンフラグ
	/// False=ボタンが押せない
	/// </summary>
	public static bool WebViewFlg  {get;set;}
	

//==========================================
//
//				MonoBehaviourイベント
//
//==========================================
	
	/// <summary>
	/// ゲームシーンになったタイミングが起動できるイベント
	/// </summary>
	private void Start() {
		// Only the web view flag is cleared when the scene starts. The app and game flags keep
		// whatever value was last set, and all three are false (the bool default) until something
		// sets them.
		WebViewFlg = false;
	}
//====================================================

//====================================================
//関数：ボタンフラグ切り替え
//====================================================
	/// <summary>
	/// ボタンフラグ切り替え関数
	/// </summary>
	/// <param name="AppFlg">アプリフラグ</param>
	/// <param name="GameFlg">ゲームフラグ</param>
	public static void ButtonPushFlag(bool AppFlg, bool GameFlg) {
		// Sets the app and game flags separately, so ButtonPushFlag(false, true) leaves only
		// game-scene buttons clickable. Neither overload touches WebViewFlg.
		AppButtonFlg = AppFlg;	
		GameButtonFlg = GameFlg;
	}
	
	
	/// <summary>
	/// This form sets both flags to the same value; every share, ad and web view handler below
	/// calls it with true.
	/// </summary>
	public static void ButtonPushFlag(bool AllButtonFlg){
		AppButtonFlg = AllButtonFlg;	
		GameButtonFlg = AllButtonFlg;
	}
//====================================================
//関数：ボタンフラグ切り替え
//====================================================
	
//====================================================	
	
//====================================================
//関数：アップ(タイトル)ボタン
//====================================================
	/// <summary>
	/// タイトルへボタン
	/// </summary>
	void AppLoad_SceneTop(){
		// Private scene handlers like this one can only be reached by name, such as through
		// SendMessage. Each call searches for the MainPanel tag again and passes TYPE_BRACK and
		// the scene name to SceneLoadSetting_Next.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next(EffectMainType.TYPE_BRACK, "SceneTop");
	}
//====================================================
//関数：アップ(タイトル)ボタン
//====================================================
	
//====================================================	
	
//====================================================
//関数：アップ(ゲーム)ボタン
//====================================================
	/// <summary>
	/// ゲームへボタン
	/// </summary>
	void AppLoad_SceneGamePlay (){
		// Same lookup as the title handler, with SceneGamePlay as the scene name.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next(EffectMainType.TYPE_BRACK, "SceneGamePlay");
	}
//====================================================
//関数：アップ(ゲーム)ボタン
//====================================================

//====================================================	

//====================================================	
//関数：アップ(ギャラリー)ボタン
//====================================================
	/// <summary>
	/// ギャラリーへボタン
	/// </summary>
	void AppLoad_SceneGalleryList (){
		// Same lookup again, this time for SceneGalleryList.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next(EffectMainType.TYPE_BRACK, "SceneGalleryList");
	}
//====================================================
//関数：アップ(ギャラリー)ボタン
//====================================================
	
//====================================================	
//		UI Widget的な動作
//====================================================

//====================================================
//関数：LINEボタン
//====================================================
	//UI Buttonのイベントプロパティの設定の際にLINEボタンのゲームオブジェクトを被せる
	/// <summary>
	/// LINEボタン
	/// </summary>
	public void callLine () {
		// Public and parameterless, so it can be bound to a UI Button event; the flags are
		// switched on before the LINE link is opened.
		ButtonPushFlag(true);
		SocialManager.Instance.call_Line_ShortURL();
	}
//====================================================
//関数：LINEボタン
//====================================================
	
//====================================================	

//====================================================
//関数：Tweetボタン
//====================================================
	/// <summary>
	/// Tweetボタン
	/// </summary>
	public void callTwitter () {
		ButtonPushFlag(true);
		SocialManager.Instance.call_Twitter_ShortURL();
	}
//====================================================
//関数：Tweetボタン
//====================================================
	
//====================================================	

//====================================================
//関数：レビューボタン
//====================================================
	/// <summary>
	/// レビューボタン
	/// </summary>
	public void callReview () {
		ButtonPushFlag(true);
		SocialManager.Instance.call_ReviewURL();
	}
//====================================================
//関数：レビューボタン
//====================================================
	
//====================================================	

//====================================================
//関数：callWallAppボタン
//====================================================
	/// <summary>
	/// callWallAppボタン
	/// </summary>
	public void callWallApp () {
		ButtonPushFlag(true);
		AdsManager.instance.ctrlShowWall();
	}
//====================================================
//関数：callWallAppボタン
//====================================================
	
//====================================================	

//====================================================
//関数：callVideoAppボタン
//====================================================
	/// <summary>
	/// callVideoAppボタン
	/// </summary>
	public void callVideoApp () {
		ButtonPushFlag(true);
		AdsManager.instance.ctrlShowVideo(0);
	}
//====================================================
//関数：callVideoAppボタン
//====================================================
	
//====================================================	

//====================================================
//関数：callWebViewボタン
//====================================================
	/// <summary>
	/// callWebViewボタン
	/// </summary>
	public void callWebView () {
		// WebViewFlg is set to true before the view is shown, and only Start clears it, when a
		// scene containing this component starts.
		WebViewFlg = true;
		WebViewManager.instance.ShowWebView();
		// Passes the Guidance/Guidance_WebView path, the EffectPanel-tagged object's transform,
		// Vector3.one and (0, -55, 0) to _ObjectInstanceStart.
		MyLibrary.MyMethod._ObjectInstanceStart("Guidance/Guidance_WebView", GameObject.FindGameObjectWithTag("EffectPanel").gameObject.transform, Vector3.one, new Vector3(0, -55, 0));
		ButtonPushFlag(true);
	}
//====================================================
//関数：callWebViewボタン
//====================================================
}
