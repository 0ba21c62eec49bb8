// Stand-in for UniWebView (the web view plug-in): no page is drawn. Load fetches the url through WWW
// and raises OnLoadComplete; Show asks for its insets and prints them; a link the page sends
// (ReceivedMessage, as the native side sends it) reaches OnReceivedMessage.
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event ReceivedMessageDelegate OnReceivedMessage;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url;
	public bool WebViewDataSetFlg;
	public bool isShown { get; private set; }

	public void Load() { StartCoroutine(LoadPage(url)); }

	IEnumerator LoadPage(string pageUrl)
	{
		WWW www = new WWW(pageUrl);
		while (!www.isDone) yield return null;
		Engine.Print("WebView Load " + pageUrl + (www.error == null ? "" : " failed: " + www.error));
		if (OnLoadComplete != null) OnLoadComplete(this, www.error == null, www.error);
	}

	public void Show()
	{
		UniWebViewEdgeInsets insets = InsetsForScreenOreitation != null
			? InsetsForScreenOreitation(this, UniWebViewOrientation.Portrait) : new UniWebViewEdgeInsets(0, 0, 0, 0);
		isShown = true;
		Engine.Print("WebView Show " + url + " insets " + insets.top + "," + insets.left + "," + insets.bottom + "," + insets.right);
	}

	public void Hide()
	{
		if (isShown) Engine.Print("WebView Hide");
		isShown = false;
	}

	void ReceivedMessage(string rawMessage)
	{
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
	}
}
