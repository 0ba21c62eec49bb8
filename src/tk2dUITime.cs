/*
 * Supplies a frame time that ignores Time.timeScale. Init seeds the clock, and each Update call
 * recomputes deltaTime for readers such as tk2dUISpriteAnimator.
 */
using UnityEngine;

public static class tk2dUITime
{
	public static float deltaTime { 
		get {
			return _deltaTime;
		}
	}
	
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update() {
		var realTime = Time.realtimeSinceStartup;
		// When paused or nearly paused, it measures the real-time gap instead, capped at 1/15 s.
		if (Time.timeScale < 0.001f) {
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(realTime - lastRealTime));
		}
		else {
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = realTime;
	}

	
	static double lastRealTime;
	
	static float _deltaTime = 1.0f / 60.0f;
}
