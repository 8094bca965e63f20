// Stand-ins for NGUI's UITexture, TweenColor and TweenScale, written for this project: the tweens really run,
// moving a widget's colour or a transform's scale to the target over their duration, in unscaled time as NGUI's do.
using UnityEngine;

/// <summary>
/// Moves a widget's colour or a transform's scale from its present value to the target over
/// duration, in unscaled time; Begin reuses or adds the tween and restarts it.
/// </summary>
public class UITexture : MonoBehaviour {
	public Texture mainTexture;
	public Color color = Color.white;
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	protected float factor;
	protected abstract void Apply(float t);
	protected void Restart(float d) { duration = d; factor = 0; enabled = true; }
	void Update() {
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration) : 1f;
		Apply(factor);
		if (factor >= 1f) enabled = false;
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	Color value {
		get { var w = GetComponent<UITexture>(); if (w) return w.color; var r = GetComponent<Renderer>(); return r ? r.material.color : Color.white; }
		set { var w = GetComponent<UITexture>(); if (w) w.color = value; else { var r = GetComponent<Renderer>(); if (r) r.material.color = value; } }
	}
	protected override void Apply(float t) { value = Color.Lerp(from, to, t); }
	public static TweenColor Begin(GameObject go, float duration, Color color) {
		var tw = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tw.from = tw.value; tw.to = color; tw.Restart(duration);
		if (duration <= 0) tw.Apply(1f);
		return tw;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		var tw = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tw.from = go.transform.localScale; tw.to = scale; tw.Restart(duration);
		if (duration <= 0) tw.Apply(1f);
		return tw;
	}
}
