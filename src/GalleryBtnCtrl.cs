/*
 * On Start, reads this character's gallery string from App_MainManager and sets each lock and
 * heart object from it, then enables the position tween.
 */
using UnityEngine;

public class GalleryBtnCtrl : MonoBehaviour
{

	[SerializeField]
	int GalleryCharaNo;
    [SerializeField]
    TweenPosition TwPos;

	[SerializeField]
	GameObject[] goLockBtns;
	[SerializeField]
	GameObject[] goHart;


	void Start()
	{
		LockBtnSet(App_MainManager.Instance._GalleryCharaData[GalleryCharaNo -1]);

        TwPos.enabled = true;
	}

    /// <summary>
    /// 解放ボタンセッティング
    /// </summary>
    /// <param name="s_GalleryData">ギャラリーの解放データ</param>
    private void LockBtnSet(string s_GalleryData)
	{
		// Each character is one slot: '0' keeps it locked, '1' unlocks it and shows the heart, and
		// any other value unlocks it with the heart hidden. GalleryCharaNo is 1-based.
		for (int i = 0; i < s_GalleryData.Length; i++)
		{
			//　ロック解除判断
			if (s_GalleryData[i] != '0')
			{
				//　ロックを非アクティブ
				goLockBtns[i].SetActive(false);
				//　ハートを制御
				if (s_GalleryData[i] == '1') goHart[i].SetActive(true);
				else goHart[i].SetActive(false);
			}
			// ロックのまま
			else
			{
				//　ロックをアクティブ
				goLockBtns[i].SetActive(true);
                goHart[i].SetActive(false);
            }
		}
	}
}
