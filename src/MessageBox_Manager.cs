/*
 * Shows dialogue in an NGUI label page by page, typing each page out one character at a time.
 * TextView splits the given text into pages, loads the page at TextArrayIndex through
 * Set_TextData, and either starts the IE_TextAnimation coroutine or shows the page at once.
 * ViewTextAnimation_End completes a page and advances the index. Event_Tap drives the rest: it
 * finishes a typing page, loads the next page, or, after the last page, calls the registered
 * goTarget and stFunctionName. Subclasses hook in through the four Vi_ methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Message box_ manager.
/// サポートしていない文法　"n" => 改行したいとき
/// </summary>
public class MessageBox_Manager : MonoBehaviour {

	//===============================================
	//	-キャラ名設定
	//		メッセージ
	//
	//		@で改行
	//		#で次の文章へ移る
	//		$を二回挟むと
	//		$aaa$
	//		キャラ名のオブジェクトのスプライトが変わる
	//===============================================

	//===============================================
	//Unityエディタ
	public GameObject goMessageBox;
	/// <summary>
	/// The u lb view text field.
	/// </summary>
	public UILabel uLbViewTextField;

	//ローカル
	private int TextArrayIndex = 0;
	/// <summary>
	/// Together with TextArrayIndex this tracks progress through TextDataArray. Once
	/// ViewTextAnimation_End has run, the index points at the page after the one on screen.
	/// </summary>
	private int TextArrayLength = 0;
	private string[] TextDataArray = new string[0];

	private string TextData;

	private int TextCount = 0;
	private int TextLen = 0;
	/// <summary>
	/// Seconds between typed characters; a page of n characters finishes after n+1 ticks, about
	/// (n+1)*0.04 s.
	/// </summary>
	private float TextIntervalTime = 0.04f;
	//===============================================

	/// <summary>
	/// The t data text animation.
	/// </summary>
	public bool TextAnimeFlg = false;
	/// <summary>
	/// Keeps the animation choice from the last TextView call, because ViewTextAnimation_End clears
	/// TextAnimeFlg and the next page must type again.
	/// </summary>
	private bool TextAnimeFlgTemp = false;

	//===============================================
	//Messageボクスマネージャー Event
	//===============================================
	//SendMessage 登録用
	/// <summary>
	/// The go target.
	/// </summary>
	public GameObject goTarget;
	/// <summary>
	/// The function name.
	/// </summary>
	public string stFunctionName;

	protected virtual void Vi_Awake () {}
	protected virtual void Vi_SetTextViewData () {}
	protected virtual void Vi_TextViewEnd () {}
	protected virtual void Vi_SendMessage_Event () {}
	//===============================================
	//Messageボクスマネージャー Event
	//===============================================
	
	//===============================================
	//Unityエディタ
	//===============================================
	void Awake() {
    	Init_TextData();//テキスト初期化
		Vi_Awake();
	}

	void Reset() {

	}
	//===============================================
	//Unityエディタ
	//===============================================

	//===============================================
	//初期化関数
	//===============================================
	void Init_TextData(string m_text = "") {
		System.Array.Clear(TextDataArray,0,TextDataArray.Length);
		
		// The '@' replacement and the '#' split come from MyCSVLoad; each element of the resulting
		// array is shown as one page.
		TextData = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(m_text ,'@');//＠→to"Enter"
		TextDataArray = MyLibrary_CSVLoad.MyCSVLoad._TextSplit(TextData ,'#');
		TextArrayLength = TextDataArray.Length;
		Set_TextData();
	}
	//===============================================
	//初期化関数
	//===============================================

	//*******************************************************
	/// <summary>
	/// The ui character name.
	/// </summary>
	public UISprite uisCharaName;
	public string[] stCharaName_UISpriteName;
	/// <summary>
	/// キャラネームの設定
	/// </summary>
	/// <param name="r_Index">Index:1～ 0=none</param>
	protected void CharaNameSeting(int r_Index) {
		//0はなし
		if(r_Index == 0){
			// Index 0 hides the name sprite and returns; index n uses
			// stCharaName_UISpriteName[n-1], so 1 picks element 0.
			uisCharaName.enabled = false;
			return;
		}//Index:1～
		uisCharaName.enabled = true;
		uisCharaName.spriteName = stCharaName_UISpriteName[r_Index-1];
	}
	private static Dictionary<string ,int> cj = null;//連想配列
	//*******************************************************

	private void Set_TextData(){
		TextData = TextDataArray[TextArrayIndex];

		//キャラ名「Case」の置き換え
		string[] stTx = MyLibrary_CSVLoad.MyCSVLoad._TextSplit(TextData ,'$');

		// When a page splits on '$' into more than one piece, the first piece picks the speaker
		// and the second becomes the page text. CharaA, CharaB and CharaC give name sprites 1 to
		// 3; anything else leaves the sprite unchanged. Further pieces are dropped.
		if(1 < stTx.Length) {
			TextData = stTx[1];
			switch (stTx[0]) {
			case "CharaA":
				CharaNameSeting(1);
				break;
			case "CharaB":
				CharaNameSeting(2);
				break;
			case "CharaC":
				CharaNameSeting(3);
				break;
			}
		}
				
		TextCount = 0;
		TextLen = TextData.Length;

		uLbViewTextField.text = "";

        //テキストビューの初期化
        Vi_SetTextViewData();
    }

	//*******************************************************
	//テキストビュー
	//*******************************************************
	protected void TextView(string r_stringText, bool PlayTextAnimation,int m_TextArrayIndex = -1) {
		if(m_TextArrayIndex != -1){TextArrayIndex = m_TextArrayIndex;}

		TextAnimeFlgTemp = PlayTextAnimation;
		TextAnimeFlg = PlayTextAnimation;

		Init_TextData(r_stringText);
		if(!TextAnimeFlg) {
			ViewTextAnimation_End();
		} else {
			// Stopping first prevents two copies of the coroutine from running, which would type
			// at double speed when TextView is called mid-animation.
			StopCoroutine ("IE_TextAnimation");
			StartCoroutine ("IE_TextAnimation");
		}
	}

	private void TextView_Repeat() {
		Debug.Log ("TextView_Repeat");

		Set_TextData();
		TextAnimeFlg = TextAnimeFlgTemp;
		if(!TextAnimeFlg) {
			ViewTextAnimation_End();
		} else {
			StartCoroutine ("IE_TextAnimation");
		}
	}

	private IEnumerator IE_TextAnimation() {
		while(TextAnimeFlg) {
			ViewTextAnimation_Play();
			yield return new WaitForSeconds (TextIntervalTime);
		}
	}

	private void ViewTextAnimation_Play() {
		// TextCount is incremented before the check: for "abc" the ticks show "a", "ab" and "abc",
		// and the fourth tick (TextCount 4 > 3) ends the page.
		if(TextLen >= ++TextCount) {
			uLbViewTextField.text = TextData.Substring (0, TextCount);
		}else{
			if(TextAnimeFlg) ViewTextAnimation_End();
		}
	}

	public void ViewTextAnimation_End() {
		TextAnimeFlg = false;
		StopCoroutine("IE_TextAnimation");
		uLbViewTextField.text = TextData;
		TextArrayIndex ++;

        Vi_TextViewEnd ();
	}
	//*******************************************************
	//テキストビュー
	//*******************************************************

	//*******************************************************
	//テキストオン情報
	//*******************************************************
	public void Event_Tap () {
		// Tap order: a tap while typing completes the page, a later tap loads the next page, and
		// after the last page the view hook is reset and the registered message is sent.
		if(TextAnimeFlg) {
			ViewTextAnimation_End();
		} else if(TextArrayIndex < TextArrayLength) {
			TextView_Repeat();
		} else {
			Vi_SetTextViewData();
			SendMessage_Event();
		}
	}
//*******************************************************
//テキストオン情報
//*******************************************************

	//*******************************************************
	//SendMessage 関数
	//*******************************************************
	private void SendMessage_Event() {
		Debug.Log ("SendMessage_Event");
		// Nothing is sent, and Vi_SendMessage_Event is not called, unless both goTarget and
		// stFunctionName are set; Set_SendMessage_Init clears both.
		if(null != goTarget && string.Empty != stFunctionName){
			goTarget.SendMessage(stFunctionName);
	        Vi_SendMessage_Event();
		}
	}
	
	public void Set_SendMessage(GameObject m_goTarget , string m_stFunctionName) {
		goTarget = m_goTarget;
		stFunctionName = m_stFunctionName;
	}
	
	public void Set_SendMessage_Init() {
		goTarget = null;
		stFunctionName = "";
	}

	//*******************************************************
	//SendMessage 関数
	//*******************************************************
}
