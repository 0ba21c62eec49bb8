/*
 * Moves this object down once at Start, when AdsManager.instance.bBannerFit is false and
 * fRatioCalc exceeds 1. The shift is iAdsNum × (100 − 100 / fRatioCalc); for example, a ratio of 2
 * with iAdsNum 1 moves it down 50 units.
 */
using UnityEngine;

public class AdObjPosDown : MonoBehaviour
{
	public int iAdsNum = 1;
	void Start ()
	{
		if( false == AdsManager.instance.bBannerFit && 1.0f < AdsManager.instance.C_AdsDeviceInfo.fRatioCalc )
		{
			float fBannerDefaultHeight = 50f;
			float fOriginSize = fBannerDefaultHeight * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
			float fNowSize = 50f;
			float fDiffSize = fOriginSize - fNowSize;
			float fDiffCalcSize = fDiffSize / AdsManager.instance.C_AdsDeviceInfo.fRatioCalc * 2f;
			
			float fDownPos = iAdsNum * fDiffCalcSize;
			base.gameObject.transform.localPosition = new Vector3(
				base.gameObject.transform.localPosition.x
				, base.gameObject.transform.localPosition.y - fDownPos
				, base.gameObject.transform.localPosition.z);
		}
	}
}
