using UnityEngine;

/// <summary>
/// セーブデータ管理（ギャラリー解放データ）
/// </summary>
public class App_DataManager : MonoBehaviour {
	//　シングルトン
	private static App_DataManager myInstance;
	public static App_DataManager Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(App_DataManager)) as App_DataManager;
			}
			return myInstance;
		}
	}

	//　保存キー（App_MainManager._GalleryCharaDataと同じ順）
	private static readonly string[] SaveDataKey = { "Gallery_Chara01", "Gallery_Chara02", "Gallery_Chara03", "Gallery_Special" };
	//　未保存時の値
	private static readonly string[] SaveDataDefault = { "000000", "000000", "000000", "0" };

	//　読み込み
	public void _LOADdate() {
		for(int i = 0; i < SaveDataKey.Length; i++) {
			App_MainManager.Instance._GalleryCharaData[i] = PlayerPrefs.GetString(SaveDataKey[i], SaveDataDefault[i]);
		}
	}

	/// <summary>
	/// 解放データの指定位置を書き換えて保存
	/// </summary>
	/// <param name="stKey">保存キー</param>
	/// <param name="iIndex">位置（0～）</param>
	/// <param name="cData">'0'～'2'</param>
	public void _SAVEdate(string stKey, int iIndex, char cData) {
		char[] SaveData = PlayerPrefs.GetString(stKey, SaveDataDefault[System.Array.IndexOf(SaveDataKey, stKey)]).ToCharArray();
		SaveData[iIndex] = cData;
		PlayerPrefs.SetString(stKey, new string(SaveData));
		PlayerPrefs.Save();
		_LOADdate();
	}
}
