/*
 * Keeps one full-screen fade at a time. Each call drops the current fade and builds a sprite
 * object under the EffectPanel-tagged object. It then runs a one-shot alpha tween whose finish
 * goes to the Effect_Target component, which holds the receiver, message and destroy flag set
 * here.
 */
using UnityEngine;

/// <summary>
/// フェード演出の管理。EffectPanelタグのオブジェクトの下に全画面スプライトを作り、
/// TweenAlphaの終了でEffect_Target.EndEventを呼ぶ
/// </summary>
public static class Effect_Manager {
	//　フェード時間
	public static float fFadeTime = 0.5f;
	//　再生中の演出
	private static GameObject goEffect;

	/// <summary>
	/// 演出の再生（再生中の演出は消す）
	/// </summary>
	/// <param name="Type">演出種別</param>
	/// <param name="blDestroyFlg">終了時に破棄するか</param>
	/// <param name="TargetObj">終了メッセージの送り先</param>
	/// <param name="stEndEvent">終了メッセージ（空ならなし）</param>
	/// <param name="blColliderFlg">再生中は画面のタップを止めるか</param>
	public static void Effect_Play(EffectType Type, bool blDestroyFlg, GameObject TargetObj, string stEndEvent, bool blColliderFlg) {
		// The old fade is destroyed before it can finish, so only the newest fade's end message is
		// sent.
		Effect_ObjDestroy();

		goEffect = new GameObject("Effect_" + Type.ToString());
		// Needs an active object tagged EffectPanel in the current scene.
		goEffect.transform.parent = GameObject.FindGameObjectWithTag("EffectPanel").transform;

		UISprite uisFade = goEffect.AddComponent<UISprite>();
		uisFade.color = (Type == EffectType.White_IN || Type == EffectType.White_OUT) ? Color.white : Color.black;

		Effect_Target C_Target = goEffect.AddComponent<Effect_Target>();
		C_Target.TargetObj = TargetObj;
		C_Target.stEndEvent = stEndEvent;
		C_Target.blDestroyFlg = blDestroyFlg;
		goEffect.GetComponent<BoxCollider>().enabled = blColliderFlg;

		//　OUTは0→1、INは1→0
		bool blOut = (Type == EffectType.Brack_OUT || Type == EffectType.White_OUT);
		C_Target.TwAlp.from = blOut ? 0f : 1f;
		C_Target.TwAlp.to = blOut ? 1f : 0f;
		// fFadeTime is read on each call, so a change affects only fades started afterwards.
		C_Target.TwAlp.duration = fFadeTime;
		C_Target.TwAlp.style = UITweener.Style.Once;
		C_Target.TwAlp.eventReceiver = goEffect;
		C_Target.TwAlp.callWhenFinished = "EndEvent";
		// ResetToBeginning puts the alpha at from before playing, so a fade-in starts fully
		// opaque.
		C_Target.TwAlp.ResetToBeginning();
		C_Target.TwAlp.Play();
	}

	//　演出の破棄
	public static void Effect_ObjDestroy() {
		if(null != goEffect) {
			Object.Destroy(goEffect);
			goEffect = null;
		}
	}
}
