/*
 * Decides once, at startup, whether the screen is tall enough for the icon ads; AdsViewSeting
 * reads the result through AdsIconDisplaySizeViewFlg.
 */
using UnityEngine;

public class AdsUseDefine : MonoBehaviour
{
    [HideInInspector]
    public bool AdsIconDisplaySizeViewFlg = false;

    //　シングルトン
    private static AdsUseDefine myInstance = null;
    public static AdsUseDefine Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AdsUseDefine)) as AdsUseDefine;
            }
            return myInstance;
        }
    }

    void Awake()
    {
        // Only the Awake that claims the singleton computes the flag; if Instance is read before
        // this Awake runs, myInstance is already set and the flag stays false.
        if (null == myInstance)
        {
            myInstance = this;
            AdsIconDisplaySizeRatio();
        }
    }
    
    /// <summary>
    /// 機種別の表示サイズを取得
    /// </summary>
    private void AdsIconDisplaySizeRatio()
    {
        float mGCD = MyLibrary.MyMethod.GreatestCommonDivisor(Screen.height, Screen.width);
        float SaH = Screen.height / mGCD;
        float SaW = Screen.width / mGCD;
        // Example: 1080×1920 reduces by 120 to 9:16, and 16/9 ≈ 1.78 passes; 1536×2048 reduces to
        // 3:4, and 1.33 fails. Landscape screens always fail.
        AdsIconDisplaySizeViewFlg = SaH / SaW >= 1.7f ? true : false;
    }
}
