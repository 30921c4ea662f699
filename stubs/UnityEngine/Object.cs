// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour and
// MonoBehaviour. A destroyed object compares equal to null, as in Unity; the lifecycle messages are
// sent by the frame loop in Host.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		internal object Copy() { return MemberwiseClone(); }

		/// <summary>Copies a GameObject and its children into the scene; see Host.Clone.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)Host.Clone((GameObject)(Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Host.Clone((GameObject)(Object)original, position, rotation);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Host.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		string tagName = "Untagged";

		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
		}

		internal GameObject Root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }

		/// <summary>A prefab, or a child of one, is kept out of the scene.</summary>
		internal bool InScene { get { return !destroyed && !Root.prefab; } }

		public string tag { get { return tagName; } set { tagName = value; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool CompareTag(string t) { return tagName == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Host.building || !InScene || was == activeInHierarchy) return;
			if (value) Host.Activate(this);
			else Host.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Host.building && InScene && activeInHierarchy && c is MonoBehaviour mb) Host.Wake(mb);
			return c;
		}

		/// <summary>The first active scene object of that name.</summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.InScene && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(g => g.tagName == tag && g.InScene && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string t) { return gameObject.CompareTag(t); }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>This object first, then its parents.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>This object and its descendants that are active.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform c in t.children) Collect(c, found);
		}

		/// <summary>Called on a member-wise copy made by Instantiate, to unshare what must not be shared.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		internal override void Cloned() { awoken = started = onEnabled = false; }
	}
}
