// Stand-in for Unity's built-in components and assets: Collider, BoxCollider, ParticleSystem, AudioClip, TextAsset, Texture2D.
using System.Linq;
namespace UnityEngine {
	public class Collider : Behaviour {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds {
			get {
				// Rotation is ignored in this stub, since the extent is only size scaled by
				// lossyScale; Unity's bounds is the world-aligned box around the rotated collider.
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	// plays for duration seconds (scaled time) unless it loops
	public class ParticleSystem : Component {
		public float emissionRate = 10f, duration = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		float started;
		public bool isPlaying { get { return playing && (loop || Time.time - started < duration); } }
		internal override void Wake() { if (playOnAwake) Play(); }
		public void Play(bool withChildren = true) {
			playing = true;
			started = Time.time;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
		}
		public void Stop(bool withChildren = true) {
			playing = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
		}
		public bool IsAlive(bool withChildren = true) {
			return isPlaying || withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.isPlaying);
		}
		internal override string Describe() { return isPlaying ? "particles playing" : null; }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class Texture2D : Object { }

	public class TextAsset : Object {
		public string text;
		public override string ToString() { return text; }
	}
}
