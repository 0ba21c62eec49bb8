using UnityEngine;

/// <summary>
/// アプリ全体の管理（AppManagerタグのオブジェクトにアタッチ、シーン遷移でも消えない）
/// 選択キャラ・ギャラリー解放データ・テキストデータ・キャラの立ち絵を持つ
/// </summary>
public class App_MainManager : MonoBehaviour {
	//　シングルトン
	private static App_MainManager myInstance;
	public static App_MainManager Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(App_MainManager)) as App_MainManager;
			}
			return myInstance;
		}
	}

	//　選択キャラ番号（1～3、4は特別ギャラリー）
	[HideInInspector] public int _CharacterNo = 1;
	//　エンディング（ギャラリー）番号（1～）
	[HideInInspector] public int _GalleryNo = 1;
	//　プレイ結果の好感度（0～100）
	[HideInInspector] public int _LoveGagePercentage = 0;
	//　今回のエンディングが新規解放か
	[HideInInspector] public bool _NewEndingView = false;

	/// <summary>
	/// ギャラリー解放データ　[0～2]キャラ1～3（6エンディング）、[3]特別ギャラリー
	/// '0'未解放 '1'解放済み未閲覧 '2'閲覧済み
	/// </summary>
	[HideInInspector] public string[] _GalleryCharaData = new string[4];

	//　読み込んだテキストデータ
	public string[,] Text_LoadCSV;

	//　シーンに置いたキャラ（Index = キャラ番号 - 1）
	[HideInInspector] public Animation_Chara[] C_AnimationChara = new Animation_Chara[3];

	void Awake() {
		myInstance = this;
		DontDestroyOnLoad(gameObject);
		App_DataManager.Instance._LOADdate();
	}

	//=====================================
	//	テキストデータ読み込み（Resources/CSV/TextNN）
	//=====================================
	public void CSVLoad(int iCSVNo) {
		TextAsset CsvText = Resources.Load("CSV/Text" + iCSVNo.ToString("00")) as TextAsset;
		Text_LoadCSV = MyLibrary_CSVLoad.MyCSVLoad.CSVLoad(CsvText);
	}

	//　指定列からタグの行を検索
	public int CSVTagSearch(int iRetuIndex, string stTag) {
		return MyLibrary_CSVLoad.MyCSVLoad._SearchGyou_ReturnIndex(Text_LoadCSV, iRetuIndex, stTag);
	}

	//=====================================
	//	キャラの配置　CharaNo:0=全員、1～3=指定キャラのみ
	//	Resources/Chara/(シーンキー)_CharaNN をMainPanelの下に置く
	//=====================================
	public void CharaInstance(string stSceneKey, int CharaNo) {
		Transform tfParent = GameObject.FindGameObjectWithTag("MainPanel").transform;
		for(int i = 0; i < C_AnimationChara.Length; i++) {
			if(null != C_AnimationChara[i]) {
				Destroy(C_AnimationChara[i].gameObject);
				C_AnimationChara[i] = null;
			}
			if(CharaNo != 0 && CharaNo != i + 1) continue;

			GameObject goPrefab = Resources.Load("Chara/" + stSceneKey + "_Chara" + (i + 1).ToString("00")) as GameObject;
			GameObject goChara = MyLibrary.MyMethod._ObjectInstanceStartRetrun(goPrefab, tfParent, goPrefab.transform.localScale, goPrefab.transform.localPosition);
			C_AnimationChara[i] = goChara.GetComponent<Animation_Chara>();
		}
	}

	//　キャラのアニメーションイベント（選択キャラ）
	public void CharaAnimationEvent(enumAmEv AmEv) {
		C_AnimationChara[_CharacterNo - 1].AmEvent(AmEv);
	}

	//　未閲覧のギャラリーがあるか
	public bool GalleryNewHart() {
		foreach(string GalleryData in _GalleryCharaData) {
			if(GalleryData.IndexOf('1') != -1) return true;
		}
		return false;
	}

	//　動画広告が閉じた後にボタンを戻す
	public void Lock_AdsVideo() {
		BtnActController.ButtonPushFlag(true);
	}
}
