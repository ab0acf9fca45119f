// Stand-in for NGUI's tweens: components that move their value each frame (in unscaled time, as NGUI's default).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1f;
	float factor;

	protected abstract void OnUpdate(float f);

	void Update() {
		factor += duration > 0 ? Time.unscaledDeltaTime / duration : 1;
		if (style == Style.Once && factor >= 1) {
			OnUpdate(1);
			enabled = false;
			return;
		}
		float f = factor % 2;
		OnUpdate(style == Style.PingPong && f > 1 ? 2 - f : f % 1);
	}

	public void ResetToBeginning() {
		factor = 0;
		OnUpdate(0);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T tw = go.AddMissingComponent<T>();
		tw.style = Style.Once;
		tw.duration = duration;
		tw.factor = 0;
		tw.enabled = true;
		return tw;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = go.GetComponent<UIWidget>().alpha;
		tw.to = alpha;
		return tw;
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float f) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}
}
