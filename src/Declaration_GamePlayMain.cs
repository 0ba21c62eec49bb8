/*
 * Declares the serialized groups of UI references used by a gameplay scene: the question and four
 * answer labels, the gauge, a small animation-timing record, and arrays for up to four answer
 * buttons. The only logic is C_GageClass._GageDataSet, which clamps a percentage and writes it to
 * the slider and label.
 */
using UnityEngine;
using System;

public class Declaration_GamePlayMain : GameManager
{
    [SerializeField]
    public C_TextClass C_TextField;

    [Serializable]
    public class C_TextClass
    {
        public Animation AmAnswerWaku;
        /// <summary>質問番号</summary>
        public UILabel uLbQuestionNumber;

        public UILabel uLbAnswerTitle_A;
        public UISprite uisBackImg_A;
        public UILabel uLbAnswer_A;

        public UILabel uLbAnswerTitle_B;
        public UISprite uisBackImg_B;
        public UILabel uLbAnswer_B;

        public UILabel uLbAnswerTitle_C;
        public UISprite uisBackImg_C;
        public UILabel uLbAnswer_C;

        public UILabel uLbAnswerTitle_D;
        public UISprite uisBackImg_D;
        public UILabel uLbAnswer_D;
    }

    [SerializeField]
    public C_GageClass C_Gage;

    [Serializable]
    public class C_GageClass
    {
        public UISlider UISlider_GageBar;

        [SerializeField]
        private UILabel uilGageText;

        public TweenColor Twc_MainGaze;
        public UISprite uis_MainGaze;

        public TweenColor Twc_GazeHart;
        public UISprite uis_GazeHart;
        /// <summary> 
        /// ゲージのデータセットとTweenをコールする処理
        /// </summary>
        /// <param name="r_Percentage">変更する値</param>
        public void _GageDataSet(int r_Percentage)
        {
            //　最大値と最小値の比較
            if (r_Percentage < 0)
            {
                // Values are clamped to 0..100, so the slider value below stays within 0..1.
                r_Percentage = 0;
            }
            else if (r_Percentage > 100)
            {
                r_Percentage = 100;
            }

            //　スライダーの値を変更
            if (null != UISlider_GageBar)
                UISlider_GageBar.value = 1.0f - (r_Percentage / 100.0f);
            // Parcent表示を変更
            if (null != uilGageText)
                uilGageText.text = r_Percentage.ToString();

        }

    }
    /// <summary>
    /// This class is not marked Serializable, so QaAnime is built in code rather than filled in
    /// from the Inspector.
    /// </summary>
    public class QaAnimationClass{
        public float sumTimeA;
        public float intervalA = 0.7f;	//Aの画像が次に切り替わるまでの時間.
        public bool AnimeAFlg;

        public int AnswerNo;
    }

    public QaAnimationClass QaAnime = new QaAnimationClass();

    [SerializeField]
    public C_AnswerButtonClass C_AnswerButton;

    [Serializable]
    public class C_AnswerButtonClass
    {
        /// <summary>最大指定数</summary>
        private const int constMAXIndex = 4;

        /// <summary>ボタン群納めて置く親設定</summary>
        public GameObject goAseButtonParent;

        /// <summary>回答ボタンの最大数設定</summary>
        [HideInInspector]
        public int MAXIndex = constMAXIndex;

        /// <summary>ボタンオブジェクト</summary>
        public GameObject[] goAseButtonS = new GameObject[constMAXIndex];
        /// <summary>ボタンマネージャー</summary>
        [HideInInspector]
        public GameButtonManager[] gbmAseButtonS = new GameButtonManager[constMAXIndex];
       /// <summary>
       /// These hidden arrays start with four null entries each and line up index for index with
       /// goAseButtonS.
       /// </summary>
       [HideInInspector]
		public UIWidget[] uiwAseButtonS = new UIWidget[constMAXIndex];
		[HideInInspector]
        public BoxCollider[] bcAseButtonS = new BoxCollider[constMAXIndex];

        [HideInInspector]
        public UIButtonColor[] uibColorAseButtonS = new UIButtonColor[constMAXIndex];
    }
}
