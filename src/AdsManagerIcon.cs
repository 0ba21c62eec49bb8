/*
 * Sets up a row of Nend icon ads and keeps it shown on a timer. AwakeIcon must run first: it
 * clamps the icon count to what fits the screen width, then NendPrepara sets up the prefab's
 * NendAdIcon and keeps a clone of it in C_AdsDataIcon. That setup covers outer margins, per-icon
 * gaps and the number of icons. setDispersion then shows Nend through setShowExec and setShow, and
 * calls itself again after fSwitchTime until setHide cancels the timer and hides the icons.
 * Margins and gaps are scaled by the device ratio held in AdsManager.instance.
 */
using UnityEngine;
using AdsDataClass;
using NendUnityPlugin.AD;

public class AdsManagerIcon : MonoBehaviour
{

	/// <summary>
	/// Shared settings and runtime state: key, prefab and its component, icon count and size,
	/// position, margins and the current network name.
	/// </summary>
	public AdsDataClass.AdsDataIcon C_AdsDataIcon = new AdsDataClass.AdsDataIcon();

	GameObject goTmp;

	private void Awake()
	{
		// Keeps the object across scene loads, so the timer and the shown icons survive a scene
		// change.
		DontDestroyOnLoad(this);
	}

	public void AwakeIcon()
	{
		// Only the Android key and spot id are checked, and NendPrepara also writes only the
		// Android values.
		C_AdsDataIcon.NendApiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.NendSpotId = C_AdsDataIcon.NendSpotId_Android;

		// Each icon is 50 units; this overwrites any configured size.
		C_AdsDataIcon.iIconSize = 50;
		// Counts outside 1 to 6 fall back to 1.
		if (C_AdsDataIcon.iIconNum < 1 || 6 < C_AdsDataIcon.iIconNum)
		{
			C_AdsDataIcon.iIconNum = 1;
		}
		// After the clamp only 6 passes this test. Six icons take 300 units, and if less than 60
		// of the density width is left the row drops to 5. A width of 360 keeps 6 (60 left), while
		// 350 gives 5.
		if (5 < C_AdsDataIcon.iIconNum &&
			AdsManager.instance.C_AdsDeviceInfo.iWDensity - (C_AdsDataIcon.iIconNum * C_AdsDataIcon.iIconSize) < 60)
		{
			C_AdsDataIcon.iIconNum = 5;
		}
		// Four or more icons are always centered with no side margins, whatever position was
		// configured.
		if (4 <= C_AdsDataIcon.iIconNum)
		{
			C_AdsDataIcon.E_AdsPosW = enumAdsPosW.CENTER;
			C_AdsDataIcon.iMarginLeft = 0;
			C_AdsDataIcon.iMarginRight = 0;
		}

		//Nend
		if (C_AdsDataIcon.goNend != null && C_AdsDataIcon.NendApiKey != null && C_AdsDataIcon.NendApiKey != string.Empty && C_AdsDataIcon.NendSpotId != 0)
		{
			NendPrepara();
		}
		else
		{
			C_AdsDataIcon.bUseNend = false;
		}
	}

	//Nend
	private void NendPrepara()
	{
		// As with the banner, the prefab's component is configured first and cloned at the end;
		// with no component, Nend stays off.
		C_AdsDataIcon.gcNend = C_AdsDataIcon.goNend.GetComponent<NendAdIcon>();
		if (C_AdsDataIcon.gcNend == null)
		{
			C_AdsDataIcon.bUseNend = false;
			return;
		}

		C_AdsDataIcon.gcNend.account.apiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.gcNend.account.spotID = C_AdsDataIcon.NendSpotId_Android;
		// Orientation is fixed to portrait, and automatic display and logging are off, so icons
		// appear only through setShow.
		C_AdsDataIcon.gcNend.orientation = NendUnityPlugin.Common.Orientation.PORTRAIT;
		C_AdsDataIcon.gcNend.automaticDisplay = false;
		C_AdsDataIcon.gcNend.outputLog = false;

		C_AdsDataIcon.gcNend.gravity = new NendUnityPlugin.Common.Gravity[2];
		if (C_AdsDataIcon.E_AdsPosH == enumAdsPosH.BOTTOM)
		{
			C_AdsDataIcon.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.BOTTOM;
		}
		else
		{
			C_AdsDataIcon.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.TOP;
		}
		// The second gravity entry follows the horizontal position: LEFT, RIGHT, or centered for
		// anything else.
		if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.LEFT)
		{
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.LEFT;
		}
		else if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
		{
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.RIGHT;
		}
		else
		{
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.CENTER_HORIZONTAL;
		}

		float fMarginTop = C_AdsDataIcon.iMarginTop;
		float fMarginBottom = C_AdsDataIcon.iMarginBottom;
		float fPinchNum = 0f;
		float fPinchRatio = 0f;
		// Same pinch scaling as the banner: the first iPinchNum*50 units stay fixed and the rest
		// is multiplied by fRatioCalc. Unlike the banner, both top and bottom are applied whatever
		// the vertical edge.
		if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1.0f)
		{
			if (0 < fMarginBottom)
			{
				fPinchNum = C_AdsDataIcon.iPinchNum * 50;
				fPinchRatio = fMarginBottom - fPinchNum;
				fMarginBottom = fMarginBottom + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}
			if (0 < fMarginTop)
			{
				fPinchNum = C_AdsDataIcon.iPinchNum * 50;
				fPinchRatio = fMarginTop - fPinchNum;
				fMarginTop = fMarginTop + (fPinchRatio * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fPinchRatio);
			}
		}

		C_AdsDataIcon.gcNend.margin.bottom = fMarginBottom;
		C_AdsDataIcon.gcNend.margin.top = fMarginTop;
		// Side margins come straight from the settings, but for LEFT or RIGHT the switch below
		// replaces the outer one on that side.
		C_AdsDataIcon.gcNend.margin.left = C_AdsDataIcon.iMarginLeft;
		C_AdsDataIcon.gcNend.margin.right = C_AdsDataIcon.iMarginRight;

		int iAllOffestX2 = 0;

		if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.CENTER)
		{
			iAllOffestX2 = AdsManager.instance.C_AdsDeviceInfo.iWDensity - (C_AdsDataIcon.iIconSize * C_AdsDataIcon.iIconNum);
		}
		else if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT ||
				 C_AdsDataIcon.E_AdsPosW == enumAdsPosW.LEFT)
		{
			// The outer edge gap depends on the icon count and is scaled by fRatioCalc. For
			// example, 2 icons on the right with ratio 1.5 give a right margin of 18.
			switch (C_AdsDataIcon.iIconNum) {
				case 1:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 2:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 3:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 12.4f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 12.4f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 4:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 23.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 23.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 5:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 10.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 10.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 6:
					if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
					{
						C_AdsDataIcon.gcNend.margin.right = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					else
					{
						C_AdsDataIcon.gcNend.margin.left = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
			}
		}

		// One Icon entry per icon; the array length is the number of icons in the row.
		C_AdsDataIcon.gcNend.icon = new NendAdIcon.Icon[C_AdsDataIcon.iIconNum];
		for (int i = 0; i < C_AdsDataIcon.gcNend.icon.Length; i++)
		{
			C_AdsDataIcon.gcNend.icon[i] = new NendAdIcon.Icon();
			C_AdsDataIcon.gcNend.icon[i].size = C_AdsDataIcon.iIconSize;
			C_AdsDataIcon.gcNend.icon[i].spaceEnabled = false;
			C_AdsDataIcon.gcNend.icon[i].titleVisible = false;
			C_AdsDataIcon.gcNend.icon[i].titleColor = "#000000";
			// Each icon gets an empty gravity array and a fresh margin with top and bottom at 0;
			// only its side gaps are set below.
			C_AdsDataIcon.gcNend.icon[i].gravity = new NendUnityPlugin.Common.Gravity[] { };
			C_AdsDataIcon.gcNend.icon[i].margin = new NendAd.Margin();
			C_AdsDataIcon.gcNend.icon[i].margin.top = 0;
			C_AdsDataIcon.gcNend.icon[i].margin.bottom = 0;

			// Centered rows put a fixed, unscaled gap to the left of every icon except the first,
			// so a single icon gets none. For example, 3 icons get gaps of 11 before icons 1 and
			// 2.
			if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.CENTER)
			{
				switch (C_AdsDataIcon.iIconNum) {
					case 2:
						if (i != 0)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 11f;
						}
						break;
					case 3:
						if (i != 0)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 11f;
						}
						break;
					case 4:
						if (i != 0)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 24f;
						}
						break;
					case 5:
						if (i != 0)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 12f;
						}
						break;
					case 6:
						if (i != 0)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 10f;
						}
						break;
				}
			}
			else if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT ||
					 C_AdsDataIcon.E_AdsPosW == enumAdsPosW.LEFT)
			{
				// Side rows clear the margin on the outer side, then place a gap scaled by
				// fRatioCalc only between icons. On the right every icon except the last gets it
				// on its right; on the left every icon except the first gets it on its left. For
				// example, 3 icons on the left with ratio 1 get 14.1 before icons 1 and 2.
				if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
				{
					C_AdsDataIcon.gcNend.icon[i].margin.left = 0;
				}
				else
				{
					C_AdsDataIcon.gcNend.icon[i].margin.right = 0;
				}
				switch (C_AdsDataIcon.iIconNum) {
					// A single icon has no neighbours, so both of its sides stay 0.
					case 1:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							C_AdsDataIcon.gcNend.icon[i].margin.right = 0;
						}
						else
						{
							C_AdsDataIcon.gcNend.icon[i].margin.left = 0;
						}
						break;
					case 2:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							if (i != C_AdsDataIcon.gcNend.icon.Length - 1)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.right = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						else
						{
							if (i != 0)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.left = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 3:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							if (i != C_AdsDataIcon.gcNend.icon.Length - 1)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.right = 14.1f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						else
						{
							if (i != 0)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.left = 14.1f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 4:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							if (i != C_AdsDataIcon.gcNend.icon.Length - 1)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.right = 24.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						else
						{
							if (i != 0)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.left = 24.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 5:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							if (i != C_AdsDataIcon.gcNend.icon.Length - 1)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.right = 12.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						else
						{
							if (i != 0)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.left = 12.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 6:
						if (C_AdsDataIcon.E_AdsPosW == enumAdsPosW.RIGHT)
						{
							if (i != C_AdsDataIcon.gcNend.icon.Length - 1)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.right = 10 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						else
						{
							if (i != 0)
							{
								C_AdsDataIcon.gcNend.icon[i].margin.left = 10 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
				}
			}
		}

		// gcNend and goNend now refer to the clone, so Show and Hide act on it.
		goTmp = Instantiate(C_AdsDataIcon.goNend) as GameObject;
		C_AdsDataIcon.gcNend = goTmp.GetComponent<NendAdIcon>();
		C_AdsDataIcon.goNend = goTmp;
		goTmp = null;

		// Nend is marked usable without any rate check.
		C_AdsDataIcon.bUseNend = true;
	}

	/// <summary>
	/// Always names Nend, shows it through setShowExec and reschedules itself after fSwitchTime
	/// until setHide cancels it.
	/// </summary>
	public void setDispersion()
	{
		// Drops any pending call, so repeated calls from outside leave a single timer.
		CancelInvoke("setDispersion");

		C_AdsDataIcon.strNowAdn = "Nend";

		setShowExec();

		Invoke("setDispersion", C_AdsDataIcon.fSwitchTime);
	}

	public void setShowExec()
	{
		if (C_AdsDataIcon.strPrevAdn != null && C_AdsDataIcon.strNowAdn != C_AdsDataIcon.strPrevAdn && C_AdsDataIcon.bUseNend)
		{
			setShow("Nend", false);
		}

		// Show runs on every call, even when Nend is already shown.
		setShow(C_AdsDataIcon.strNowAdn, true);
	}

	public void setShow(string strAdn, bool bShow)
	{
		// Only Nend is handled; any other name, including null, does nothing.
		switch (strAdn)
		{
			case "Nend":
				if (C_AdsDataIcon.bUseNend)
				{
					if (bShow)
					{
						C_AdsDataIcon.gcNend.Show();
					}
					else
					{
						C_AdsDataIcon.gcNend.Hide();
					}
				}
				break;
		}
	}

	/// <summary>
	/// Stops the timer, hides the icons if Nend is usable and clears both names.
	/// </summary>
	public void setHide()
	{
		CancelInvoke("setDispersion");

		if (C_AdsDataIcon.bUseNend)
		{
			setShow("Nend", false);
		}
		C_AdsDataIcon.strNowAdn = null;
		C_AdsDataIcon.strPrevAdn = null;
	}
}
