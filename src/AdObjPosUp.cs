/*
 * Waits one second, then moves this object up, under the same banner checks and by the same amount
 * that AdObjPosDown uses. The shift is iAdsNum × (100 − 100 / fRatioCalc); for example, a ratio of
 * 4 with iAdsNum 2 moves it up 150 units.
 */
using UnityEngine;
using System.Collections;

public class AdObjPosUp : MonoBehaviour
{
	public int iAdsNum = 1;
	
	IEnumerator Start()
	{
		// The check runs one second after Start, so it reads AdsManager's values as they stand at
		// that point.
		yield return new WaitForSeconds(1f);
		
		if( false == AdsManager.instance.bBannerFit && 1.0f < AdsManager.instance.C_AdsDeviceInfo.fRatioCalc )
		{
			float fBannerDefaultHeight = 50f;
			float fOriginSize = fBannerDefaultHeight * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
			float fNowSize = 50f;
			float fDiffSize = fOriginSize - fNowSize;
			float fDiffCalcSize = fDiffSize / AdsManager.instance.C_AdsDeviceInfo.fRatioCalc * 2f;
			
			float fUpPos = iAdsNum * fDiffCalcSize;
			base.gameObject.transform.localPosition = new Vector3(
				base.gameObject.transform.localPosition.x
				, base.gameObject.transform.localPosition.y + fUpPos
				, base.gameObject.transform.localPosition.z);
		}
	}
}
