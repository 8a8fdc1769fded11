// Stand-in for the Unity engine (UnityEngine.dll): objects, components and their lifecycle, only
// as far as the game's scripts use them. Not Unity's code; no renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>As in Unity, the object lives on until the end of the frame.</summary>
		public static void Destroy(Object o) { Host.Doomed.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			if (o is Component component) {
				if (component is MonoBehaviour behaviour)
					behaviour.Deactivate();
				component.gameObject.components.Remove(component);
			}
			if (o is GameObject gameObject) {
				foreach (GameObject g in gameObject.Tree().ToList()) {
					foreach (MonoBehaviour b in g.behaviours)
						b.Deactivate();
					foreach (Component c in g.components)
						c.destroyed = true;
					Host.Behaviours.RemoveAll(b => b.gameObject == g);
					g.destroyed = true;
				}
				(gameObject.transform.parent?.children ?? Host.Roots).Remove(gameObject.transform);
			}
			o.destroyed = true;
		}

		/// <summary>
		/// A component passed here throws on the cast, unlike Unity, which keeps the component's
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

		/// <summary>Deep copy of a GameObject with its children and components, named "NAME(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, unlike Unity, where Instantiate copies any
			// Object, a component included.
			GameObject source = (GameObject)original;
			GameObject copy = source.Copy(null);
			copy.name = source.name + "(Clone)";
			copy.SetActive(source.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Host.Roots.Add(transform);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal List<MonoBehaviour> behaviours { get { return components.OfType<MonoBehaviour>().ToList(); } }

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				foreach (MonoBehaviour b in Tree().SelectMany(g => g.behaviours).ToList())
					if (value) b.Activate(); else b.Deactivate();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			component.destroyed = false;
			components.Add(component);
			if (component is MonoBehaviour b) {
				b.awoken = b.isEnabled = b.started = false;
				Host.Behaviours.Add(b);
				b.Activate();
			}
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = parent != null && activeSelf;
			copy.transform.parent = parent;
			copy.transform.localScale = transform.localScale;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components.Skip(1))
				copy.Attach(c.Clone());
			foreach (Transform child in transform)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>The object's own component first, then its children's, as Unity.</summary>
		public T GetComponentInChildren<T>() { return Tree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault(); }

		/// <summary>Calls the method on every script of the object, with the value where it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script handles is dropped silently here, unlike Unity, whose
			// default SendMessage logs an error for a missing receiver.
			foreach (MonoBehaviour b in behaviours)
				b.Call(methodName, value);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			return Host.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return _parent; }
			set {
				if (value == _parent)
					return;
				Vector3 world = position;
				(_parent?.children ?? Host.Roots).Remove(this);
				_parent = value;
				(_parent?.children ?? Host.Roots).Add(this);
				position = world;
			}
		}

		/// <summary>The world position: the parents' positions plus the local one; scale and rotation aside.</summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Compares the name against direct children only, so a name with '/' is not taken as a
		/// path, unlike Unity.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(t => t.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, isEnabled, started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.Coroutines.Add((this, routine));
		}

		internal void Activate()
		{
			if (Host.Loading || !this || !gameObject.activeInHierarchy)
				return;
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			if (!isEnabled) {
				isEnabled = true;
				Call("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (isEnabled) {
				isEnabled = false;
				Call("OnDisable");
			}
		}

		/// <summary>Calls a method found by name, private ones included; a destroyed script gets no calls.</summary>
		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (this && method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { value } : null, null);
		}
	}
}
