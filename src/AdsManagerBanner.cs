/*
 * Sets up banner ads from two networks, Nend and Zucks, and rotates between them on a timer.
 * AwakeBanner must run first. For each network that has a prefab and a key, it configures the
 * prefab's ad component, clones it and keeps the clone in C_AdsDataBanner; otherwise it zeroes
 * that network's rate and flags. setDispersion then picks a network by weighted draw, lets
 * setShowExec hide the old one and show the new one, and schedules itself again after fSwitchTime.
 * setHide stops the rotation and hides both, and all shared state lives in C_AdsDataBanner.
 */
using UnityEngine;
using AdsDataClass;
using System;
using NendUnityPlugin.AD;

public class AdsManagerBanner : MonoBehaviour
{

	/// <summary>
	/// Holds every setting and runtime flag the methods share: keys, prefabs and their components,
	/// rates, display counts, and the current and previous network names.
	/// </summary>
	public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();

	/// <summary>
	/// Holds a fresh clone only between Instantiate and the handoff to C_AdsDataBanner, and is
	/// cleared right after.
	/// </summary>
	GameObject goTmp;

	/// <summary>
	/// Set by the first setDispersion call that can use Nend and never cleared in this class, so
	/// only that very first pick is forced to Nend.
	/// </summary>
	bool bFirstDisp;

	private void Awake()
	{
		// Keeps the object across scene loads, so the rotation timer and the shown banners survive
		// a scene change.
		DontDestroyOnLoad(this);
	}

	public void AwakeBanner()
	{

		// Only the Android values are copied into the working fields checked below; the iOS values
		// are read only when NendPrepara fills the component.
		C_AdsDataBanner.NendApiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.NendSpotId = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.ZucksMediaID = C_AdsDataBanner.ZucksMediaID_Android;

		//Nend
		if (C_AdsDataBanner.goNend != null && C_AdsDataBanner.NendApiKey != null && C_AdsDataBanner.NendApiKey != string.Empty && C_AdsDataBanner.NendSpotId != 0)
		{
			// A network counts as configured only with a prefab and a non-empty key, plus a
			// nonzero spot id for Nend.
			NendPrepara();
		}
		else 
		{
			// Zeroing the rate keeps this network out of setDispersion's weighted draw.
			C_AdsDataBanner.bPreparaNend = false;
			C_AdsDataBanner.iRateNend = 0;
			C_AdsDataBanner.bUseNend = false;
		}

		//Zucks
		if (C_AdsDataBanner.goZucks != null && C_AdsDataBanner.ZucksMediaID != null && C_AdsDataBanner.ZucksMediaID != string.Empty)
		{
			ZucksPrepara();
		}
		else
		{
			C_AdsDataBanner.bPreparaZucks = false;
			C_AdsDataBanner.iRateZucks = 0;
			C_AdsDataBanner.bUseZucks = false;
		}
	}

	//Nend
	private void NendPrepara()
	{
		// Settings are written to the prefab's own component before it is cloned below, so the
		// clone starts with them; a prefab without the component turns Nend off.
		C_AdsDataBanner.gcNend = C_AdsDataBanner.goNend.GetComponent<NendAdBanner>();
		if (C_AdsDataBanner.gcNend == null)
		{
			C_AdsDataBanner.bPreparaNend = false;
			C_AdsDataBanner.iRateNend = 0;
			C_AdsDataBanner.bUseNend = false;
			return;
		}

		C_AdsDataBanner.gcNend.account.android.apiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.gcNend.account.android.spotID = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.gcNend.account.iOS.apiKey = C_AdsDataBanner.NendApiKey_iOS;
		C_AdsDataBanner.gcNend.account.iOS.spotID = C_AdsDataBanner.NendSpotId_iOS;
		C_AdsDataBanner.gcNend.adjustSize = C_AdsDataBanner.bAdjust;
		if (C_AdsDataBanner.gcNend.adjustSize == true)
		{
			// AdsManager.instance.bBannerFit is raised whenever adjustSize is on and is never
			// lowered here.
			AdsManager.instance.bBannerFit = true;
		}

		// Rectangle maps to 300x250, BannerW to 320x100, and any other type to 320x50.
		if (C_AdsDataBanner.E_BannerType == enumBannerType.Rectangle)
		{
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.SIZE_300X250;
		}
		else if (C_AdsDataBanner.E_BannerType == enumBannerType.BannerW)
		{
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.SIZE_320X100;
		}
		else
		{
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.SIZE_320X50;
		}

		// Automatic display is off, so the banner appears only when setShow calls Show.
		C_AdsDataBanner.gcNend.automaticDisplay = false;

		// The first gravity entry is the vertical edge; the second centers the banner
		// horizontally.
		C_AdsDataBanner.gcNend.gravity = new NendUnityPlugin.Common.Gravity[2];
		if (C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM)
		{
			C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.BOTTOM;
		}
		else
		{
			C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.TOP;
		}
		C_AdsDataBanner.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.CENTER_HORIZONTAL;

		float fMarginBottom = C_AdsDataBanner.iMarginBottom;
		float fMarginTop = C_AdsDataBanner.iMarginTop;
		float fPinchNum = 0f;
		float fPinchRatio = 0f;
		// Keeps the first iPinchNum*50 units of each margin unscaled and multiplies only the rest
		// by fRatioCalc. For example, margin 120 with iPinchNum 1 and ratio 1.5 gives 50 + 70*1.5
		// = 155. A ratio of exactly 1 skips this.
		if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1.0f)
		{
			if (0 < fMarginBottom)
			{
				fPinchNum = C_AdsDataBanner.iPinchNum * 50;
				fPinchRatio = fMarginBottom - fPinchNum;
				fMarginBottom = fMarginBottom + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}

			if (0 < fMarginTop)
			{
				fPinchNum = C_AdsDataBanner.iPinchNum * 50;
				fPinchRatio = fMarginTop - fPinchNum;
				fMarginTop = fMarginTop + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}
		}

		// Only the margin on the edge the banner is anchored to is applied; the other is forced to
		// 0.
		if (0 < fMarginBottom && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM)
		{
			C_AdsDataBanner.gcNend.margin.bottom = fMarginBottom;
		}
		else
		{
			C_AdsDataBanner.gcNend.margin.bottom = 0;
		}

		if (0 < fMarginTop && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.TOP)
		{
			C_AdsDataBanner.gcNend.margin.top = fMarginTop;
		}
		else
		{
			C_AdsDataBanner.gcNend.margin.top = 0;
		}

		C_AdsDataBanner.gcNend.margin.left = 0;
		C_AdsDataBanner.gcNend.margin.right = 0;

		// From here on, gcNend and goNend refer to the clone rather than the prefab, so Show and
		// Hide act on the live instance.
		goTmp = Instantiate(C_AdsDataBanner.goNend) as GameObject;
		C_AdsDataBanner.gcNend = goTmp.GetComponent<NendAdBanner>();
		C_AdsDataBanner.goNend = goTmp;
		goTmp = null;

		// Prepared means the clone exists and can be shown; taking part in rotation also needs a
		// positive rate.
		C_AdsDataBanner.bPreparaNend = true;

		if (0 < C_AdsDataBanner.iRateNend)
		{
			C_AdsDataBanner.bUseNend = true;
		}
	}

	//Zucks
	private void ZucksPrepara()
	{
		// Same flow as NendPrepara: configure the prefab's component, then swap in a clone.
		C_AdsDataBanner.gcZucks = C_AdsDataBanner.goZucks.GetComponent<ZucksAdStartShowRelativeBanner>();
		if (C_AdsDataBanner.gcZucks == null)
		{
			C_AdsDataBanner.bPreparaZucks = false;
			C_AdsDataBanner.iRateZucks = 0;
			C_AdsDataBanner.bUseZucks = false;
			return;
		}

		C_AdsDataBanner.gcZucks.MediaId = C_AdsDataBanner.ZucksMediaID;

		if (C_AdsDataBanner.E_BannerType == enumBannerType.Rectangle)
		{
			// Every type keeps a width of 320 and only the height changes (250, 100 or 50), unlike
			// Nend's 300-wide rectangle.
			C_AdsDataBanner.gcZucks.Width = 320f;
			C_AdsDataBanner.gcZucks.Height = 250f;
		}
		else if (C_AdsDataBanner.E_BannerType == enumBannerType.BannerW)
		{
			C_AdsDataBanner.gcZucks.Width = 320f;
			C_AdsDataBanner.gcZucks.Height = 100f;
		}
		else
		{
			C_AdsDataBanner.gcZucks.Width = 320f;
			C_AdsDataBanner.gcZucks.Height = 50f;
		}

		C_AdsDataBanner.gcZucks.Position = new BannerPosition[2];
		if (C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM)
		{
			C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.BOTTOM;
		}
		else
		{
			C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.TOP;
		}
		C_AdsDataBanner.gcZucks.Position[1] = BannerPosition.CENTER_HORIZONTAL;

		// Same pinch scaling as in NendPrepara: the first iPinchNum*50 units stay fixed and the
		// rest is multiplied by fRatioCalc.
		float fMarginBottom = C_AdsDataBanner.iMarginBottom;
		float fMarginTop = C_AdsDataBanner.iMarginTop;
		float fPinchNum = 0f;
		float fPinchRatio = 0f;
		if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1.0f)
		{
			if (0 < fMarginBottom)
			{
				fPinchNum = C_AdsDataBanner.iPinchNum * 50;
				fPinchRatio = fMarginBottom - fPinchNum;
				fMarginBottom = fMarginBottom + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}

			if (0 < fMarginTop)
			{
				fPinchNum = C_AdsDataBanner.iPinchNum * 50;
				fPinchRatio = fMarginTop - fPinchNum;
				fMarginTop = fMarginTop + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}
		}

		if (0 < fMarginBottom && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM)
		{
			C_AdsDataBanner.gcZucks.margin.bottom = fMarginBottom;
		}
		else
		{
			C_AdsDataBanner.gcZucks.margin.bottom = 0;
		}
		if (0 < fMarginTop && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.TOP)
		{
			C_AdsDataBanner.gcZucks.margin.top = fMarginTop;
		}
		else
		{
			C_AdsDataBanner.gcZucks.margin.top = 0;
		}

		C_AdsDataBanner.gcZucks.margin.left = 0;
		C_AdsDataBanner.gcZucks.margin.right = 0;

		goTmp = Instantiate(C_AdsDataBanner.goZucks) as GameObject;
		C_AdsDataBanner.gcZucks = goTmp.GetComponent<ZucksAdStartShowRelativeBanner>();
		C_AdsDataBanner.goZucks = goTmp;
		goTmp = null;

		C_AdsDataBanner.bPreparaZucks = true;

		if (0 < C_AdsDataBanner.iRateZucks)
		{
			C_AdsDataBanner.bUseZucks = true;
		}
	}

	/// <summary>
	/// Picks the next network by weighted draw without replacement: each network can be shown up to
	/// its rate per round before the counts reset.
	/// </summary>
	public void setDispersion()
	{
		// Clears any pending timed call, so a call from outside does not leave two rotation loops
		// running.
		CancelInvoke("setDispersion");

		// Counts the draws left in this round: the sum of both rates minus the shows already
		// counted. For example, rates 3 and 1 with one Nend shown give 3.
		int iRateAll = (C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks) - (C_AdsDataBanner.iDispNumNend + C_AdsDataBanner.iDispNumZucks);

		// The round is spent, so the counts restart and the full total is used.
		if (iRateAll <= 0)
		{
			C_AdsDataBanner.iDispNumNend = 0;
			C_AdsDataBanner.iDispNumZucks = 0;
			iRateAll = C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks;
		}

		// Saved so setShowExec can tell whether the network changed.
		C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;

		if (!bFirstDisp && C_AdsDataBanner.bUseNend)
		{
			bFirstDisp = true;
			C_AdsDataBanner.strNowAdn = "Nend";
			C_AdsDataBanner.iDispNumNend++;
		}
		else
		{
			// Range's upper bound is exclusive, so iRand runs from 1 to iRateAll. With rates 3 and
			// 1 and one Nend already shown, 1 and 2 pick Nend (2 remaining) and 3 picks Zucks.
			int iRand = UnityEngine.Random.Range(1, iRateAll + 1);

			if (iRand <= C_AdsDataBanner.iRateNend - C_AdsDataBanner.iDispNumNend)
			{
				//Nend
				C_AdsDataBanner.strNowAdn = "Nend";
				C_AdsDataBanner.iDispNumNend++;
			}
			else if (iRand <= iRateAll)
			{
				//Zucks
				C_AdsDataBanner.strNowAdn = "Zucks";
				C_AdsDataBanner.iDispNumZucks++;
			}
			else
			{
				// Reached only when iRateAll is below 1. It falls back to a usable network, Nend
				// first, and resets the counts; if neither is usable, strNowAdn keeps its value.
				if (C_AdsDataBanner.bUseNend)
				{
					C_AdsDataBanner.strNowAdn = "Nend";
				}
				else if (C_AdsDataBanner.bUseZucks)
				{
					C_AdsDataBanner.strNowAdn = "Zucks";
				}
				C_AdsDataBanner.iDispNumNend = 0;
				C_AdsDataBanner.iDispNumZucks = 0;
			}
		}

		setShowExec();

		// Reschedules itself, so rotation continues until setHide cancels it.
		Invoke("setDispersion", C_AdsDataBanner.fSwitchTime);
	}

	private void setShowExec()
	{
		// Nothing is redrawn when the same network is picked again. When strPrevAdn is null (the
		// first show, or right after setHide), nothing is hidden first.
		if (C_AdsDataBanner.strNowAdn != C_AdsDataBanner.strPrevAdn)
		{
			if (C_AdsDataBanner.strPrevAdn != null)
			{
				if (C_AdsDataBanner.bUseNend)
				{
					// Hides both usable networks, not only the previous one, before showing the
					// new pick.
					setShow("Nend", false);
				}
				if (C_AdsDataBanner.bUseZucks)
				{
					setShow("Zucks", false);
				}
			}

			setShow(C_AdsDataBanner.strNowAdn, true);
		}
	}

	private void setShow(string strAdn, bool bShow)
	{
		switch (strAdn)
		{
			case "Nend":
				if (C_AdsDataBanner.bPreparaNend)
				{
					if (bShow)
					{
						C_AdsDataBanner.gcNend.Show();
					}
					else
					{
						C_AdsDataBanner.gcNend.Hide();
					}
				}
				break;

			case "Zucks":
				if (C_AdsDataBanner.bPreparaZucks)
				{
					if (bShow)
					{
						C_AdsDataBanner.gcZucks.ShowRelative();
					}
					else
					{
						C_AdsDataBanner.gcZucks.Hide();
					}
				}
				break;

			// Handles a name other than Nend or Zucks, such as null. Hiding stops the rotation
			// through setHide; showing falls back to whichever network is prepared, Nend first.
			default:
				if (!bShow)
				{
					setHide();
				}
				else
				{
					if (C_AdsDataBanner.bPreparaNend)
					{
						C_AdsDataBanner.gcNend.Show();
					}
					else if (C_AdsDataBanner.bPreparaZucks)
					{
						C_AdsDataBanner.gcZucks.ShowRelative();
					}
				}
				break;
		}
	}

	/// <summary>
	/// Stops the timer, hides every prepared banner and clears both names, so the next
	/// setDispersion shows its pick without hiding anything first.
	/// </summary>
	public void setHide()
	{
		CancelInvoke("setDispersion");

		if (C_AdsDataBanner.bPreparaNend)
		{
			setShow("Nend", false);
		}
		if (C_AdsDataBanner.bPreparaZucks)
		{
			setShow("Zucks", false);
		}
		C_AdsDataBanner.strNowAdn = null;
		C_AdsDataBanner.strPrevAdn = null;
	}
}
