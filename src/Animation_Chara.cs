using UnityEngine;

/// <summary>
/// シーンに置くキャラ（App_MainManager.C_AnimationChara）
/// 表情はシーン種別と番号から立ち絵アニメーションのリソースを差し替える
/// </summary>
public class Animation_Chara : Animation_DataLibrary {
	//　キャラのスプライト管理（色・レイヤー）
	public tk2d_SpriteManager c_Spm;

	//　表示中の表情番号
	[HideInInspector] public int iFaceNo = 0;
	//　表示中の立ち絵アニメーション
	private GameObject goFace;

	//　表情の変更
	public void FaceChange(GameManager.enumSceneType SceneType, int FaceNo) {
		EnumCharaType CharaType = EnumCharaType.TopScene;
		switch(SceneType) {
			case GameManager.enumSceneType.CharaSelect:
				//　1:選択中 2:非選択 3:決定
				CharaType = EnumCharaType.Nolmal_1 + (FaceNo - 1);
				break;
			case GameManager.enumSceneType.Result:
				//　エンディング番号1～6
				CharaType = EnumCharaType.Type_A + (FaceNo - 1);
				break;
		}
		iFaceNo = FaceNo;

		if(null != goFace) Destroy(goFace);
		goFace = MyLibrary.MyMethod._ObjectInstanceStartRetrun(Load_CharaRespath(CharaType), transform);
	}

	//　アニメーションイベント
	public void AmEvent(enumAmEv AmEv) {
		switch(AmEv) {
			case enumAmEv.CharaSelectZoom_Start:
				transform.localScale = new Vector3(1.2f, 1.2f, 1);
				break;
			case enumAmEv.CharaSelectZoom_End:
				transform.localScale = Vector3.one;
				break;
		}
	}
}
