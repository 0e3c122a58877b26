// Stand-in for the engine's GameObject: components, tag, active state, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		/// <summary>
		/// Any string is taken as a tag here; Unity throws when a tag not defined in the project is
		/// set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, typeof(Transform)) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			AddComponentQuiet(transformType);
			all.Add(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			if (!value) { foreach (var c in ComponentsInTree()) if (c.gameObject.activeInHierarchy) c.Deactivate(); }
			activeSelfValue = value;
			if (value) ActivateTree();
		}

		internal void ActivateTree()
		{
			foreach (var c in ComponentsInTree()) if (c.gameObject.activeInHierarchy) c.Activate();
		}

		internal List<Component> ComponentsInTree()
		{
			var list = new List<Component>(components);
			foreach (Transform child in transform.children.ToArray()) list.AddRange(child.gameObject.ComponentsInTree());
			return list;
		}

		internal Component AddComponentQuiet(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObjectValue = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type t)
		{
			Component c = AddComponentQuiet(t);
			if (activeInHierarchy) c.Activate();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void RemoveComponent(Component c)
		{
			if (activeInHierarchy) c.Deactivate();
			c.Call("OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			bool was = activeInHierarchy;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (var c in components.ToArray())
			{
				if (was) c.Deactivate();
				if (c.awoken) c.Call("OnDestroy");
				c.destroyed = true;
			}
			destroyed = true;
			transform.SetParent(null);
			all.Remove(this);
		}

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type t) { return ComponentsInTree().FirstOrDefault(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsInTree().Where(c => includeInactive || c.gameObject.activeInHierarchy).OfType<T>().ToArray(); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && c.Call(methodName, value)) found = true;
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static IEnumerable<GameObject> Active { get { return all.ToArray().Where(g => g.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in Active.Where(g => g.name == path[0]))
			{
				if (path.Length == 1) return g;
				if (g.transform.parent != null) continue;
				Transform t = g.transform.Find(string.Join("/", path.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag just finds nothing here and gives null; Unity throws for a tag not
		/// defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Active.FirstOrDefault(g => g.tag == tag); }
	}
}
