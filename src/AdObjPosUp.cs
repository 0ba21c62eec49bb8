using UnityEngine;
using System.Collections;

public class AdObjPosUp : MonoBehaviour
{
	public int iAdsNum = (int)1;
	
	IEnumerator Start()
	{
		// WaitForSeconds uses scaled time, so this does not resume while timeScale is 0.
		yield return new WaitForSeconds(1f);
		
		if( false == AdsManager.instance.bBannerFit && 1.0f < AdsManager.instance.C_AdsDeviceInfo.fRatioCalc )
		{
			float fBannerDefaultHeight = (float)50;
			float fOriginSize = fBannerDefaultHeight * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
			float fNowSize = (float)50;
			float fDiffSize = fOriginSize - fNowSize;
			// The same formula as AdObjPosDown, applied upward. With r = 1.5, (75 − 50) / 1.5 · 2
			// ≈ 33.3.
			float fDiffCalcSize = fDiffSize / AdsManager.instance.C_AdsDeviceInfo.fRatioCalc * ( float)2;
			
			float fDownPos = (float)iAdsNum * fDiffCalcSize;
			base.gameObject.transform.localPosition = new Vector3(
				base.gameObject.transform.localPosition.x
				, base.gameObject.transform.localPosition.y + fDownPos
				, base.gameObject.transform.localPosition.z);
		}
	}
}
