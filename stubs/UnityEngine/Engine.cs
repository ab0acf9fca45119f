// Stand-in for the Unity player: the scene registry, assets, frame loop, coroutines, cloning and the text renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public static class Engine {
		public const float FrameStep = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<string> guiTexts = new List<string>(), guiDrawn = new List<string>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static string pendingLevel;
		static bool loading;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterAsset(string path, Object asset) { assets[path.Trim('/')] = asset; }
		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

		public static void LoadScene(string name) {
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.asset && !g.keep) Kill(g);
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			// as Unity loads a scene: every object and field first, then Awake/OnEnable
			loading = true;
			build();
			loading = false;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Refresh(g);
		}

		public static void Frame() {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			// unscaledTime advances by a fixed FrameStep (1/30 s) per call, however much
			// wall-clock time passes, unlike the Unity player, where it follows real time.
			Time.unscaledTime += FrameStep;
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.live).ToList();
			foreach (MonoBehaviour m in live) if (m.live && !m.started) { m.started = true; Call(m, "Start"); }
			// Only Start, Update and OnGUI run each frame here; LateUpdate and FixedUpdate are
			// never called, unlike in Unity. OnGUI is called once per frame rather than once per
			// GUI event as Unity does.
			foreach (MonoBehaviour m in live) if (m.live && m.started) Call(m, "Update");
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done || c.wait is WaitForEndOfFrame || c.wait is Coroutine) continue;
				if (c.wait is WaitForSeconds ? Time.time >= c.until - 1e-4f : c.frame < Time.frameCount) Step(c);
			}
			guiTexts.Clear();
			foreach (MonoBehaviour m in live) if (m.live && m.started) Call(m, "OnGUI");
			guiDrawn = guiTexts.ToList();
			foreach (Coroutine c in routines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			while (doomed.Count > 0) { Object o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
			if (pendingLevel != null) { string n = pendingLevel; pendingLevel = null; LoadScene(n); }
		}

		public static void RunSeconds(float seconds) {
			for (float t = 0; t < seconds - 1e-4f; t += FrameStep) Frame();
		}

		// also calls each stand-in class's static Reset()
		public static void Reset() {
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			foreach (Object a in assets.Values) a.destroyed = true;
			objects.Clear(); doomed.Clear(); routines.Clear(); guiTexts.Clear(); guiDrawn.Clear();
			scenes.Clear(); assets.Clear(); Resources.texts.Clear();
			pendingLevel = null;
			QuitRequested = false;
			foreach (Type t in typeof(Engine).Assembly.GetTypes())
				if (t != typeof(Engine)) t.GetMethod("Reset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(null, null);
			Input.mousePosition = Vector3.zero;
			Cursor.texture = null;
			Application.targetFrameRate = -1;
		}

		// "<path> (x,y) [what it shows]" for each active object in the window under rootPath (or all roots), at its pixel
		// (from the bottom left); then GUI text fields and the cursor
		public static string Render(string rootPath = null) {
			var sb = new StringBuilder();
			IEnumerable<GameObject> roots = rootPath == null ? objects.Where(g => g.transform.parent == null) : new[] { GameObject.Find(rootPath) };
			foreach (GameObject r in roots) {
				if (r == null) return null;
				Draw(r, sb);
			}
			if (rootPath == null) {
				foreach (string t in guiDrawn) sb.AppendLine("GUI.TextField '" + t + "'");
				if (Cursor.texture != null) sb.AppendLine("cursor " + Cursor.texture.name);
			}
			return sb.ToString();
		}
		static void Draw(GameObject g, StringBuilder sb) {
			if (!g.activeInHierarchy) return;
			if (OnScreen(g)) {
				Vector3 p = ScreenPoint(g.transform.position);
				sb.Append(Path(g) + " (" + (int)Math.Round(p.x) + "," + (int)Math.Round(p.y) + ")");
				foreach (Component c in g.components) { string d = c.Describe(); if (d != null) sb.Append(" [" + d + "]"); }
				sb.AppendLine();
			}
			foreach (Transform t in g.transform) Draw(t.gameObject, sb);
		}

		// the scene's camera: orthographic, Unity's default size (5 world units from the centre to the top edge), at the origin
		public const float CameraSize = 5f;
		public static Vector3 ScreenPoint(Vector3 world) {
			float unit = Screen.height / (2 * CameraSize);
			return new Vector3(Screen.width / 2f + world.x * unit, Screen.height / 2f + world.y * unit, 0);
		}
		// in the window (its parent may not be: a scrolled grid)
		public static bool OnScreen(GameObject g) {
			Vector3 p = ScreenPoint(g.transform.position);
			return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		}

		// a message to every active script, as the player sends OnApplicationPause
		public static void SendToAll(string message, object arg) {
			foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList()) Send(g, message, arg);
		}
		static string Path(GameObject g) { Transform p = g.transform.parent; return p == null ? g.name : Path(p.gameObject) + "/" + g.name; }

		internal static IEnumerable<GameObject> Tree(GameObject g) {
			yield return g;
			foreach (Transform t in g.transform) foreach (GameObject c in Tree(t.gameObject)) yield return c;
		}

		// Awake, OnEnable, OnDisable as the objects under g become (in)active
		internal static void Refresh(GameObject g) {
			if (loading) return;
			foreach (Component c in g.components.ToArray()) {
				if (!c.woke && g.activeInHierarchy) { c.woke = true; c.Wake(); }
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				bool on = g.activeInHierarchy && m.enabled;
				if (on && !m.live) { m.live = true; Call(m, "OnEnable"); }
				else if (!on && m.live) { m.live = false; Call(m, "OnDisable"); }
				if (!g.activeInHierarchy) StopAll(m);
			}
			foreach (Transform t in g.transform) Refresh(t.gameObject);
		}

		internal static void Kill(Object o) {
			if (o == null) return;
			if (o is Component c) {
				Retire(c, true);
				Retire(c, false);
				c.gameObject.components.Remove(c);
				return;
			}
			var all = Tree((GameObject)o).ToList();
			foreach (GameObject g in all) foreach (Component k in g.components) Retire(k, true);
			foreach (GameObject g in all) foreach (Component k in g.components) Retire(k, false);
			foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
			((GameObject)o).transform.Detach();
		}
		static void Retire(Component c, bool disable) {
			if (!(c is MonoBehaviour m)) { if (!disable) c.destroyed = true; return; }
			if (disable && m.live) { m.live = false; Call(m, "OnDisable"); }
			if (disable) return;
			StopAll(m);
			if (m.woke) Call(m, "OnDestroy");
			m.destroyed = true;
		}

		// messages: public or private methods, 0 or 1 argument, on the most derived class that has one
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type t, string name) {
			if (methods.TryGetValue((t, name), out MethodInfo mi)) return mi;
			for (Type b = t; b != null && mi == null; b = b.BaseType)
				mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = mi;
		}
		internal static bool Call(MonoBehaviour m, string name, object arg = null) {
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) return false;
			try {
				object r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e) Run(m, e);
			} catch (Exception ex) {
				Debug.LogError(ex.InnerException ?? ex);
			}
			return true;
		}
		internal static bool Send(GameObject g, string name, object arg) {
			bool any = false;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) any |= Call(m, name, arg);
			return any;
		}

		// coroutines
		internal static Coroutine Run(MonoBehaviour m, IEnumerator e) {
			if (!m.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c) {
			try {
				while (c.stack.Count > 0 && !c.done) {
					IEnumerator e = c.stack.Peek();
					if (!e.MoveNext()) { c.stack.Pop(); continue; }
					object y = e.Current;
					if (y is IEnumerator n) { c.stack.Push(n); continue; }
					if (y is Coroutine w && w.done) continue;
					c.wait = y;
					c.frame = Time.frameCount;
					if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
					return;
				}
			} catch (Exception ex) {
				Debug.LogError(ex);
			}
			Stop(c);
		}
		internal static void Stop(Coroutine c) {
			if (c.done) return;
			c.done = true;
			routines.Remove(c);
			foreach (Coroutine w in routines.ToArray()) if (w.wait == c) Step(w);
		}
		internal static void StopAll(MonoBehaviour m) { foreach (Coroutine c in routines.ToArray()) if (c.owner == m) Stop(c); }

		// Instantiate: clone the hierarchy, copy serialized fields, point references inside it at the clones
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = Copy(src, null, map);
			root.name = src.name + "(Clone)";
			root.asset = true;
			root.transform.lp = position ?? src.transform.position;
			root.transform.lr = rotation ?? src.transform.rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			root.asset = false;
			Refresh(root);
			return map[original];
		}
		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(src.name) { self = src.self };
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, s = src.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
			if (parent != null) parent.children.Add(t);
			t._parent = parent;
			foreach (Component c in src.components.Skip(1)) {
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform ch in s.children) Copy(ch.gameObject, t, map);
			return g;
		}
		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}
		static Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();
		static List<FieldInfo> Fields(Type type) {
			if (fields.TryGetValue(type, out List<FieldInfo> list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f =>
					!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType)));
			return fields[type] = list;
		}
		// what Unity serializes and the game's objects hold: objects and plain values
		static bool Serialized(Type t) {
			// Arrays, lists and serializable classes outside UnityEngine fail this test, so a
			// clone keeps its own field initializers for them, whereas Unity's Instantiate copies
			// those fields too.
			return typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Namespace == "UnityEngine";
		}
		static object CopyValue(object v, Dictionary<Object, Object> map) {
			return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
		}
	}
}
