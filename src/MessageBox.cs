/*
 * Turns MessageBox_Manager into a scene singleton whose Instance is found on first use and cached.
 * TextViewSeting sets the speaker sprite and restarts the text at its first page. TapButtonView
 * shows or hides an inspector-assigned tap button. Vi_Awake and Vi_SetTextViewData reset NameNo to
 * 0; the other two hooks have empty bodies.
 */
using UnityEngine;

public class MessageBox : MessageBox_Manager {
    public static MessageBox Instance{
		get{
			//インスタンスが無い場合は検索する
			if(myInstance == null){
				// The cached reference stays null until this search succeeds, so a scene without a
				// MessageBox searches again on every access.
				myInstance = FindObjectOfType(typeof(MessageBox)) as MessageBox;
			}
			return myInstance;
		}
	}
    private static MessageBox myInstance;


    //カスタムインスペクター
    [SerializeField] private GameObject goTapButton;

    //ローカル

    int NameNo = 0;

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
    //MonoBehaviourイベント
    //===============================================

    /// <summary>
    /// Unityエディタ
    /// </summary>
    protected override void Vi_Awake ()
    {
        // The base Awake has already run Init_TextData, which ends in Vi_SetTextViewData, so
        // NameNo is reset here a second time.
        Vi_SetTextViewData();//テキスト初期化
    }
    //===============================================

    //===============================================
    //初期化関数
    //===============================================
    protected override void Vi_SetTextViewData ()
    {
        NameNo = 0;
    }
    //===============================================
    //初期化関数
    //===============================================

	//===============================================	

    //===============================================
    //TapButtonView表示フラグ
    //===============================================
    public void TapButtonView( bool ViewFlg ) {
        goTapButton.SetActive(ViewFlg);
    }
    //===============================================
    //TapButtonView表示フラグ
    //===============================================


    //===============================================
    //テキスト表示関数
    //===============================================

    /// <summary>
    /// $で挟むと、文字#でCharacter_ Nameオブジェクトのスプライトが切り替わる
    /// </summary>
    public void TextViewSeting(int r_NameNo,string r_stringText, bool r_AnimationFlg) {

        // Index 0 hides the name sprite and n shows sprite n-1; a page that starts with a CharaA,
        // CharaB or CharaC piece can override this in Set_TextData.
        CharaNameSeting( r_NameNo );
        // Passing 0 restarts the text at its first page, whatever page was shown before.
        TextView(r_stringText, r_AnimationFlg, 0);
    }


    //===============================================
    //テキスト表示
    //===============================================
    protected void Vi_TextViewEnd ()
    {

    }
    //===============================================
    //テキスト表示
    //===============================================
    //===============================================
    //テキスト表示関数
    //===============================================
    //===============================================
    protected override void Vi_SendMessage_Event ()
    {

    }
}
