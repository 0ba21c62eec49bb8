// Stand-in for iTween (the tween plug-in): MoveTo moves an object's local x or y over the given
// time (at once for 0), then sends oncomplete to oncompletetarget; Stop() ends every tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 mFrom, mTo;
	float mTime, mElapsed;
	string mOnComplete;
	GameObject mTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		Vector3 to = target.transform.localPosition;
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		tween.mFrom = target.transform.localPosition;
		tween.mTo = to;
		tween.mTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.mOnComplete = args["oncomplete"] as string;
		tween.mTarget = args["oncompletetarget"] as GameObject ?? target;
		if (tween.mTime <= 0f) tween.Complete();
	}

	public static void Stop()
	{
		foreach (GameObject go in Engine.LiveObjects())
			foreach (iTween tween in go.GetComponentsInChildren<iTween>(true)) tween.End();
	}

	void Update()
	{
		if (!enabled) return;
		mElapsed += Time.deltaTime;
		if (mElapsed >= mTime) { Complete(); return; }
		// Moves in a straight line in local space; the real iTween eases by default (easeOutExpo)
		// and moves in world space unless islocal is set.
		transform.localPosition = mFrom + (mTo - mFrom) * (mElapsed / mTime);
	}

	void Complete()
	{
		transform.localPosition = mTo;
		End();
		if (!string.IsNullOrEmpty(mOnComplete)) mTarget.SendMessage(mOnComplete);
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}
}
