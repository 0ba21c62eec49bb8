/*
 * Runs the gallery list screen. Game_IAwake caches the sprite, alpha tween and button-scale
 * components of four side buttons, and Game_IStart shows the list for App_MainManager's current
 * character. SetGalleryObject destroys any previous list, instantiates a per-character list prefab
 * under go_ParentObj and restyles the side buttons so the chosen one is highlighted. galleryBtnAct
 * parses a two-digit argument, ignores locked entries, and otherwise stores the character and
 * gallery numbers before moving to SceneGallery.
 */
using UnityEngine;

public class Main_GalleryList : GameManager
{
    private const int MAX_SideButtonCount = 4;

    // 親オブジェクトのTransform
    [SerializeField]
    private GameObject go_ParentObj;

    // Chara1~3のガラリー一覧（パネル数変えてる）
    GameObject goCharaGalleryList;

    // Sideボタン 
    [SerializeField]
    private GameObject[] goSideBtns = new GameObject[MAX_SideButtonCount];
    private UISprite[] uisSideBtns = new UISprite[MAX_SideButtonCount];
    private TweenAlpha[] twAlpha = new TweenAlpha[MAX_SideButtonCount];
    private UIButtonScale[] UIButScale = new UIButtonScale[MAX_SideButtonCount];
    private int iNowScreenCharaNo = 1;

    protected override void Game_IAwake()
    {

        // Components are fetched once here; setSideBtn uses all three for every index, so each
        // serialized button needs them.
        for (int iCount = 0; iCount < MAX_SideButtonCount; iCount++)
        {
            uisSideBtns[iCount] = goSideBtns[iCount].GetComponent<UISprite>();
            twAlpha[iCount] = goSideBtns[iCount].GetComponent<TweenAlpha>();
            UIButScale[iCount] = goSideBtns[iCount].GetComponent<UIButtonScale>();
        }

    }

    //　初期化と諸々の処理
    protected override void Game_IStart()
    {
        Debug.Log("Main_GalleryList Game_IStart");

        // The list opens on the character last stored in App_MainManager, the same value
        // galleryBtnAct writes.
        iNowScreenCharaNo = App_MainManager.Instance._CharacterNo;
        SetGalleryObject(iNowScreenCharaNo);

        GC.C_AudioManager._Play("BGM_GalleryList");
        AdsViewSeting.Instance.InitadsView(false, true, false, true, false);
    }

    protected override void Vi_Init_NextSceneLoad()
    {
        DataReset();
    }

    private void DataReset()
    {
        // Stops running iTween tweens before the list object is destroyed, both on reselection and
        // before the next scene.
        iTween.Stop();

        if (null != goCharaGalleryList)
        {
            Destroy(goCharaGalleryList);
            goCharaGalleryList = null;
        }
    }

    /// <summary>
    ///  Chara別ギャラリーの画像をセット
    /// </summary>
    /// <param name="iBtnNo">キャラ番号</param>
    private void SetGalleryObject(int iBtnNo)
    {
        DataReset();

        // Character 1 loads Gallery/Chara01GalleryList, because format "00" pads to two digits.
        goCharaGalleryList = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Gallery/Chara" + iBtnNo.ToString("00") + "GalleryList", go_ParentObj.transform
            , new Vector3(1, 1, 1), new Vector3(0, 0, 0));

        setSideBtn(iBtnNo);
    }
    /// <summary>
    /// 選ばれたボタン番号&を最新表記しアニメーションONにする処理
    /// </summary>
    /// <param name="BtnNo">ボタン番号</param>
    private void setSideBtn(int BtnNo)
    {
        // Converts the 1-based character number to a button index, so character 1 highlights
        // button 0.
        BtnNo--;
        for (int i = 0; i < MAX_SideButtonCount; i++)
        {
            if (BtnNo != i)
            {
                twAlpha[i].ResetToBeginning();
                twAlpha[i].enabled = false;
                uisSideBtns[i].spriteName = "End_Name" + (i + 1).ToString();
                goSideBtns[i].transform.localScale = new Vector3(1, 1, 1);
                UIButScale[i].enabled = true;
                // Buttons 0 to 2 sit at y 0, -120 and -240, while button 3 sits at -380 instead of
                // -360.
                if (i != 3)
                {
                    goSideBtns[i].transform.localPosition = new Vector3(-213, -120 * i, 0);
                }
                else
                {
                    goSideBtns[i].transform.localPosition = new Vector3(-213, -380, 0);
                }

            }
            else
            {
                // The selected button restarts its alpha tween, switches to the _over sprite,
                // loses hover scaling, and is scaled to 1.1 and shifted 8 units right.
                twAlpha[i].ResetToBeginning();
                twAlpha[i].enabled = true;
                uisSideBtns[i].spriteName = "End_Name" + (i + 1).ToString() + "_over";

                UIButScale[i].enabled = false;
                goSideBtns[i].transform.localScale = new Vector3(1.1f, 1.1f, 1);

                if (i != 3)
                {
                    goSideBtns[i].transform.localPosition = new Vector3(-205, -120 * i, 0);
                }
                else
                {
                    goSideBtns[i].transform.localPosition = new Vector3(-205, -380, 0);
                }
            }
        }
    }
    private void galleryBtnAct(string sCharNo_BtnNo)
    {
        // The first character is the 1-based character number and the second the 1-based gallery
        // number; "23" means character 2, gallery 3, and only single digits are read.
        int iCharNo = int.Parse(sCharNo_BtnNo[0].ToString());
        int iBtnNo = int.Parse(sCharNo_BtnNo[1].ToString());

        string _GalData = App_MainManager.Instance._GalleryCharaData[iCharNo - 1];


        // A '0' in the character's gallery string means locked, so the tap is ignored without a
        // sound.
        if (_GalData[iBtnNo - 1] == '0')
        {
            return;
        }

        GC.C_AudioManager._Play("SE_Button");
        // These are the values Main_Gallery reads in Set_GalleryData after the scene change.
        App_MainManager.Instance._CharacterNo = iCharNo;
        App_MainManager.Instance._GalleryNo = iBtnNo;

        //　画面遷移待機処理
        SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneGallery");
    }
}
