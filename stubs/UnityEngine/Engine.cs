// Stand-in for the Unity player loop: one public frame loop, the lifecycle called by reflection, destruction at the end
// of the frame, scene loading through the host's loader, Instantiate's cloning and the Resources prefab table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> held;
		static int pendingLevel = -1;
		internal static bool makingAsset;

		public static Action<int> SceneLoader;
		public static event Action BeforeFrame;
		public static event Action OnReset;
		public static bool quit;
		public static List<Exception> Errors = new List<Exception>();

		public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

		public static void Reset()
		{
			foreach (Component c in components) c.destroyed = true;
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); components.Clear(); doomed.Clear(); assets.Clear(); Errors.Clear();
			pendingLevel = -1; quit = false; held = null;
			Application.loadedLevel = -1;
			Time.time = 0f; Time.timeScale = 1f;
			Input.Clear();
			PlayerPrefs.Reload();
			if (OnReset != null) OnReset();
		}

		// the host's prefab table: what Resources.Load(path) carries, for a path or its folder
		public static void Register(string path, Action<GameObject> build) { prefabs[path.ToLowerInvariant()] = build; }

		internal static Object Load(string path)
		{
			Object found;
			if (assets.TryGetValue(path, out found)) return found;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			string key = path.ToLowerInvariant();
			// Unlike Unity's Resources.Load, which gives null when no asset is at the path, this
			// never fails. A path starting with "material" gives a new Material. Any other path
			// gives a GameObject built by the entry for that path or for its nearest registered
			// folder ("a/b/c", then "a/b", then "a"), or a blank one if none is registered.
			if (key.StartsWith("material")) return assets[path] = new Material { name = last };
			Action<GameObject> build = null;
			while (!prefabs.TryGetValue(key, out build) && key.Contains("/")) key = key.Substring(0, key.LastIndexOf('/'));
			makingAsset = true;
			GameObject g = new GameObject(last, true);
			try { if (build != null) build(g); }
			finally { makingAsset = false; }
			assets[path] = g;
			Fill(g.Tree().SelectMany(x => x.parts).ToList(), g);
			return g;
		}

		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			if (BeforeFrame != null) BeforeFrame();
			Component[] list = components.ToArray();
			foreach (Component c in list) if (Runs(c) && !c.started && !Dying(c)) { c.started = true; Call(c, "Start"); }
			foreach (Component c in list)
			{
				if (!Runs(c) || !c.started) continue;
				// FixedUpdate runs once per frame with the frame's own time step, unlike Unity,
				// which runs it on a fixed step, zero or more times a frame.
				Call(c, "FixedUpdate");
				Rigidbody rb = c as Rigidbody;
				if (rb == null || rb.isKinematic) continue;
				// Rigidbodies here move only by their velocity and spin; there is none of the
				// gravity, drag or collision that Unity's physics would add.
				rb.transform.position += rb.velocity * Time.deltaTime;
				if (rb.angularVelocity != Vector3.zero) rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * Mathf.Rad2Deg * Time.deltaTime, rb.angularVelocity.normalized) * rb.transform.rotation;
			}
			foreach (Component c in list) if (Runs(c) && c.started) Call(c, "Update");
			foreach (Component c in list) if (Runs(c) && c.started) Call(c, "LateUpdate");
			foreach (Component c in list) if (Runs(c) && c.started) Call(c, "OnGUI");
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingLevel >= 0) { int n = pendingLevel; pendingLevel = -1; LoadScene(n); }
		}

		// what Destroy has been called on gets no Start
		static bool Dying(Component c)
		{
			return doomed.Any(d => d.Value <= Time.time && (d.Key == c || (d.Key is GameObject && c.transform.IsChildOf(((GameObject)d.Key).transform))));
		}

		static bool Runs(Component c)
		{
			Behaviour b = c as Behaviour;
			return !c.destroyed && c.awoken && (b == null || b.enabled) && c.owner.activeInHierarchy;
		}

		// scenes
		internal static void RequestLoad(int level) { pendingLevel = level; }
		public static void LoadScene(int level)
		{
			foreach (GameObject g in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			doomed.Clear();
			Application.loadedLevel = level;
			Application.loadedLevelName = level.ToString();
			List<Component> scene = held = new List<Component>();
			try
			{
				if (SceneLoader != null) SceneLoader(level);
				Fill(scene, null);
			}
			finally { held = null; }
			foreach (Component c in scene) Wake(c);
		}

		// what a scene file or a prefab would hold: serialized fields still null get the component of that type that the
		// host built, else a blank placeholder of their own named after the field (a placeholder's own fields share them); a
		// placeholder carrying a game script stays inactive until the game turns it on
		static void Fill(List<Component> list, GameObject prefab)
		{
			List<Component> built = list.ToList();
			for (int i = 0; i < list.Count; i++)
			{
				Component c = list[i];
				foreach (FieldInfo f in Fields(c.GetType()).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))))
				{
					if (f.GetValue(c) != null) continue;
					Type t = f.FieldType;
					object value = null;
					if (t == typeof(string)) value = "";
					else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
					else if (t == typeof(GameObject) || t == typeof(Transform)) value = Placeholder(f.Name, prefab);
					else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						value = (i < built.Count ? built : list).FirstOrDefault(x => t.IsInstanceOfType(x) && !x.destroyed);
						if (value == null)
						{
							GameObject g = Placeholder(f.Name, prefab);
							if (t.Assembly != typeof(Engine).Assembly) g.SetActive(false);
							value = g.AddComponent(t);
							if (prefab != null) list.Add((Component)value);
						}
					}
					else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
					{
						Object o = (Object)Activator.CreateInstance(t);
						o.name = f.Name;
						value = o;
					}
					if (value is GameObject && t == typeof(Transform)) value = ((GameObject)value).transform;
					if (value != null) f.SetValue(c, value);
				}
			}
		}

		static GameObject Placeholder(string name, GameObject prefab)
		{
			if (prefab == null) return new GameObject(name);
			GameObject g = new GameObject(name, true);
			g.transform.SetParent(prefab.transform, false);
			return g;
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
		}

		// lifecycle
		internal static void Track(GameObject g) { objects.Add(g); }
		internal static void Added(Component c)
		{
			components.Add(c);
			if (held != null) held.Add(c);
			else if (c.owner.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.destroyed || !c.owner.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.enabledCalled && !c.destroyed && c.owner.activeInHierarchy) { c.enabledCalled = true; Call(c, "OnEnable"); }
		}

		static void Sleep(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable");
		}

		internal static List<Component> Alive(GameObject g) { return g.Tree().Where(x => x.activeInHierarchy).SelectMany(x => x.parts).ToList(); }
		internal static void ActiveChanged(GameObject g, List<Component> before)
		{
			List<Component> now = Alive(g);
			if (held != null) return;
			foreach (Component c in before.Except(now)) Sleep(c);
			foreach (Component c in now.Except(before)) Wake(c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.owner == null || b.owner.asset || !b.awoken || !b.owner.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		// destruction
		internal static GameObject RootOf(Object o)
		{
			GameObject g = o is Component ? ((Component)o).gameObject : (GameObject)o;
			return g.transform.root.gameObject;
		}

		internal static void Destroy(Object o, float t)
		{
			if (o == null) return;
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null || o is Transform) return;
			GameObject g = o as GameObject;
			Component[] dying = g != null ? g.Tree().SelectMany(x => x.parts).ToArray() : new[] { (Component)o };
			foreach (Component c in dying)
			{
				Sleep(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				components.Remove(c);
				c.owner.parts.Remove(c);
			}
			if (g == null) return;
			foreach (GameObject x in g.Tree().ToArray()) { x.destroyed = true; objects.Remove(x); }
			g.transform.SetParent(null, false);
		}

		// Instantiate: the tree with its components, field values copied and references inside the tree pointed at the clones
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) { Object copy = (Object)Activator.CreateInstance(original.GetType()); Copy(original, copy, original.GetType(), new Dictionary<object, object>()); return copy; }
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = held = new List<Component>();
			GameObject root;
			try
			{
				root = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) Copy(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			finally { held = null; }
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (Component c in made) Wake(c);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name, false);
			g.tag = source.tag; g.layer = source.layer; g.selfActive = source.selfActive;
			map[source] = g;
			map[source.transform] = g.transform;
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.parts.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = g;
				g.parts.Add(copy);
				map[c] = copy;
				Added(copy);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static void Copy(object from, object to, Type t, Dictionary<object, object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			// Every instance field is copied, private and [NonSerialized] ones included, whereas
			// Unity's Instantiate copies only serialized fields and leaves the rest at their
			// initial values.
			foreach (FieldInfo f in Fields(t)) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object found;
			if (v == null) return null;
			if (map.TryGetValue(v, out found)) return found;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) copy.Add(Remap(x, map));
				return copy;
			}
			// Instances of other classes are shared by the original and the clone, whereas Unity
			// gives the clone its own copy of a serializable class field.
			return v;
		}

		// calls by name, as Unity calls its messages
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = named.FirstOrDefault(m => m.GetParameters().Length == argc) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[key] = found;
		}

		public static bool Send(Component c, string method, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), method, args.Length);
			if (m == null) return false;
			Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
			return true;
		}

		static void Call(Component c, string method)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = Method(c.GetType(), method, 0);
			if (m != null) Invoke(c, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + m.Name + ")\n" + Top(e.InnerException));
			}
		}

		static string Top(Exception e) { return (e.StackTrace ?? "").Split('\n')[0]; }
	}
}
