/*
 * Drives the results screen. On start it loads CSV set 4, plays the results BGM and fills the love
 * gauge, difficulty sprite, ending title and ending text. It looks these up in CSV rows keyed by
 * character and gallery number, then opens at most one gallery popup. The screen is three pages
 * scrolled sideways. Next and Back keep MovePoint in 0..2 and lock the buttons through
 * BtnActController. ScrollPlayAnimation moves the pointer, toggles page objects and ads, and
 * tweens MoveObj; when the tween ends, ScrollEndAnimation unlocks the buttons.
 */
using UnityEngine;

public class ResultsManager : GameManager {
	public enum ScrollType{
		Horizontal	= 0,
		Vertical	= 1,
	};

	public enum ScrollDirection{
		/// <summary>
		/// These values are signs that multiply offsets: Normal (-1) moves content left or up as
		/// MovePoint grows, and Reverse (+1) moves the pointer right.
		/// </summary>
		Normal = -1,
		Reverse = 1,
	};

	public GameObject MoveObject_A;
	public GameObject MoveObject_B;
	public GameObject MoveObject_C;
	public GameObject PointerRedObj;

	public GameObject goButtonBack;
	public GameObject goButtonNext;


	public GameObject MoveObj;
	/// <summary>
	/// Pointer x is -33 + 30 * MovePoint * 1, giving -33, -3 and 27 for pages 0, 1 and 2.
	/// </summary>
	private float PoiniterInitPostionX = -33;
	private float PoiniterIntervalSize = 30;
	private ScrollDirection scrolldirectionPointer = ScrollDirection.Reverse;
	private ScrollType scrolltype = ScrollType.Horizontal;
	private ScrollDirection scrolldirection = ScrollDirection.Normal;
	public float AnimationTime = 0.5f;
	private int MovePoint = 0;
	/// <summary>
	/// The page count: the button guards keep MovePoint from 0 to MaxViewScroll - 1, which is 2.
	/// </summary>
	private int MaxViewScroll = 3;
	/// <summary>
	/// One page width: page 2 with Normal direction puts MoveObj at x = 640 * 2 * -1 = -1280.
	/// </summary>
	private float WidthSize = 640;
	private float HeightSize = 1136;

	public UISlider UISlider_Color;
	public UILabel uilText_EndingTitle;
	public UILabel uilText_Numeric;
	public UISprite uis_charaDifficulty;
	public GameObject NewHeartObj_GalleryButton;

	public Transform tfResultWindow_TypeA;
	public MessageBox C_MessageBox;

	/// <summary>
	/// Makes sure the interstitial ad is requested only on the first arrival at page 2 for this
	/// screen instance.
	/// </summary>
	bool AdsViewFlg = false;

	protected override void Game_IAwake(){
		TopSceneController.TopSceneFlg = false;
		GamePlayFlg = false;
	}

	protected override void Game_IStart(){
		// This must run before ResultChange, which reads Text_LoadCSV.
		App_MainManager.Instance.CSVLoad(4);

		//音声
		GC.C_AudioManager._Play ("BGM_Results");

		ResultChange ();

		// _CharacterNo is 1-based and the gallery check is 0-based, hence the - 1; the else-if
		// opens only one popup.
		if (GalleryData_OpenCheck (App_MainManager.Instance._CharacterNo - 1)) {
			WindowPopUpMenuOPEN ("GallaryInfo");
		} else if (GalleryData_SpecialGalleryCheck ()) {
			WindowPopUpMenuOPEN ("GallaryInfo_Special");
		}

		AdsViewSeting.Instance.InitadsView (false,true,false,true,false);
	}
	protected override void Vi_Init_NextSceneLoad()
	{
		// Resets the selected character to 1 before the next scene loads.
		App_MainManager.Instance._CharacterNo = 1;
	}

	//============================
	//	リザルト切り替え
	//============================
	private void ResultChange(){
		int iChara	= 0;
		int iText	= 0;
		float fValue = 0f;
		string strChara = string.Empty;

		string strCSVCode;
		int iSearchRowCount;

		iChara	= App_MainManager.Instance._CharacterNo;
		iText	= App_MainManager.Instance._GalleryNo;
		fValue	= App_MainManager.Instance._LoveGagePercentage;

		// ボタンを非表示
		goButtonBack.SetActive (false);
		// Together with the neighbouring SetActive calls, this sets the same state as page 0 in
		// ScrollPlayAnimation, since MovePoint starts at 0.
		goButtonNext.SetActive (true);

		// 特別ギャラリーを非表示
		MoveObject_A.SetActive (true);
		MoveObject_B.SetActive (true);
		MoveObject_C.SetActive (false);


		// The percentage 0–100 maps to the slider's 0–1, e.g. 75 gives 0.75, while the label shows
		// the raw 75.
		UISlider_Color.value = fValue / 100;
		uilText_Numeric.text = fValue.ToString ();

		

		// Characters 1–3 choose the CSV key prefix and the difficulty sprite; any other value
		// leaves strChara empty, so the keys start with "_".
		switch (iChara) {
		case 1:
			strChara = "CharaA";
			uis_charaDifficulty.spriteName = "Easy";
			break;
		case 2:
			strChara = "CharaB";
			uis_charaDifficulty.spriteName = "Normal";
			break;
		case 3:
			strChara = "CharaC";
			uis_charaDifficulty.spriteName = "Hurd";
			break;
		}


		// The key for character 2 and gallery 3 is "CharaB_Gallery_Title_3". Its row is found by
		// searching column 0, and the text comes from column 1 of that row.
		strCSVCode = strChara+"_Gallery_Title_" + iText.ToString ();
		iSearchRowCount = MyLibrary_CSVLoad.MyCSVLoad._SearchGyou_ReturnIndex(App_MainManager.Instance.Text_LoadCSV, 0, strCSVCode);
		uilText_EndingTitle.text = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(App_MainManager.Instance.Text_LoadCSV[iSearchRowCount,1],'@');


		strCSVCode = strChara+"_Ending_" + iText.ToString ();
		iSearchRowCount = MyLibrary_CSVLoad.MyCSVLoad._SearchGyou_ReturnIndex(App_MainManager.Instance.Text_LoadCSV, 0, strCSVCode);
		// The tap button is hidden before the ending text is set, so the text shows without a tap
		// prompt.
		C_MessageBox.TapButtonView (false);
		C_MessageBox.TextViewSeting (iChara, MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(App_MainManager.Instance.Text_LoadCSV[iSearchRowCount,1],'@'), false);

		// ギャラリー建築のNewハートを表示
		NewHeartObj_GalleryButton.SetActive (App_MainManager.Instance.GalleryNewHart());


		App_MainManager.Instance.CharaInstance("Result",iChara);

		//立ち絵変化
		CharaFaceChange (GameManager.enumSceneType.Result, iChara, iText);
		// The mini gallery path uses the same character prefix, e.g.
		// "SceneResults/GalleryMini_CharaA", and is passed the result window transform.
		MyLibrary.MyMethod._ObjectInstanceStart("SceneResults/GalleryMini_"+strChara, tfResultWindow_TypeA);
	}








	//=================================
	//	スクロールパターン設定
	//=================================
	private void ScrollPlayAnimation(){
		// X and Y are both computed, but only the one that matches scrolltype is tweened.
		float X = WidthSize * MovePoint * (int)scrolldirection;
		float Y = HeightSize * MovePoint * (int)scrolldirection;
		float MoveObjX = PoiniterInitPostionX + (PoiniterIntervalSize * MovePoint * (int)scrolldirectionPointer);


		// A zero-time move, so the pointer jumps to its page slot while the content slides.
		iTween.MoveTo (PointerRedObj, iTween.Hash("x", MoveObjX, "time", 0, "islocal", true));

		// Page 0 hides Back and object C, page 1 shows everything plus the top banner, and page 2
		// hides Next and object A; the banner is hidden again on pages 0 and 2.
		switch (MovePoint) {
		case 0:
			goButtonBack.SetActive (false);
			goButtonNext.SetActive (true);

			// 特別ギャラリーを非表示
			MoveObject_A.SetActive (true);
			MoveObject_B.SetActive (true);
			MoveObject_C.SetActive (false);

			AdsManager.instance.ctrlShowBanner (AdsManager.adPosition.TOP_CENTER,false);

			break;
		case 1:
			goButtonBack.SetActive (true);
			goButtonNext.SetActive (true);

			MoveObject_A.SetActive (true);
			MoveObject_B.SetActive (true);
			MoveObject_C.SetActive (true);

			AdsManager.instance.ctrlShowBanner (AdsManager.adPosition.TOP_CENTER,true);


			break;
		case 2:
			goButtonBack.SetActive (true);
			goButtonNext.SetActive (false);

			// 特別ギャラリーを非表示
			MoveObject_A.SetActive (false);
			MoveObject_B.SetActive (true);
			MoveObject_C.SetActive (true);

			AdsManager.instance.ctrlShowBanner (AdsManager.adPosition.TOP_CENTER,false);

			if (!AdsViewFlg && MovePoint == 2) {
				AdsViewFlg = true;
				// Shows the interstitial once per results screen; AdsViewFlg blocks later returns
				// to page 2.
				AdsManager.instance.ctrlShowInters (false, 9999f);
			}

			break;
		}

		if (scrolltype == ScrollType.Horizontal) {
			// When the slide finishes, iTween calls ScrollEndAnimation on this object, which
			// unlocks the buttons again.
			iTween.MoveTo (MoveObj, iTween.Hash ("x", X, "time", AnimationTime, "islocal", true, "oncomplete", "ScrollEndAnimation", "oncompletetarget", this.gameObject));
		} else {
			iTween.MoveTo (MoveObj, iTween.Hash ("y", Y, "time", AnimationTime, "islocal", true, "oncomplete", "ScrollEndAnimation", "oncompletetarget", this.gameObject));
		}

	}

	private void ScrollEndAnimation(){
		// Stops running iTween tweens, then re-enables button input that was locked when the
		// scroll began.
		iTween.Stop ();
		BtnActController.ButtonPushFlag (true);
	}

	//===============================
	//	次へボタン操作
	//===============================
	public void NextButtonPUSH(){
		// Advances only below the last page, and locks the buttons until ScrollEndAnimation so
		// taps cannot stack scrolls.
		if(MovePoint<(MaxViewScroll-1)){
			MovePoint++;
			BtnActController.ButtonPushFlag (false);
			ScrollPlayAnimation();
			GC.C_AudioManager._Play ("SE_Button");
		}
	}

	//===============================
	//	戻るボタン操作
	//===============================
	public void BackButtonPUSH(){
		// Goes back only from pages above 0, with the same lock-and-scroll order as
		// NextButtonPUSH.
		if(MovePoint>0){
			MovePoint--;
			BtnActController.ButtonPushFlag (false);
			ScrollPlayAnimation();
			GC.C_AudioManager._Play ("SE_Button");
		}

	}

}
