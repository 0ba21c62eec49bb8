/*
 * Keeps which of three icon slots and two banner slots should be shown on a screen, and pushes
 * that choice to AdsManager. InitadsView records the wanted state and applies it, adsView can
 * apply it again later, and adsDontView hides all five without changing the flags.
 */
using UnityEngine;

public class AdsViewSeting : MonoBehaviour
{
    //　シングルトン
    private static AdsViewSeting myInstance = null;
    public static AdsViewSeting Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AdsViewSeting)) as AdsViewSeting;
            }
            return myInstance;
        }
    }

    [HideInInspector]
    public bool AdsView_1 = false;
    [HideInInspector]
    public bool AdsView_2 = false;
    [HideInInspector]
    public bool AdsView_3 = false;
    [HideInInspector]
    public bool AdsView_4 = false;
    [HideInInspector]
    public bool AdsView_5 = false;
    
    // 広告AdsInit初期化
    public void InitadsView(bool mIcon_1, bool mIcon_2, bool mIcon_3, bool mBanner_1, bool mBanner_2)
    {
        // Icons 1 and 2 stay off unless AdsUseDefine judged the screen tall enough.
        AdsView_1 = AdsUseDefine.Instance.AdsIconDisplaySizeViewFlg ? mIcon_1 : false;
        AdsView_2 = AdsUseDefine.Instance.AdsIconDisplaySizeViewFlg ? mIcon_2 : false;
        AdsView_3 = mIcon_3;
        AdsView_4 = mBanner_1;
        AdsView_5 = mBanner_2;
        adsView();
    }

    // ランキング画面　Start()
    public void adsView()
    {
        // Icon 3 takes priority over icon 1: when icon 3 is on, icon 1 is hidden whatever
        // AdsView_1 says.
        if (AdsView_3)
        {
            AdsManager.instance.ctrlShowIcon(1, false);
        }
        else
        {
            AdsManager.instance.ctrlShowIcon(1, AdsView_1);
        }
        // The calls are 1-based, so AdsManager needs at least three icon slots and two banner
        // slots.
        AdsManager.instance.ctrlShowIcon(2, AdsView_2);
        AdsManager.instance.ctrlShowIcon(3, AdsView_3);
        AdsManager.instance.ctrlShowBanner(1, AdsView_4);
        AdsManager.instance.ctrlShowBanner(2, AdsView_5);
    }

    // ランキング画面　戻るボタン
    public void adsDontView()
    {
        // アイコンの非表示
        AdsManager.instance.ctrlShowIcon(1, false);
        AdsManager.instance.ctrlShowIcon(2, false);
        AdsManager.instance.ctrlShowIcon(3, false);
        // バナーの非表示
        AdsManager.instance.ctrlShowBanner(1, false);
        AdsManager.instance.ctrlShowBanner(2, false);
    }
}
