/*
 * Opens sharing and store links. The short-URL and review calls open the configured Android URLs
 * as they are, while call_Line_URL and call_Twitter_URL build an escaped message for the LINE or
 * Twitter link. Instance finds the scene's SocialManager on first use, and Awake registers itself
 * only if no instance is set yet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour {

	public string Android_URL;
	public string iOS_URL;
	
	public string Android_ShortTwitterURL = "";
	public string Android_ShortLINEURL = "";
	public string iOS_ShortTwitterURL = "";
	public string iOS_ShortLINEURL = "";
	

    //ボタンを押してツイート、またはLINEする際に付け加える文言
	public List<string> PushText = new List<string>{string.Empty};
	public List<string> TwitterPic = new List<string>{string.Empty};
	
	string stTwitter_URL = "https://twitter.com/intent/tweet?text=";
	string stLINE_URL = "http://line.naver.jp/R/msg/text/?";

	static SocialManager myInstance;

	public static SocialManager Instance{
		get{
            if (myInstance == null) {
                myInstance = FindObjectOfType(typeof(SocialManager)) as SocialManager;
			}
			return myInstance;
		}
	}
	
	void Awake() {
		if(myInstance == null) {
			myInstance = this;
		}
	}
	
	public void call_Line_ShortURL () {
		Application.OpenURL(Android_ShortLINEURL);
	}
	public void call_Line_URL (int Index,string PlusText = "") {
        // Index is 1-based: Index 1 with PlusText "hi" gives PushText[0] + " hi " + TwitterPic[0]
        // + " [Android]" + Android_URL. Both lists start with one empty entry, so only Index 1 is
        // valid until more entries are added.
        string stContent = PushText[Index-1] + " " + PlusText +" "+ TwitterPic[Index-1] + " [Android]" + Android_URL;
        Application.OpenURL(stLINE_URL + WWW.EscapeURL(stContent));
	}
	
	public void call_Twitter_ShortURL () {
		Application.OpenURL(Android_ShortTwitterURL);
	}
	public void call_Twitter_URL (int Index,string PlusText = "") {
		string stURL =  PushText[Index-1] + " " + PlusText +" "+ TwitterPic[Index-1] + " [Android]" + Android_URL;
		Application.OpenURL (stTwitter_URL + WWW.EscapeURL (stURL));
	}

    //ボタンを押されたらアプリのレビューを促成
	public void call_ReviewURL () {
		Application.OpenURL (Android_URL);
	}
}
