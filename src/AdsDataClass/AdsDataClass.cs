using System;
using UnityEngine;
using NendUnityPlugin.AD;

//　広告マネージャーの設定データ。インスペクタで設定し、サーバ設定で一部を上書きする。
namespace AdsDataClass
{
	//　バナーの種類
	public enum enumBannerType
	{
		Banner,
		BannerW,
		Rectangle,
	}

	//　縦位置
	public enum enumAdsPosH
	{
		TOP,
		BOTTOM,
	}

	//　横位置
	public enum enumAdsPosW
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	//　バナー情報
	[Serializable]
	public class AdsDataBanner
	{
		public string NendApiKey_Android;
		public string NendApiKey_iOS;
		public int NendSpotId_Android;
		public int NendSpotId_iOS;
		public string ZucksMediaID_Android;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;
		[HideInInspector] public string ZucksMediaID;

		public GameObject goNend;
		public GameObject goZucks;
		[HideInInspector] public NendAdBanner gcNend;
		[HideInInspector] public ZucksAdStartShowRelativeBanner gcZucks;

		public int iRateNend;
		public int iRateZucks;
		public float fSwitchTime = 30f;
		public bool bAdjust;
		public enumBannerType E_BannerType;
		public enumAdsPosH E_AdsPosH;
		public int iMarginTop;
		public int iMarginBottom;
		public int iPinchNum;

		[HideInInspector] public bool bPreparaNend;
		[HideInInspector] public bool bPreparaZucks;
		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseZucks;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumZucks;
		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;
	}

	//　アイコン情報
	[Serializable]
	public class AdsDataIcon
	{
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;

		public GameObject goNend;
		[HideInInspector] public NendAdIcon gcNend;

		public int iIconNum = 1;
		[HideInInspector] public int iIconSize;
		public float fSwitchTime = 30f;
		public enumAdsPosH E_AdsPosH;
		public enumAdsPosW E_AdsPosW;
		public int iMarginTop;
		public int iMarginBottom;
		public int iMarginLeft;
		public int iMarginRight;
		public int iPinchNum;

		[HideInInspector] public bool bUseNend;
		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;
	}

	//　挿入広告情報
	[Serializable]
	public class AdsDataInters
	{
		public string NendApiKey_Android;
		public string NendSpotId_Android;
		public string ZucksMediaID_Android;
		public string ImPublisherId;
		public string ImMediaId_Android;
		public string ImSpotId_Android;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public string NendSpotId;
		[HideInInspector] public string ZucksMediaID;
		[HideInInspector] public string ImMediaId;
		[HideInInspector] public string ImSpotId;

		public GameObject goNend;
		public GameObject goZucks;
		[HideInInspector] public NendAdInterstitial gcNend;
		[HideInInspector] public ZucksAdStartShowInterstitial gcZucks;

		public int iRateNend;
		public int iRateZucks;
		public int iRateIm;
		public int iFrequency;
		public float fInterval;

		[HideInInspector] public bool bOnDisp;
		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseZucks;
		[HideInInspector] public bool bUseIm;
		[HideInInspector] public int iCountFrequency;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumZucks;
		[HideInInspector] public int iDispNumIm;
	}

	//　動画広告情報
	[Serializable]
	public class AdsDataVideo
	{
		public string UnityAdsGameId_Android;
		[HideInInspector] public string UnityAdsGameId;
		public string[] ZoneName_Android = new string[0];
		public VideoReward C_VideoReward;
		[HideInInspector] public bool bUseUnity;
	}

	//　ウォール広告情報
	[Serializable]
	public class AdsDataWall
	{
		public string ImPublisherId;
		public string ImMediaId;
		public string ImSpotId;
		[HideInInspector] public bool bUseIm;
	}
}
