/*
 * Shows one gallery ending. Game_IStart plays music, loads CSV 4, shows the Home button only when
 * the previous scene was SceneGalleryList, and calls Set_GalleryData. That method uses
 * App_MainManager's character and gallery numbers to build CSV keys and a Resources path. It fills
 * in the title and ending number, sends the text to MessageBox, lights the rank stars and
 * instantiates the image under ParentObj. MessageBox is set to call Button_TopEnd on tap, and
 * Vi_Init_NextSceneLoad destroys the image before leaving.
 */
using UnityEngine;
using MyLibrary;

public class Main_Gallery : GameManager
{
    //　親オブジェクトのTransform
    [SerializeField]
    private GameObject ParentObj;
    //　動的セットオブジェクト
    GameObject goSetImgObj;
    /// <summary>ギャラリーの名称</summary>
    [SerializeField]
    private UILabel uilGalleryTitle;
    /// <summary>エンディング番号  </summary>
    [SerializeField]
    private UILabel uilEndingNo;

    /// <summary>New表示オブジェクト</summary>
    [SerializeField]
    private GameObject goNew;

    /// <summary>ギャラリーのエンディングの星 </summary>
    [SerializeField]
    private GameObject[] goEndingLankStars;

    // Homeポタン
    [SerializeField]
    private GameObject goHomeButton;

    /// <summary>
    ///  キャラクター番号
    /// </summary>
    private int CharacterNo;
    /// <summary>
    /// ギャラリー番号
    /// </summary>
    private int GalleryNo;

    /// <summary>
    /// Number of rank stars lit: it equals the gallery number for characters 1 to 3 and is 6 for
    /// character 4.
    /// </summary>
    private int iRareLank;

    //　保存するデータファイル名
    private string SaveDataPrsName = string.Empty;

    protected override void Game_IAwake()
    {
    }
    //　初期化と諸々の処理
    protected override void Game_IStart()
    {
        GC.C_AudioManager._Play("BGM_GalleryPopUp");
        App_MainManager.Instance.CSVLoad(4);
        //　Homeポタンの制御  アンロックギャラリーリストからのみ表示
        if ("SceneGalleryList" ==AppSceneLoad.OldLoadString)
        {
            goHomeButton.SetActive(true);
        }
        else
        {
            goHomeButton.SetActive(false);
        }

        // Set_GalleryData reads App_MainManager.Instance.Text_LoadCSV, so the CSVLoad call above
        // comes before it.
        Set_GalleryData();
        AdsViewSeting.Instance.InitadsView(false, false, false, true, false);
    }

    protected override void Vi_Init_NextSceneLoad()
    {
        //　生成した画像オブジェクトを消す
        if (null != goSetImgObj)
        {
            // Removes the instantiated ending image before the next scene loads; clearing the
            // field makes a second call skip the Destroy.
            Destroy(goSetImgObj);
            goSetImgObj = null;
        }
    }

    /// <summary>
    /// 　テキストのセットと、ギャラリー画像のセット
    /// </summary>
    private void Set_GalleryData()
    {
        // Indexデータ
        int iNo;
        //　タイトル検索用の名称
        string SetNameNo = string.Empty;
        //　テキスト検索用の名称
        string SetImgName = string.Empty;
        //　設定する画像リソースパス名
        string SetImgRsoPath = string.Empty;

        // Both numbers are set before this scene opens, for example by galleryBtnAct in the list
        // scene.
        CharacterNo = App_MainManager.Instance._CharacterNo;
        GalleryNo = App_MainManager.Instance._GalleryNo;

        switch (CharacterNo)
        {
            case 1:
                SetNameNo = "CharaA_Gallery_Title_" + GalleryNo.ToString();
                SetImgName = "CharaA_Gallery_" + GalleryNo.ToString();
                // For character 2 and gallery 3 this gives Gallery/Gallery_Chara2_EndCG3, because
                // format "0" adds no padding.
                SetImgRsoPath = "Gallery/Gallery_Chara" + CharacterNo.ToString("0") + "_EndCG" + GalleryNo.ToString("0");

                SaveDataPrsName = "Gallery_Chara01";

                iRareLank = GalleryNo;
                break;
            case 2:
                SetNameNo = "CharaB_Gallery_Title_" + GalleryNo.ToString();
                SetImgName = "CharaB_Gallery_" + GalleryNo.ToString();
                SetImgRsoPath = "Gallery/Gallery_Chara" + CharacterNo.ToString("0") + "_EndCG" + GalleryNo.ToString("0");

                SaveDataPrsName = "Gallery_Chara02";

                iRareLank = GalleryNo;
                break;
            case 3:
                SetNameNo = "CharaC_Gallery_Title_" + GalleryNo.ToString();
                SetImgName = "CharaC_Gallery_" + GalleryNo.ToString();
                SetImgRsoPath = "Gallery/Gallery_Chara" + CharacterNo.ToString("0") + "_EndCG" + GalleryNo.ToString("0");

                SaveDataPrsName = "Gallery_Chara03";

                iRareLank = GalleryNo;
                break;
            case 4:
                // Character 4 uses fixed CSV keys that ignore GalleryNo, although the image path
                // still includes it.
                SetNameNo = "ALL_Gallery_Title";
                SetImgName = "ALL_Gallery";
                SetImgRsoPath = "Gallery/Gallery_Chara" + CharacterNo.ToString("0") + "_EndCG" + GalleryNo.ToString("0");

                SaveDataPrsName = "Gallery_Special";
                iRareLank = 6;
                // Reset to 0 after the path is built, so MessageBox receives 0 instead of 4 for
                // this case.
                CharacterNo = 0;
                break;
        }

        //　ギミック文字Noの変えるの処理
        uilEndingNo.text = GalleryNo.ToString("00");

        //　CSVから再検索
        iNo = MyLibrary_CSVLoad.MyCSVLoad._SearchGyou_ReturnIndex(App_MainManager.Instance.Text_LoadCSV, 0, SetNameNo);
        //　再検索でタイトルを反映する
        uilGalleryTitle.text = App_MainManager.Instance.Text_LoadCSV[iNo, 1];

        //　表示テキストを検索する
        iNo = MyLibrary_CSVLoad.MyCSVLoad._SearchGyou_ReturnIndex(App_MainManager.Instance.Text_LoadCSV, 0, SetImgName);


        //　New開放の処理
        goNew.SetActive(false);
        //　新規追加クリアの処理
        if ("SceneLoad" == AppSceneLoad.OldLoadString)
        {
            // The New marker can appear only when arriving from SceneLoad, and then follows
            // _NewEndingView; otherwise it stays hidden.
            goNew.SetActive(App_MainManager.Instance._NewEndingView);
        }
        else if ("SceneGalleryList" == AppSceneLoad.OldLoadString)
        {
        }

        // ダイアログマネージャーセットにコールするオブジェクト名の指定と　トークのセット
        MessageBox.Instance.Set_SendMessage(this.gameObject, "Button_TopEnd");
        // Button_TopEnd was just registered with MessageBox for this object, and the tap button is
        // shown next.
        MessageBox.Instance.TapButtonView(true);

        //　メッセージボックスにテキストを表示する
        MessageBox.Instance.TextViewSeting(CharacterNo, App_MainManager.Instance.Text_LoadCSV[iNo, 1], true);
        // Lights the first iRareLank stars: with gallery 3, stars 0 to 2 are on and the rest are
        // off.
        for (int iCount = 0; iCount < goEndingLankStars.Length; iCount++)
        {
            if (iCount < iRareLank)
                goEndingLankStars[iCount].SetActive(true);
            else
                goEndingLankStars[iCount].SetActive(false);
        }

        //　画像の読み込み
        goSetImgObj = MyLibrary.MyMethod._ObjectInstanceStartRetrun(SetImgRsoPath, ParentObj.transform,new Vector3 (1,1,1),new Vector3 (0,0,0));


    }

    /// <summary>
    /// タップ時のイベントメソッド
    /// </summary>
    public void Button_TopEnd()
    {
		// The exit depends on the previous scene: SceneLoad goes on to SceneResults,
		// SceneGalleryList goes back to the list, and from any other scene a tap does nothing.
		if ("SceneLoad" == AppSceneLoad.OldLoadString)
		{
			SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneResults");
		}
		else if ("SceneGalleryList" == AppSceneLoad.OldLoadString)
		{
			// Writes '2' at the ending's 0-based slot in the save entry chosen in Set_GalleryData.
			// In GalleryBtnCtrl's strings, such a value means unlocked with the heart hidden.
			App_DataManager.Instance._SAVEdate(SaveDataPrsName, GalleryNo - 1, '2');
			SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneGalleryList");
		}
    }
}
