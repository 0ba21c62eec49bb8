/*
 * Shows or hides two serialized objects; PlayVideo hides both, then asks
 * AdsManager.instance.ctrlShowVideo to play video 0.
 */
using UnityEngine;

public class AdsVideoPopUp : MonoBehaviour
{
    [SerializeField]
    GameObject goCM_A;
    [SerializeField]
    GameObject goCM_B;

    /// <summary>
    /// 動画再生ボタン押下
    /// </summary>
    private void PlayVideo()
    {
		VideoPopUp(false, false);

        AdsManager.instance.ctrlShowVideo(0);

        return;
    }

	/// <summary>
	/// シーンオープン時にコール
	/// </summary>
	public void VideoPopUp(bool b_A, bool b_B)
	{
		goCM_A.SetActive(b_A);
		goCM_B.SetActive(b_B);


	}
}
