// Stand-in for the Unity engine (not the engine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		/// <summary>Copies the whole hierarchy into the scene; references inside it point at the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map));
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), null, map), i);
				return copy;
			}
			if (value != null && IsSerializableClass(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			// A List<T> field falls through to here and is shared by original and copy, while
			// Unity's Instantiate gives the copy its own list.
			return value;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsArray && !t.IsGenericType;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>Acts at the end of the frame in which the delay runs out.</summary>
		public static void Destroy(Object obj, float delay)
		{
			if (Alive(obj)) Engine.destroyQueue.Add((obj, Time.time + delay));
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static Object FindObjectOfType(Type type) { return Engine.Found(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Found(typeof(T)).Cast<T>().ToArray(); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			Attach(new Transform());
			inScene = true;
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the required components first, and fills unset fields as Unity's serializer would.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			FillDefaults(c, 0);
			return Attach(c);
		}

		static void FillDefaults(object target, int depth)
		{
			// Nesting deeper than depth 5 is left unfilled; Unity's serializer allows a depth of
			// 10.
			if (depth > 5) return;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = f.GetValue(target);
				if (value == null && f.FieldType == typeof(string)) f.SetValue(target, "");
				else if (value == null && f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (IsSerializableClass(f.FieldType))
				{
					if (value == null) f.SetValue(target, value = Activator.CreateInstance(f.FieldType));
					FillDefaults(value, depth + 1);
				}
			}
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => Alive(c) && type.IsInstanceOfType(c));
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>This object's and its active children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			if (activeInHierarchy) Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			found.AddRange(go.components.OfType<T>().Where(c => Alive(c)));
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Collect(child.gameObject, found);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (inScene && wasActive != activeInHierarchy)
				Engine.Notify(this, value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// A message that no component receives is skipped silently; Unity's default
		/// RequireReceiver logs an error.
		/// </summary>
		public void SendMessage(string method) { Engine.Send(this, method, null, false, false); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value, true, false); }
		/// <summary>
		/// options is ignored, so RequireReceiver acts like DontRequireReceiver.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) { SendMessage(method, value); }
		public void BroadcastMessage(string method) { Engine.Send(this, method, null, false, true); }
		public void BroadcastMessage(string method, object value) { Engine.Send(this, method, value, true, true); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { gameObject.BroadcastMessage(method, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// Parent scale is left out: Unity scales localPosition by the parents' scale, while
			// this stub only rotates and offsets it.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Vector3 target)
		{
			if ((target - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(target - position);
		}

		/// <summary>
		/// Only direct children with an exact name match; Unity's Find also takes a slash-separated
		/// path.
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
