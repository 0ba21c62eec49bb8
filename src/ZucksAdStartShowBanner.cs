/*
 * Shows a Zucks banner as soon as the object starts and hides it when the object is destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner
{
	public ZucksAdStartShowBanner()
	{
	}

	//　処理開始
	void Start()
	{
		Show();
	}

	//　処理破棄
	void OnDestroy()
	{
		Hide();
	}

}
