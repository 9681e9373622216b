// Stand-in for the Unity engine (not the engine): input that the example and tests set, cameras, mouse messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Tab, LeftShift, Alpha1, Alpha2, Alpha3, Q, W, Mouse0, Mouse1
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static GameObject mouseOver;

		public static Vector3 mousePosition;
		public static int touchCount;

		/// <summary>Holds a key from the next frame on; it counts as down for that one frame.</summary>
		public static void Press(KeyCode key)
		{
			if (held.Add(key)) down.Add(key);
		}

		/// <summary>Lets a key go; it counts as up for the next frame.</summary>
		public static void Release(KeyCode key)
		{
			if (held.Remove(key)) up.Add(key);
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
			touchCount = 0;
			mouseOver = null;
		}

		/// <summary>OnMouseEnter and OnMouseExit as the collider under the main camera's ray changes, OnMouseDown on button 0.</summary>
		internal static void SendMouseMessages()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			RaycastHit hit;
			GameObject over = Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, float.MaxValue, ~(1 << 2)) ? hit.collider.gameObject : null;
			if (!ReferenceEquals(over, mouseOver))
			{
				if (mouseOver != null) mouseOver.SendMessage("OnMouseExit");
				if (over != null) over.SendMessage("OnMouseEnter");
				mouseOver = over;
			}
			if (over != null && GetMouseButtonDown(0)) over.SendMessage("OnMouseDown");
		}
	}

	/// <summary>A top-down camera: screen x and y are world x and z from the camera's place.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + p.x, c.y, c.z + p.y), Vector3.down);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(w.x - c.x, w.z - c.z, c.y - w.y);
		}
	}
}
