/*
 * Plays sounds by name through two AudioSource components that Awake adds to this object. Names
 * starting with BGM_ replace the looping background track, and all other names play once on the
 * effect source.
 */
using UnityEngine;

/// <summary>
/// サウンド管理（AppManagerオブジェクトにアタッチ）
/// BGM_で始まる音はループでBGMを差し替え、それ以外は一回だけ再生する
/// </summary>
public class AudioManager : MonoBehaviour {
	private AudioSource asBGM;
	private AudioSource asSE;

	void Awake() {
		GC.C_AudioManager = this;
		// Awake must run before any _Play or _Stop call, because both sources are created only
		// here.
		asBGM = gameObject.AddComponent<AudioSource>();
		asBGM.loop = true;
		asSE = gameObject.AddComponent<AudioSource>();
	}

	//　再生
	public void _Play(string stSoundName) {
		AudioClip Clip = MyLibrary.MyMethod._AudioClipLoadRetrun(stSoundName);
		if(stSoundName.StartsWith("BGM_")) {
			asBGM.Stop();
			asBGM.clip = Clip;
			asBGM.Play();
		} else {
			// PlayOneShot does not set asSE.clip, so several effects can sound at once.
			asSE.PlayOneShot(Clip);
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	/// <param name="SoundType">BGM・SE</param>
	/// <param name="blClipClear">クリップも外すか</param>
	public void _Stop(enumSoundType SoundType, bool blClipClear) {
		AudioSource asTarget = (SoundType == enumSoundType.BGM) ? asBGM : asSE;
		asTarget.Stop();
		if(blClipClear) asTarget.clip = null;
	}

	//　再生時間の取得
	public float _ReturnSoundLength(string stSoundName) {
		AudioClip Clip = MyLibrary.MyMethod._AudioClipLoadRetrun(stSoundName);
		// A name that loads no clip gives 0 seconds.
		return (null == Clip) ? 0f : Clip.length;
	}
}
