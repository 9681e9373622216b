// Stand-in for the Unity engine (not the engine): the scene, its frame loop and message calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		/// <summary>FixedUpdate runs once for each fixedDeltaTime that a frame's deltaTime brings due.</summary>
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		internal static float fixedTimeDue;
	}

	/// <summary>
	/// Plays the engine's part: holds the scene's objects and runs its frames. A test or the
	/// example builds GameObjects, then calls Step.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object target, float when)> destroyQueue = new List<(Object, float)>();
		static Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Empties the scene, the physics state, the input and the clock.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects) go.inScene = false;
			objects.Clear();
			destroyQueue.Clear();
			Physics.Reset();
			Input.Reset();
			Time.time = 0;
			Time.deltaTime = Time.fixedDeltaTime = 0.02f;
			Time.fixedTimeDue = 0;
		}

		/// <summary>Takes a GameObject and its children out of the scene: not found, not run, until Instantiate copies it in.</summary>
		public static GameObject KeepAsPrefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) KeepAsPrefab(child.gameObject);
			return go;
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: Start, the fixed steps due, physics and mouse messages, Update, then the destroys that are due.</summary>
		public static void Step()
		{
			Time.time += Time.deltaTime;
			Time.fixedTimeDue += Time.deltaTime;
			List<Behaviour> pending;
			while ((pending = Running().Where(b => !b.started).ToList()).Count > 0)
				foreach (Behaviour b in pending)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			for (; Time.fixedTimeDue >= Time.fixedDeltaTime; Time.fixedTimeDue -= Time.fixedDeltaTime)
				foreach (Behaviour b in Running().Where(b => b.started).ToList()) Call(b, "FixedUpdate", null, false);
			Physics.Step();
			Input.SendMouseMessages();
			foreach (Behaviour b in Running().Where(b => b.started).ToList()) Call(b, "Update", null, false);
			List<(Object target, float when)> due;
			while ((due = destroyQueue.Where(d => d.when <= Time.time).ToList()).Count > 0)
			{
				destroyQueue.RemoveAll(d => d.when <= Time.time);
				foreach (var d in due) DestroyNow(d.target);
			}
			Input.EndFrame();
		}

		static IEnumerable<Behaviour> Running()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>())
				.Where(b => b.enabled && Object.Alive(b)).ToList();
		}

		internal static IEnumerable<Object> Found(Type type)
		{
			if (type == typeof(GameObject)) return objects.Where(g => g.activeInHierarchy);
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => Object.Alive(c) && type.IsInstanceOfType(c)).ToList();
		}

		static void DestroyNow(Object target)
		{
			if (!Object.Alive(target)) return;
			if (target is GameObject go)
			{
				if (go.inScene && go.activeInHierarchy) Notify(go, "OnDisable");
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParentLocal(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (target is Transform t)
			{
				DestroyNow(t.gameObject);
			}
			else if (target is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else target.destroyed = true;
		}

		/// <summary>Sends a state message to an object and its active children.</summary>
		internal static void Notify(GameObject go, string message)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Call(b, message, null, false);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Notify(child.gameObject, message);
		}

		internal static void Send(GameObject go, string message, object value, bool hasValue, bool broadcast)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Call(b, message, value, hasValue);
			if (broadcast)
				foreach (Transform child in go.transform)
					if (child.gameObject.activeSelf) Send(child.gameObject, message, value, hasValue, true);
		}

		/// <summary>
		/// Calls the method of that name found on the most derived class that declares one, whatever
		/// its access, whose parameter takes the value. Like the engine, it logs an error and goes on.
		/// </summary>
		internal static void Call(Behaviour b, string message, object value, bool hasValue)
		{
			if (!Object.Alive(b)) return;
			foreach (MethodInfo m in Methods(b.GetType(), message))
			{
				ParameterInfo[] ps = m.GetParameters();
				bool fits = hasValue
					? ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
					: ps.Length == 0;
				if (!fits) continue;
				try
				{
					m.Invoke(b, hasValue ? new[] { value } : null);
				}
				catch (TargetInvocationException e)
				{
					Debug.Log("Error in " + b.GetType().Name + "." + message + ": " + e.InnerException);
				}
				return;
			}
		}

		static MethodInfo[] Methods(Type type, string message)
		{
			if (messageCache.TryGetValue((type, message), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == message));
			for (Type t = type; t != null; t = t.BaseType)
				if (t.Assembly == typeof(Engine).Assembly)
					list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic)
						.Where(m => m.Name == message));
			return messageCache[(type, message)] = list.ToArray();
		}
	}
}
