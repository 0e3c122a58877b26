// Stand-in for the engine's Component, Behaviour and MonoBehaviour: lifecycle messages found by name, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;
		internal bool awoken, enableCalled, started;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

		public Component GetComponent(Type t) { return gameObjectValue.GetComponent(t); }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public Component[] GetComponents(Type t) { return gameObjectValue.GetComponents(t); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObjectValue.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type t) { return gameObjectValue.GetComponentInParent(t); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }

		internal virtual bool isEnabled { get { return true; } }

		// Awake of an object the host builds between frames waits for the next frame, so the
		// host can first set its Inspector fields, as a scene's are set before Awake.
		internal void Activate()
		{
			if (destroyed) return;
			if (!awoken)
			{
				if (!EngineHost.inFrame) { EngineHost.QueueAwake(this); return; }
				awoken = true;
				Call("Awake");
				if (destroyed || !gameObjectValue.activeInHierarchy) return;
			}
			if (isEnabled && !enableCalled)
			{
				enableCalled = true;
				Call("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (enableCalled) { enableCalled = false; Call("OnDisable"); }
			EngineHost.StopCoroutines(this);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
				methods[(type, name)] = m;
				return m;
			}
		}

		// Runs a message method if the script has one; an exception is logged and the loop goes on.
		internal bool Call(string name, object arg = null)
		{
			MethodInfo m = FindMethod(GetType(), name);
			if (m == null) return false;
			object result = EngineHost.Guard(() => m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }));
			// Here a message of any name, Update and Awake included, that returns an IEnumerator
			// starts as a coroutine; Unity does so only for some messages, such as Start.
			if (result is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
			return true;
		}
	}

	public class Behaviour : Component
	{
		private bool enabledValue = true;
		internal override bool isEnabled { get { return enabledValue; } }

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (!gameObjectValue.activeInHierarchy) return;
				if (value) Activate();
				else if (enableCalled) { enableCalled = false; Call("OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
	}
}
