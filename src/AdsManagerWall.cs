/*
 * Shows an imobile wall ad. Start registers and starts the imobile spot when all three IDs are
 * non-null, then marks it usable. setShow, reached through AdsManager.ctrlShowWall, shows that
 * spot only if registration happened. Unlike the other slots, this one is not prepared by
 * AdsManager.AdAwake, and the loaded settings do not change its IDs.
 */
using UnityEngine;

public class AdsManagerWall : MonoBehaviour
{
	//　変数
	public AdsDataClass.AdsDataWall C_AdsDataWall = new AdsDataClass.AdsDataWall();  // ウォール情報設定
	public int iWakkTargetNumInspector = 0;												//　インスペクタ設定ウォールサイズ

	//　変数　プライバシー
	private GameObject goTmp;															//　仮保存

	// ----------------------------------------------------------------------------------
	// Awake
	// ----------------------------------------------------------------------------------
	void Awake() 
	{
		//　シーン遷移でも消えない
		DontDestroyOnLoad(this);
	}

	// ----------------------------------------------------------------------------------
	// Start
	// ----------------------------------------------------------------------------------
	void Start() 
	{
        // imobile square
        if (C_AdsDataWall.ImPublisherId != null && C_AdsDataWall.ImMediaId != null && C_AdsDataWall.ImSpotId != null)
        {
            C_AdsDataWall.bUseIm = true;
            IMobileSdkAdsUnityPlugin.registerFullScreen(C_AdsDataWall.ImPublisherId, C_AdsDataWall.ImMediaId, C_AdsDataWall.ImSpotId);
            IMobileSdkAdsUnityPlugin.start(C_AdsDataWall.ImSpotId);
        }
    }

	// ----------------------------------------------------------------------------------
	// 表示
	// ----------------------------------------------------------------------------------
	public void setShow()
	{
		// imobileウォール表示
        showIm();
	}

    // imobile
    private void showIm()
    {
        // Before Start has run, or when an ID is missing, bUseIm is false and nothing is shown.
        if (C_AdsDataWall.bUseIm)
        {
            IMobileSdkAdsUnityPlugin.show(C_AdsDataWall.ImSpotId);
        }
    }

    // =================================================
    // 
    // ウォール広告を出す
    // 
    // =================================================
    private void setDispersion(int iTarget)
	{
		// im
		showIm();
	}
}
