// Stand-in for NGUI's tweens: components that move their value each frame (in unscaled time, as NGUI's default).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;

	protected abstract void OnUpdate(float f);

	/// <summary>
	/// The tween always runs once along a straight line and then disables itself; NGUI's tweeners
	/// also offer loop and ping-pong styles, a start delay, an easing curve and onFinished
	/// callbacks.
	/// </summary>
	void Update() {
		factor += duration > 0 ? Time.unscaledDeltaTime / duration : 1;
		if (factor >= 1) {
			OnUpdate(1);
			enabled = false;
			return;
		}
		OnUpdate(factor);
	}

	public void ResetToBeginning() {
		factor = 0;
		OnUpdate(0);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T tw = go.AddMissingComponent<T>();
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

// TweenScale and TweenPosition: a Vector3 of the transform.
public abstract class TweenVector3 : UITweener {
	public Vector3 from, to;

	protected abstract Vector3 value { get; set; }

	protected override void OnUpdate(float f) { value = from + (to - from) * f; }

	protected static T Begin<T>(GameObject go, float duration, Vector3 to) where T : TweenVector3 {
		T tw = Begin<T>(go, duration);
		tw.from = tw.value;
		tw.to = to;
		return tw;
	}
}

public class TweenScale : TweenVector3 {
	protected override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

public class TweenPosition : TweenVector3 {
	protected override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}
