/*
 * Runs the quiz scene. Start opens character selection, and after its white fade GameStart_Init
 * shows the answer buttons, wires them, resets the gauge to 0 and shows question 1. Question
 * texts, answer texts and answer points come from the shared CSV table, looked up by tags built
 * from the character and question number. When no tag exists for the next question, GameEnd picks
 * one of six endings from the gauge and saves it as unlocked if it is new. It then fades white to
 * the SceneLoad scene.
 */
using UnityEngine;

/// <summary>
/// ゲームプレイシーンのメイン（MainPanel）。キャラセレクトの後、質問に答えて好感度ゲージを動かし、
/// 最後の質問の後にゲージからエンディングを決めて解放する
/// </summary>
public class GamePlayMain : Declaration_GamePlayMain
{
    //　シングルトン
    private static GamePlayMain myInstance;
    public static GamePlayMain Instance
    {
        get
        {
            // Falls back to a scene search only when the property is read before Game_IAwake has
            // set the instance.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GamePlayMain)) as GamePlayMain;
            }
            return myInstance;
        }
    }

    //　キャラセレクト
    [SerializeField]
    private CharaSelect_Main C_CharaSelect;

    /// <summary>エンディング数</summary>
    private const int MaxEnding = 6;
    /// <summary>回答の記号（テキストのタグ）</summary>
    private const string AnswerMark = "ABCD";

    //　質問番号（1～）
    private int iQuestionNo;
    //　好感度（0～100）
    private int iLoveGage;

    protected override void Game_IAwake()
    {
        myInstance = this;
        GamePlayFlg = false;
        // The buttons stay hidden until GameStart_Init has wired them to AnswerSelect.
        C_AnswerButton.goAseButtonParent.SetActive(false);
    }

    protected override void Game_IStart()
    {
        C_CharaSelect.CharaSelect_Init();
    }

    /// <summary>
    /// ゲーム開始（キャラセレクト後の白フェード終了時に呼ばれる）
    /// </summary>
    private void GameStart_Init()
    {
        Effect_Manager.Effect_Play(EffectType.White_IN, true, gameObject, "FadeIn_End", true);
        C_CharaSelect.gameObject.SetActive(false);
        C_AnswerButton.goAseButtonParent.SetActive(true);
        GamePlayFlg = true;

        //　回答ボタンの送信先を設定
        for (int i = 0; i < C_AnswerButton.MAXIndex; i++)
        {
            // Button i calls AnswerSelect(i) by name. AnswerSelect reads AnswerMark[i], so only
            // indices 0 to 3 map to an answer.
            C_AnswerButton.gbmAseButtonS[i] = C_AnswerButton.goAseButtonS[i].GetComponent<GameButtonManager>();
            C_AnswerButton.gbmAseButtonS[i].TargetObj = gameObject;
            C_AnswerButton.gbmAseButtonS[i].functionName = "AnswerSelect";
            C_AnswerButton.gbmAseButtonS[i].ArgumentUseFlg = true;
            C_AnswerButton.gbmAseButtonS[i].intArgument = i;
        }

        GC.C_AudioManager._Play("BGM_GamePlay");
        iLoveGage = 0;
        C_Gage._GageDataSet(iLoveGage);
        iQuestionNo = 1;
        QuestionSet();
    }

    //　質問のタグ　例）CharaB_Q3
    private string QuestionTag()
    {
        // The 1-based character number picks a letter from "ABC". For example, character 2 on
        // question 3 gives CharaB_Q3, and numbers outside 1 to 3 throw.
        return "Chara" + "ABC"[App_MainManager.Instance._CharacterNo - 1] + "_Q" + iQuestionNo.ToString();
    }

    //　質問と回答の表示
    private void QuestionSet()
    {
        App_MainManager AppMain = App_MainManager.Instance;
        UILabel[] uLbAnswers = { C_TextField.uLbAnswer_A, C_TextField.uLbAnswer_B, C_TextField.uLbAnswer_C, C_TextField.uLbAnswer_D };

        C_TextField.uLbQuestionNumber.text = iQuestionNo.ToString();
        for (int i = 0; i < uLbAnswers.Length; i++)
        {
            // Answer rows are tagged with the question tag plus _A to _D, and column 1 holds the
            // text shown.
            uLbAnswers[i].text = AppMain.Text_LoadCSV[AppMain.CSVTagSearch(0, QuestionTag() + "_" + AnswerMark[i]), 1];
        }
        C_TextField.AmAnswerWaku.Play();
        MessageBox.Instance.TextViewSeting(AppMain._CharacterNo, AppMain.Text_LoadCSV[AppMain.CSVTagSearch(0, QuestionTag()), 1], true);
    }

    /// <summary>
    /// 回答ボタン（0～3）：ゲージを回答の点数だけ動かし、次の質問へ
    /// </summary>
    private void AnswerSelect(int iAnswer)
    {
        App_MainManager AppMain = App_MainManager.Instance;
        // Column 2 of the answer row holds the points, parsed as an int. For example, a gauge of
        // 95 plus 10 clamps to 100.
        int iPoint = int.Parse(AppMain.Text_LoadCSV[AppMain.CSVTagSearch(0, QuestionTag() + "_" + AnswerMark[iAnswer]), 2]);
        iLoveGage = Mathf.Clamp(iLoveGage + iPoint, 0, 100);
        C_Gage._GageDataSet(iLoveGage);

        // The number is advanced first, so the search checks whether the next question's tag
        // exists, and -1 ends the quiz.
        iQuestionNo++;
        if (AppMain.CSVTagSearch(0, QuestionTag()) != -1)
        {
            QuestionSet();
            return;
        }
        GameEnd();
    }

    //　エンディングの決定と解放
    private void GameEnd()
    {
        App_MainManager AppMain = App_MainManager.Instance;
        GamePlayFlg = false;

        // ゲージを6段階に分ける（0～16:1 … 85～100:6）
        AppMain._GalleryNo = iLoveGage * MaxEnding / 101 + 1;
        AppMain._LoveGagePercentage = iLoveGage;
        // A '0' at the ending's index in this character's gallery string marks it as not yet
        // unlocked. The save key is zero-padded, for example Gallery_Chara02.
        AppMain._NewEndingView = AppMain._GalleryCharaData[AppMain._CharacterNo - 1][AppMain._GalleryNo - 1] == '0';
        if (AppMain._NewEndingView)
        {
            App_DataManager.Instance._SAVEdate("Gallery_Chara" + AppMain._CharacterNo.ToString("00"), AppMain._GalleryNo - 1, '1');
        }

        SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneLoad");
    }
}
