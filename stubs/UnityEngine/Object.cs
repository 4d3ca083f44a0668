// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a tree of GameObjects with components. The scene and
// prefab files are not written, so Find / transform.Find create the named object when it is
// missing and GetComponent adds the component that an object lacks (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		public string name;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.m_Destroyed;
			bool bn = ReferenceEquals(b, null) || b.m_Destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && this == null); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) Engine.s_DestroyQueue.Add(obj); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			RectTransform t = new RectTransform();
			t.m_GameObject = this;
			m_Components.Add(t);
			if (inScene) Engine.s_Roots.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts,
		/// which this stub never does.
		/// </summary>
		public void SetActive(bool value) { m_ActiveSelf = value; }

		public static GameObject Find(string path) { return Engine.FindPath(path); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			// Unity's GetComponent gives null for a missing component, but here any concrete
			// Component type is added and returned; only abstract, interface and non-component
			// types give null.
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
			return AddComponent(type);
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return GetComponent(Engine.TypeByName(type)); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Walk(this, false))
				foreach (Component c in go.m_Components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_GameObject = this;
			m_Components.Add(c);
			// as in the saved scene: a script's serialized arrays are empty, not null
			if (type.Assembly != typeof(Object).Assembly)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public void SendMessage(string method) { Engine.Send(this, method); }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public new string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public void SendMessage(string method) { m_GameObject.SendMessage(method); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			// Unity runs a coroutine up to its first yield at once
			if (Engine.Step(c)) m_Coroutines.Add(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal Coroutine(IEnumerator routine) { m_Stack.Push(routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}
		public Vector3 position
		{
			// Sums local positions only, while Unity also applies the parents' rotation and scale.
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		public int childCount { get { return m_Children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else Engine.s_Roots.Remove(gameObject);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else Engine.s_Roots.Add(gameObject);
			if (worldPositionStays) position = world;
		}
		public Transform Find(string path) { return Engine.FindChild(this, path, true).transform; }
		public Transform FindChild(string path) { return Find(path); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> list = m_Parent != null ? m_Parent.m_Children : null;
			// A root object is not reordered here, while Unity reorders root objects in the scene
			// too.
			if (list == null) return;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void Rotate(Vector3 e) { localEulerAngles = localEulerAngles + e; }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
