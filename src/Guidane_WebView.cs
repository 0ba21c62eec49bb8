/*
 * Guide shown over a web view. Its close handlers hide the view through WebViewManager, and the
 * immediate close also clears BtnActController.WebViewFlg and destroys this guide.
 */
using UnityEngine;

/// <summary>
/// WebView表示中の案内（Guidance/Guidance_WebView）。閉じるボタンでWebViewを閉じる
/// </summary>
public class Guidane_WebView : MonoBehaviour {
	//　シングルトン
	private static Guidane_WebView myInstance;
	public static Guidane_WebView Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(Guidane_WebView)) as Guidane_WebView;
			}
			return myInstance;
		}
	}

	void Awake() {
		myInstance = this;
	}

	//　閉じるボタン
	private void WebView_Close() {
		WebViewManager.instance.setHide(false);
	}

	//　すぐに閉じる
	public void WebView_Close_NoWait() {
		WebViewManager.instance.setHide(true);
		BtnActController.WebViewFlg = false;
		Destroy(gameObject);
	}
}
