/*
 * Relays the end of an alpha tween: EndEvent sends stEndEvent to TargetObj whenever a message name
 * is set, and calls Effect_Manager.Effect_ObjDestroy whenever blDestroyFlg is true. With no
 * message name and blDestroyFlg false it does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(TweenAlpha))]
public class Effect_Target : MonoBehaviour {
	public GameObject TargetObj;//送る先
	public string stEndEvent;//EndEvent後に投げるメッセージ
	public TweenAlpha TwAlp;
	public bool blDestroyFlg = true;

	void Awake() {
		set_Tween();
	}

	void set_Tween() {
		// An inspector-assigned TweenAlpha is kept; GetComponent runs only when none is set.
		if(null == TwAlp) {
			TwAlp = GetComponent<TweenAlpha>();
		}
	}

	public void EndEvent() {
		if(blDestroyFlg && stEndEvent.Length!=0) {
			if(null == TargetObj) Debug.LogError("Not TargetObj");
			TargetObj.SendMessage(stEndEvent);
			Effect_Manager.Effect_ObjDestroy();
		}else if( !blDestroyFlg && stEndEvent.Length!=0) {
			if(null == TargetObj) Debug.LogError("Not TargetObj");
			TargetObj.SendMessage(stEndEvent);
		}else if(blDestroyFlg) {
			Effect_Manager.Effect_ObjDestroy();
		}
	}
}
