/*
 * Base for each scene's main controller. Awake and Start call the Game_IAwake and Game_IStart
 * hooks that subclasses override, and Start first fades the scene in and enables buttons when that
 * fade ends. Leaving a scene disables buttons and fades out. The fade's end message then runs
 * Vi_Init_NextSceneLoad and loads the scene. The static NextFadeInType carries the fade colour
 * across the load, so the next scene fades in from the same colour.
 */
using UnityEngine;

/// <summary>
/// 各シーンのメイン管理の基底クラス（MainPanelタグのオブジェクトにアタッチ）
/// フェードを挟んだシーン遷移と、キャラ・ギャラリーの共通処理を持つ
/// </summary>
public class GameManager : MonoBehaviour {

	public enum enumSceneType{
		Top,
		CharaSelect,
		Result,
	};

	[HideInInspector]
	public bool GamePlayFlg = false;

	//　次のシーンのフェードイン種別（遷移元のフェードアウトと同じ色）
	private static EffectType NextFadeInType = EffectType.Brack_IN;
	//　遷移先のシーン名
	private string stNextSceneName;

	protected virtual void Game_IAwake(){}
	protected virtual void Game_IStart(){}
	protected virtual void Vi_Init_NextSceneLoad(){}

	void Awake(){
		Game_IAwake();
	}

	void Start(){
		//　フェードインし、終わったらボタンを有効にする
		Effect_Manager.Effect_Play(NextFadeInType, true, gameObject, "FadeIn_End", true);
		Game_IStart();
	}

	private void FadeIn_End(){
		BtnActController.ButtonPushFlag(true);
	}

	//=====================================
	//	次のシーンへ（フェードアウト後に読み込み）
	//=====================================
	public void SceneLoadSetting_Next(EffectMainType FadeType, string stSceneName){
		BtnActController.ButtonPushFlag(false);
		stNextSceneName = stSceneName;
		if(FadeType == EffectMainType.TYPE_WHITE){
			NextFadeInType = EffectType.White_IN;
			// blDestroyFlg false leaves the opaque sprite covering the screen until the load.
			Effect_Manager.Effect_Play(EffectType.White_OUT, false, gameObject, "SceneLoad_Next", true);
		}else{
			NextFadeInType = EffectType.Brack_IN;
			Effect_Manager.Effect_Play(EffectType.Brack_OUT, false, gameObject, "SceneLoad_Next", true);
		}
	}

	//　フェードアウト終了時
	private void SceneLoad_Next(){
		Vi_Init_NextSceneLoad();
		// Records the scene being left before the next one is loaded.
		AppSceneLoad.OldLoadString = Application.loadedLevelName;
		Application.LoadLevel(stNextSceneName);
	}

	//=====================================
	//	キャラの表情変更（キャラ番号1～）
	//=====================================
	public void CharaFaceChange(enumSceneType SceneType, int CharaNo, int FaceNo){
		// CharaNo 1 reads C_AnimationChara[0], so 0 or less is out of range.
		App_MainManager.Instance.C_AnimationChara[CharaNo - 1].FaceChange(SceneType, FaceNo);
	}

	//=====================================
	//	ギャラリー判定
	//=====================================
	/// <summary>
	/// 解放済みで未閲覧（'1'）のエンディングがあるか　CharaIndex:0～
	/// </summary>
	public bool GalleryData_OpenCheck(int CharaIndex){
		return App_MainManager.Instance._GalleryCharaData[CharaIndex].IndexOf('1') != -1;
	}

	/// <summary>
	/// キャラ1～3の全エンディングが解放済みで特別ギャラリーが未解放なら、解放してTrueを返す
	/// </summary>
	public bool GalleryData_SpecialGalleryCheck(){
		string[] GalleryData = App_MainManager.Instance._GalleryCharaData;
		for(int i = 0; i < 3; i++){
			// Any '0' in the strings of characters 0 to 2 means an ending is still locked.
			if(GalleryData[i].IndexOf('0') != -1) return false;
		}
		// A first character of '0' at index 3 means the special gallery is not yet unlocked.
		if(GalleryData[3][0] != '0') return false;
		App_DataManager.Instance._SAVEdate("Gallery_Special", 0, '1');
		return true;
	}

	//=====================================
	//	ポップアップ表示（Resources/PopUp/以下）
	//=====================================
	public void WindowPopUpMenuOPEN(string stPopUpName){
		MyLibrary.MyMethod._ObjectInstanceStart("PopUp/" + stPopUpName, transform);
	}
}
