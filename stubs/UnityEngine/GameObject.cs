// Stand-in for Unity's GameObject: name, tag, activity, components, messages and the finds over live active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> parts = new List<Component>();
		internal bool asset, keep;
		internal bool selfActive = true;
		Transform myTransform;
		/// <summary>
		/// Any string can be set as the tag in this stub, unlike Unity, whose tag setter reports an
		/// error for a tag that is not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// The layer takes any int here with no check, while Unity accepts only 0 to 31 and logs an
		/// error for other values.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, Engine.makingAsset)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			asset = isAsset;
			myTransform = new Transform();
			myTransform.owner = this;
			parts.Add(myTransform);
			if (!asset) Engine.Track(this);
		}

		public Transform transform { get { return myTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (myTransform.parent == null || myTransform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			List<Component> before = asset ? null : Engine.Alive(this);
			selfActive = value;
			if (!asset) Engine.ActiveChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			parts.Add(c);
			if (!asset) Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type) { return parts.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return parts.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return parts.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in myTransform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in parts.ToArray())
				if (c is MonoBehaviour && !c.destroyed) found |= Engine.Send(c, methodName, value == null ? new object[0] : new[] { value });
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || !g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
				Transform t = g.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--) { t = t.parent; match = t != null && t.name == path[i]; }
				if (match && (!name.StartsWith("/") || t.parent == null)) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that no object carries gives an empty array in this stub, and
		/// FindGameObjectWithTag gives null; Unity throws for a tag that is not defined in the tag
		/// list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
