/*
 * A Zucks interstitial that persists across scene loads, polls its callback result on every OnGUI
 * call and hides itself when destroyed. AdsManagerInters instantiates it and calls
 * ShowInterstitial on it.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial
{
	private int callback_value;

	public ZucksAdStartShowInterstitial()
	{
    }

    private void Awake()
    {
        //　画面が変わっても破棄されないように
        DontDestroyOnLoad(this);
    }

	void OnGUI()
	{
		callback_value = InterstitialCallback();
		if (callback_value >= 0)
		{
			switch (callback_value)
			{
				case 0:
					break;

				case 1:
					break;

				case 2:
					break;
			}
		}
	}

    //　処理破棄
    void OnDestroy()
    {
        HideInterstitial();
    }
}
