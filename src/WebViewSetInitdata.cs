/*
 * Runs once per scene on Start. In a scene listed in SetWebViewSceneName, it loads the web view
 * only if the static WebView_Use is not already set, because that flag persists across scenes. In
 * any unlisted scene, it unloads the view, clears BtnActController.WebViewFlg and resets the flag.
 */
using UnityEngine;

/// <summary>
/// ===========================================================
/// WebView 管理 表示の有無
/// ===========================================================
/// </summary>
public class WebViewSetInitdata : MonoBehaviour {

	// WebView初期化シーン
	[SerializeField] private string[] SetWebViewSceneName;
	private static bool WebView_Use;

	//==============================
	//	呼び出し時判定処理
	//==============================
	void Start () {
		foreach (string nameDefaultLoadScene in SetWebViewSceneName) {
			if(Application.loadedLevelName == nameDefaultLoadScene){
				// A listed scene reached while the view is already in use returns early, so
				// setInitdata does not reload it.
				if (WebView_Use == false) {
					WebView_Use = true;
				} else {
					return;
				}
				WebViewManager.instance.setInitdata ();
				return;
			}
		}
		if(WebView_Use){
			WebViewManager.instance.setHide_Unload();
			BtnActController.WebViewFlg = false;
			WebView_Use = false;
		}
		return;
	}
}
