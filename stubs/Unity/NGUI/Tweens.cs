// Stand-in for the NGUI 2.x tweens (UITweener, TweenPosition/Scale/Alpha/Color/Rotation/Transform): while enabled they move
// their value over frames by Time.deltaTime; when done they SendMessage callWhenFinished to eventReceiver and call onFinished.
using System;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	[SerializeField] float mFactor;
	[SerializeField] float mDir = 1f;
	[SerializeField] bool mStarted;
	[SerializeField] float mStartTime;

	void Update()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		// Game time only: while Time.timeScale is 0 the delay and the tween stand still, whereas
		// NGUI's tweens by default ignore the time scale and keep running.
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDir;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); else if (mFactor < 0f) mFactor += 1f; }
		else if (style == Style.PingPong) { if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -mDir; } else if (mFactor < 0f) { mFactor = -mFactor; mDir = -mDir; } }
		bool done = style == Style.Once && (mDir > 0f ? mFactor >= 1f - 1e-4f : mFactor <= 1e-4f);
		if (done) mFactor = mDir > 0f ? 1f : 0f;
		Sample(Mathf.Clamp01(mFactor));
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float f)
	{
		switch (method)
		{
			// These curves are quadratic (smoothstep for EaseInOut), but NGUI's own EaseIn,
			// EaseOut and EaseInOut are sine-based, so 0 and 1 match while values in between
			// differ: f = 0.5 gives 0.25 for EaseIn here, about 0.29 in NGUI.
			case Method.EaseIn: f = f * f; break;
			case Method.EaseOut: f = 1f - (1f - f) * (1f - f); break;
			case Method.EaseInOut: f = f * f * (3f - 2f * f); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
			case Method.BounceOut: f = Bounce(f); break;
		}
		OnUpdate(f);
	}

	static float Bounce(float x)
	{
		if (x < 1f / 2.75f) return 7.5625f * x * x;
		if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
		if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
		x -= 2.625f / 2.75f; return 7.5625f * x * x + 0.984375f;
	}

	protected virtual void OnUpdate(float f) { }

	public void Play(bool forward) { mDir = forward ? 1f : -1f; enabled = true; }
	public void Toggle() { mDir = mFactor > 0f ? -mDir : 1f; enabled = true; }

	// Back to the start of the current direction, shown at once; plays again (after the delay) while enabled.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir > 0f ? 0f : 1f;
		Sample(mFactor);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	// Begin for the typed tweens: from the current value to the given one; zero duration sets it at once.
	protected static T Begin<T>(GameObject go, float duration, Action<T> fromTo) where T : UITweener
	{
		T comp = Begin<T>(go, duration);
		fromTo(comp);
		if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
		return comp;
	}

	// The widget on this object (none added when absent).
	protected UIWidget Widget { get { UIWidget[] w = GetComponents<UIWidget>(); return w.Length > 0 ? w[0] : null; } }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f) { position = Vector3.Lerp(from, to, f); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, c => { c.from = c.position; c.to = pos; }); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f) { scale = Vector3.Lerp(from, to, f); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 s) { return Begin<TweenScale>(go, duration, c => { c.from = c.scale; c.to = s; }); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha { get { UIWidget w = Widget; return w != null ? w.alpha : 1f; } set { UIWidget w = Widget; if (w != null) w.alpha = value; } }
	protected override void OnUpdate(float f) { alpha = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float a) { return Begin<TweenAlpha>(go, duration, c => { c.from = c.alpha; c.to = a; }); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	/// <summary>
	/// Only a UIWidget is tinted: without one the colour reads white and a set is dropped, while
	/// NGUI's TweenColor falls back to a light or the renderer's material.
	/// </summary>
	public Color color { get { UIWidget w = Widget; return w != null ? w.color : Color.white; } set { UIWidget w = Widget; if (w != null) w.color = value; } }
	protected override void OnUpdate(float f) { color = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color col) { return Begin<TweenColor>(go, duration, c => { c.from = c.color; c.to = col; }); }
}

// Moves this object between two other transforms' local position, rotation and scale.
public class TweenTransform : UITweener
{
	public Transform from, to;
	protected override void OnUpdate(float f)
	{
		if (from == null || to == null) return;
		transform.localPosition = Vector3.Lerp(from.localPosition, to.localPosition, f);
		transform.localRotation = Quaternion.Slerp(from.localRotation, to.localRotation, f);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
	}
}
