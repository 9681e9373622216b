// Stand-in for the Unity engine (not the engine): navigation agent, text, renderers, sound and logging.
using System;

namespace UnityEngine
{
	/// <summary>Walks its object straight to the destination on the ground plane, its y kept.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8;
		Vector3 target;
		bool hasDestination;

		public Vector3 destination
		{
			get { return hasDestination ? target : transform.position; }
			set { target = value; hasDestination = true; }
		}

		public float remainingDistance
		{
			get
			{
				Vector3 d = destination - transform.position;
				return new Vector3(d.x, 0, d.z).magnitude;
			}
		}

		void Update()
		{
			Vector3 p = transform.position;
			Vector3 goal = new Vector3(destination.x, p.y, destination.z);
			// Moves in a straight line at constant speed and ignores acceleration and obstacles,
			// unlike Unity, which paths over the baked NavMesh and accelerates.
			transform.position = Vector3.MoveTowards(p, goal, speed * Time.deltaTime);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class Shader
	{
		public string name;
		/// <summary>
		/// Returns a shader for any name, unlike Unity, which gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string shaderName) { return new Shader { name = shaderName }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
