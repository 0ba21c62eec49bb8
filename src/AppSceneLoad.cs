using UnityEngine;

/// <summary>
/// 読み込みシーン（SceneLoad）。プレイ終了後にここを通ってギャラリーへ進む
/// </summary>
public class AppSceneLoad : GameManager {
	//　直前のシーン名（遷移時にGameManagerが設定）
	public static string OldLoadString = string.Empty;

	protected override void Game_IStart(){
		Resources.UnloadUnusedAssets();
		SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneGallery");
	}
}
