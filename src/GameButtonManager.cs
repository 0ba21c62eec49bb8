/*
 * Handles NGUI clicks on a sprite button. When the click is allowed, it resolves the target
 * through Check_Target, plays an optional UI sound, and sends functionName to the target with an
 * argument chosen from the inherited fields.
 */
using UnityEngine;
using System;

/// <summary>
/// 汎用 ボタンコンポーネント
/// </summary>
[RequireComponent(typeof(UISprite))]
[RequireComponent(typeof(BoxCollider))]
public class GameButtonManager : MainButtonManager {
	[HideInInspector]
	public bool DoNotUseflags = false;

	public string PlaySound = string.Empty;

	void OnClick() {
		// DoNotUseflags lets this button ignore the shared BtnActController.GameButtonFlg gate.
		if(DoNotUseflags || BtnActController.GameButtonFlg) {
			// 対象と関数名がセットされているかをチェック
			// off:nothing
			if(Check_Target(ref TargetObj,ref functionName,ref TargetType) == false) return;	
			// UI Sound Play.
			if(string.Empty != PlaySound){
				GC.C_AudioManager._Play(PlaySound);
			}
			// クリック時にメッセージを送信
			Click_SendMessage();
		}
	}

	// Button Click
	private void Click_SendMessage() {
		if(null != TargetObj) {
			if(ArgumentUseFlg) {
				//引数あり
				if(arrFlg && strArgument != string.Empty) {
					// For example, intArgument 3 with strArgument "Stage" sends the array {"3",
					// "Stage"}. If strArgument is empty, this branch is skipped and intArgument is
					// sent alone.
					string[] arrArgument = new string[2];
					string str = intArgument.ToString();			
					arrArgument =	new string[]{ str, strArgument};
					TargetObj.SendMessage(functionName, arrArgument);
					//Memory crear
					str = null; 
					arrArgument = null;
				}else if(strArgument != string.Empty) {
					Debug.Log("TargetObj="+TargetObj);
					Debug.Log("functionName="+functionName+"  strArgument="+strArgument);
					TargetObj.SendMessage(functionName, strArgument);			
				}else{
					TargetObj.SendMessage(functionName, intArgument);
				}
			}else{
				TargetObj.SendMessage(functionName);
			}
		}
	}	
}
