/*
 * Runs the title scene. Awake sets the static TopSceneFlg, which ResultsManager clears, and spawns
 * the title characters. Start sets the three faces, plays the BGM and enables the buttons. It then
 * opens at most one gallery popup, for the first character with a newly opened gallery, setting
 * _CharacterNo to that character. NextCharaSelect locks the buttons, switches the faces, waits for
 * the start sound, then loads "SceneGamePlay" with a black fade.
 */
using UnityEngine;
using System.Collections;

public class TopSceneController : GameManager {
	public static bool TopSceneFlg = false;
	
	private string PlaySound = "SE_GameStart";
	public GameObject NewHeartObj_GalleryButton;

	protected override void Game_IAwake(){
		TopSceneFlg = true;
		GamePlayFlg = false;

		App_MainManager.Instance.CharaInstance("Title",0);
	}

	protected override void Game_IStart(){
		Debug.Log ("TopSceneController_Start");

		CharaFaceChange (GameManager.enumSceneType.Top,1,1);
		CharaFaceChange (GameManager.enumSceneType.Top,2,1);
		CharaFaceChange (GameManager.enumSceneType.Top,3,1);

		//------------
		//音声再生
		//------------
		GC.C_AudioManager._Play ("BGM_Top");

		BtnActController.ButtonPushFlag (true);

		// Gallery indices 0–2 match characters 1–3; the chain stops at the first hit, so only one
		// popup opens.
		if (GalleryData_OpenCheck (0)) {
			App_MainManager.Instance._CharacterNo = 1;
			WindowPopUpMenuOPEN ("GallaryInfo");
		} else if (GalleryData_OpenCheck (1)) {
			App_MainManager.Instance._CharacterNo = 2;
			WindowPopUpMenuOPEN ("GallaryInfo");
		} else if (GalleryData_OpenCheck (2)) {
			App_MainManager.Instance._CharacterNo = 3;
			WindowPopUpMenuOPEN ("GallaryInfo");
		} else if (GalleryData_SpecialGalleryCheck()) {
			WindowPopUpMenuOPEN ("GallaryInfo_Special");
		}

		// ギャラリー建築のNewハートを表示
		NewHeartObj_GalleryButton.SetActive (App_MainManager.Instance.GalleryNewHart());

		AdsViewSeting.Instance.InitadsView (false,false,false,true,false);

	}
	//=====================================
	//	次のシーンへ
	//=====================================
	public void NextCharaSelect(){

		// The buttons stay locked until the scene changes, so a second tap cannot start another
		// wait.
		BtnActController.ButtonPushFlag (false);

		CharaFaceChange (GameManager.enumSceneType.Top,1,2);
		CharaFaceChange (GameManager.enumSceneType.Top,2,2);
		CharaFaceChange (GameManager.enumSceneType.Top,3,2);

		StartCoroutine ("waitAction");
	}

	//フェードアウト開始呼び出し
	private void Move_CharaSelect(){
		SceneLoadSetting_Next(EffectMainType.TYPE_BRACK,"SceneGamePlay");

	}

	//音声を再生し、再生時間が経過するまで待機
	private IEnumerator waitAction(){
		// SEを再生
		float SoundWaitTime = 0f;
		// With an empty PlaySound no sound plays and the wait is 0 seconds, so the scene changes
		// on the next frame.
		if(string.Empty != PlaySound){
			GC.C_AudioManager._Play(PlaySound);

			SoundWaitTime = GC.C_AudioManager._ReturnSoundLength(PlaySound);
		}

		// The BGM stops right after the sound effect starts, so only the effect is heard during
		// the wait.
		GC.C_AudioManager._Stop (enumSoundType.BGM, true);

		// SEの再生時間経過まで待機
		yield return new WaitForSeconds(SoundWaitTime);
		Move_CharaSelect ();
	}

	protected override void Vi_Init_NextSceneLoad()
	{
		App_MainManager.Instance._CharacterNo = 1;
	}


}
