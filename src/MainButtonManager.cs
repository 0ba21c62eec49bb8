/*
 * Base button fields plus Check_Target. Check_Target rejects an empty function name and, when no
 * target object is set, finds one by the AppManager or MainPanel tag.
 */
using UnityEngine;

/// <summary>
/// 汎用 ボタンコンポーネント
/// </summary>
public class MainButtonManager : MonoBehaviour {

    // definition
	[HideInInspector]public enum enumTargetType{
		AppManager,//タグ対象
		MainPanel,//タグ対象
		ObjectSelect,//オブジェクト指定
	};
	[HideInInspector]public enumTargetType TargetType = enumTargetType.AppManager;
	
	[HideInInspector]
	public GameObject TargetObj = null;
	[HideInInspector]
	public string functionName;

	[HideInInspector]
	public bool ArgumentUseFlg = false;//引数使用フラグ
	[HideInInspector]
	public bool arrFlg = false;//二つある引数の場合はTrue:配列に分けられて送信
	[HideInInspector]
	public string strArgument;
	[HideInInspector]
	public int intArgument = 0;

	protected bool Check_Target(ref GameObject r_TargetObj,ref string r_functionName,ref enumTargetType r_TargetType) {
		if(string.Empty == r_functionName) return false;
		// The ref parameter writes the found object back into the caller's field, so the tag
		// search runs only while TargetObj is null. A search that finds nothing still returns
		// true, and Click_SendMessage's null check then skips the send.
		if(null == r_TargetObj) {
			switch (r_TargetType) {
			case enumTargetType.AppManager:
				// タグオブジェクトを探して、コンポーネントを取得
				r_TargetObj = GameObject.FindGameObjectWithTag("AppManager");
				break;
			case enumTargetType.MainPanel:
				// タグオブジェクトを探して、コンポーネントを取得
				r_TargetObj = GameObject.FindGameObjectWithTag("MainPanel");
				break;
			default:
				Debug.Log(">>>>>Set_TargetObj:Not TargetObj");
				return false;
			}
		}
		return true;
	}
}
