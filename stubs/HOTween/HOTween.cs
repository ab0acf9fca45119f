// Stand-in for HOTween (Holoville): tweens of named float, Vector3, Quaternion and Color properties or fields,
// advanced each frame from a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core {
	public class TweenDelegate {
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween {
	public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseOutExpo }
	/// <summary>
	/// HOTween's LoopType also has Restart and other types. This stub's Loops ignores the type and
	/// plays every second loop backwards, as a yoyo.
	/// </summary>
	public enum LoopType { Yoyo }
	public enum UpdateType { TimeScaleIndependentUpdate }

	public class TweenEvent { }

	public class TweenParms {
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal bool unscaled;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;

		public TweenParms Prop(string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
		public TweenParms Ease(EaseType e) { ease = e; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms Loops(int n, LoopType type) { loops = n; return this; }
		/// <summary>
		/// Any update type makes the tween run on unscaled time here. HOTween runs tweens set to
		/// UpdateType.Update on scaled time.
		/// </summary>
		public TweenParms UpdateType(UpdateType type) { unscaled = true; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback f) { onComplete = f; return this; }
	}

	public class Tweener {
		object target;
		float duration, elapsed;
		internal TweenParms p;
		MemberInfo[] members;
		object[] from, to;

		internal Tweener(object target, float duration, TweenParms p) {
			this.target = target;
			this.duration = duration;
			this.p = p;
			members = new MemberInfo[p.props.Count];
			to = new object[p.props.Count];
			for (int i = 0; i < members.Length; i++) {
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				members[i] = (MemberInfo)target.GetType().GetProperty(p.props[i].Key, f) ?? target.GetType().GetField(p.props[i].Key, f);
				to[i] = p.props[i].Value;
				if (MemberType(members[i]) == typeof(float)) {
					to[i] = Convert.ToSingle(to[i]);
				}
			}
		}

		static Type MemberType(MemberInfo m) { return m is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)m).FieldType; }
		object Get(MemberInfo m) { return m is PropertyInfo pi ? pi.GetValue(target) : ((FieldInfo)m).GetValue(target); }
		void Set(MemberInfo m, object v) { if (m is PropertyInfo pi) pi.SetValue(target, v); else ((FieldInfo)m).SetValue(target, v); }

		internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

		// Advances the tween; false once it has finished.
		internal bool Step() {
			elapsed += p.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = elapsed - p.delay;
			if (t < 0) {
				return true;
			}
			if (from == null) {
				from = new object[members.Length];
				for (int i = 0; i < members.Length; i++) {
					from[i] = Get(members[i]);
				}
			}
			float n = duration > 0 ? t / duration : 1;
			bool done = p.loops >= 0 && n >= p.loops;
			if (done) {
				n = p.loops;
			}
			int k = Math.Max(0, (int)Math.Ceiling(n) - 1);
			float e = Ease(n - k);
			if (k % 2 == 1) {
				e = Ease(1 - (n - k));
			}
			for (int i = 0; i < members.Length; i++) {
				Set(members[i], Lerp(from[i], to[i], e));
			}
			return !done;
		}

		float Ease(float t) {
			switch (p.ease) {
				case EaseType.EaseInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI / 2);
				case EaseType.EaseInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return t * (2 - t);
				case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				default: return t;
			}
		}

		static object Lerp(object a, object b, float t) {
			if (a is float f) return Mathf.Lerp(f, (float)b, t);
			if (a is Vector3 v) return v + ((Vector3)b - v) * t;
			if (a is Color c) return Color.Lerp(c, (Color)b, t);
			Quaternion q = (Quaternion)a, r = (Quaternion)b;
			float s = q.x * r.x + q.y * r.y + q.z * r.z + q.w * r.w < 0 ? -1 : 1;
			Quaternion m = new Quaternion(q.x + (s * r.x - q.x) * t, q.y + (s * r.y - q.y) * t, q.z + (s * r.z - q.z) * t, q.w + (s * r.w - q.w) * t);
			float len = Mathf.Sqrt(m.x * m.x + m.y * m.y + m.z * m.z + m.w * m.w);
			return new Quaternion(m.x / len, m.y / len, m.z / len, m.w / len);
		}

		public void Kill() {
			HOTween.tweens.Remove(this);
		}
	}

	public static class HOTween {
		internal static List<Tweener> tweens = new List<Tweener>();
		static TweenRunner runner;

		internal static void Reset() {
			tweens.Clear();
			runner = null;
		}

		public static Tweener To(object target, float duration, TweenParms p) {
			if (runner == null) {
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			Tweener tw = new Tweener(target, duration, p);
			tweens.Add(tw);
			return tw;
		}

		internal static void Update() {
			foreach (Tweener tw in tweens.ToArray()) {
				if (!tweens.Contains(tw)) {
					continue;
				}
				if (tw.TargetGone) {
					tweens.Remove(tw);
				} else if (!tw.Step()) {
					tweens.Remove(tw);
					if (tw.p.onComplete != null) tw.p.onComplete();
					if (tw.p.onCompleteWParms != null) tw.p.onCompleteWParms(new TweenEvent());
				}
			}
		}
	}

	class TweenRunner : MonoBehaviour {
		void Update() {
			HOTween.Update();
		}
	}
}

public static class HOTweenParmsExtensions {
	// The OnComplete overload with TweenEvent parameters: an extension, so that `OnComplete(delegate { ... })` binds to the plain one.
	public static TweenParms OnComplete(this TweenParms p, TweenDelegate.TweenCallbackWParms f) {
		p.onCompleteWParms = f;
		return p;
	}
}
