// Stand-in for NGUI's tweens (TweenPosition, TweenAlpha, TweenWidth): once played they move their value from `from` to `to` over `duration` as frames pass, or back, and stop at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	bool forward = true, played;

	protected void Awake () { if (!played) enabled = false; }

	protected void Update ()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		Apply(factor);
		if (factor == (forward ? 1f : 0f)) enabled = false;
	}

	public void Play () { Play(true); }
	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }
	public void Toggle () { Play(factor <= 0f || (factor < 1f && !forward)); }

	void Play (bool forward)
	{
		this.forward = forward;
		played = true;
		enabled = true;
	}

	protected abstract void Apply (float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply (float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Apply (float t) { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = Mathf.Lerp(from, to, t); }
}

public class TweenWidth : UITweener
{
	public int from, to;
	protected override void Apply (float t) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.width = Mathf.RoundToInt(Mathf.Lerp(from, to, t)); }
}
