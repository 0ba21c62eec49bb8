/*
 * A Zucks banner that persists across scene loads but does not show itself at Start; it hides when
 * destroyed, so showing it is left to other code.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner
{
    public ZucksAdStartShowRelativeBanner()
    {
    }

    private void Awake()
    {
        //　画面が変わっても破棄されないように
        DontDestroyOnLoad(this);
    }

    //　処理開始
    void Start()
    {
    }

    //　処理破棄
    void OnDestroy()
    {
        Hide();
    }

}
