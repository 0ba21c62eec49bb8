/*
 * Drives a character-selection screen. CharaSelect_Init loads instances and CSV 4, resets its
 * state and applies selection 1. CharaSelect switches to another number, and CharaSelect_OK moves
 * through a two-step confirmation. CharaSelect_DataSet is the shared step: it stores the number in
 * App_MainManager, brightens and raises the chosen character, and dims and stacks the others below
 * it. It also picks the info sprite and CSV text row and moves the arrow. Character numbers are
 * 1-based, while C_AnimationChara and SelectArrowPos are 0-based.
 */
using UnityEngine;

public class CharaSelect_Main : MonoBehaviour
{
    //　パネルのオブジェクト
    [SerializeField]
    GameObject go_MainPanel_GamePlay;

    //　スライド位置変更用の矢印オブジェクト
    [SerializeField]
    GameObject Select_Arrow;
    /// <summary>
    /// Arrow x positions are indexed by character number minus one, so there are slots only for
    /// numbers 1 to 3.
    /// </summary>
    float[] SelectArrowPos = { -206f, 23f, 223f };

    //　キャラセレクト選択カウント
    int NowSelectNo = 1;
    //　キャラセレクトの背景表示のオブジェクト
    [SerializeField]
    Transform Tf_Info;

    //　オブジェクトのナンバー
    [SerializeField]
    UISprite uis_Info;
    [SerializeField]
    Animation am_Info;

    //　画像の表示非表示
    [SerializeField]
    GameObject go_Objs;

    //　最大キャラクター数
    int MaxChara;
    //　表示カラー情報
    byte bColor;
    //　レイヤー番号
    int LayerIndex;
    int LayerCount = 2;

    //　OKポタン
    int ButtonEvCount;

    //　キャラセレクトのテキスト順
    int CSVTextTagIndex;

    /// <summary>
    /// アニメの初期化
    /// </summary>
    public void CharaSelect_Init()
    {
        App_MainManager.Instance.CharaInstance("CharaSelect", 0);
        App_MainManager.Instance.CSVLoad(4);

        // Each init restarts the selection at 1 and the OK sequence at its first case.
        NowSelectNo = 1;
        ButtonEvCount = 0;
        // Read before CharaSelect_DataSet, whose loop runs over this many entries of
        // C_AnimationChara.
        MaxChara = App_MainManager.Instance.C_AnimationChara.Length;

        CharaSelect_DataSet(NowSelectNo);

        // サイドのInfo移動
        Tf_Info.localPosition = new Vector3(1, 1, 1);

        GC.C_AudioManager._Play( "BGM_CharaSelect");
    }

    public void CharaSelect(int No)
    {
        // Picking the current character again does nothing, so the info animation is not
        // restarted.
        if (NowSelectNo == No)
        {

            return;
        }
        // The info animation is stopped, the new data is applied, and then the animation is played
        // again.
        am_Info.Stop();

        CharaSelect_DataSet(No);

        am_Info.Play();

    }

    public void CharaSelect_DataSet(int No)
    {

        NowSelectNo = No;

        App_MainManager.Instance._CharacterNo = No;
        Tf_Info.localPosition = new Vector3(640, 0, 0);

        // Reset on every call so unselected characters get layers counting down from 2, while the
        // selected one gets 3. With three characters and No 2, index 0 gets 2, index 1 gets 3 and
        // index 2 gets 1.
        LayerCount = 2;

        for (int i = 0; i < MaxChara; ++i)
        {
            if (No == i + 1)
            {
                bColor = 255;
                
                LayerIndex = 3;

                //　GamePlaySceneのメインキャラクター（真ん中にあるキャラ）を変更
                GamePlayMain.Instance.CharaFaceChange(GameManager.enumSceneType.CharaSelect, i + 1, 1);
            }
            else
            {
                bColor = 150;
                // Post-decrement: this character takes the current value and the next unselected
                // one gets one less.
                LayerIndex = LayerCount--;

                GamePlayMain.Instance.CharaFaceChange(GameManager.enumSceneType.CharaSelect, i + 1, 2);
            }
            //　パネルの色を変更する
            App_MainManager.Instance.C_AnimationChara[i].c_Spm.set_Color32Brightness(bColor);

            //　レイヤーを指定値に変更する
            App_MainManager.Instance.C_AnimationChara[i].c_Spm.set_Layer(LayerIndex);
        }
        // Only numbers 1 to 3 set a new row; any other value keeps CSVTextTagIndex from the
        // previous call.
        switch (No)
        {
            case 1:
                uis_Info.spriteName = "Select_info_Chara1";
                CSVTextTagIndex= App_MainManager.Instance.CSVTagSearch(0,"CharaA_Start" );
                break;
            case 2:
                uis_Info.spriteName = "Select_info_Chara2";
                CSVTextTagIndex = App_MainManager.Instance.CSVTagSearch(0, "CharaB_Start");
                break;
            case 3:
                uis_Info.spriteName = "Select_info_Chara3";
                CSVTextTagIndex = App_MainManager.Instance.CSVTagSearch(0, "CharaC_Start");
                break;
        }

		// Column 1 of the matched CSV row is the text handed to the message box.
		MessageBox.Instance.TextViewSeting(No, App_MainManager.Instance.Text_LoadCSV[CSVTextTagIndex, 1], true);

        Select_Arrow.transform.localPosition = new Vector3(SelectArrowPos[No-1], -60, 0);
    }

	public void CharaSelect_OK()
	{
		// ButtonEvCount makes OK two-phase: case 0 hides the images, starts the zoom and registers
		// this method with MessageBox, and case 1 starts the white-out into gameplay.
		switch (ButtonEvCount)
		{
            case 0:
                BtnActController.ButtonPushFlag(false);

                //　画像の非表示
                go_Objs.SetActive(false);

                // 選択したキャラを上げる
                GamePlayMain.Instance.CharaFaceChange(GameManager.enumSceneType.CharaSelect, App_MainManager.Instance._CharacterNo, 3);

                App_MainManager.Instance.CharaAnimationEvent(enumAmEv.CharaSelectZoom_Start);

                // Incremented before registering, so the next call to CharaSelect_OK runs case 1.
                ButtonEvCount++;
                MessageBox.Instance.Set_SendMessage(this.gameObject, "CharaSelect_OK");
                break;
			case 1:
                AdsViewSeting.Instance.InitadsView(false, false, false, false, false);
                MessageBox.Instance.Set_SendMessage_Init();
                // The white-out targets go_MainPanel_GamePlay with the method name GameStart_Init.
                Effect_Manager.Effect_Play(EffectType.White_OUT ,false, go_MainPanel_GamePlay, 
                    "GameStart_Init" ,true);
				break;

		}
	}
}
