// Stand-in for NGUI (the UI plug-in): widgets, labels, sprites, sliders, button effects and tweens.
// Not the plug-in: plain components that keep what the scripts set and run tweens over time. A click
// is the OnClick message on the object, as NGUI sends it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIButtonColor : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

/// <summary>Runs in Update while enabled; at the end of a Once tween it turns itself off and sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	bool mForward = true;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (mFactor < 1f) { Sample(); return; }
		if (style == Style.Once)
		{
			mFactor = 1f;
			Sample();
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
			return;
		}
		mFactor -= 1f;
		if (style == Style.PingPong) mForward = !mForward;
		Sample();
	}

	void Sample() { OnUpdate(mForward ? mFactor : 1f - mFactor); }

	public void ResetToBeginning()
	{
		mFactor = 0f;
		mForward = true;
		Sample();
	}

	public void Play() { enabled = true; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}
