// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the game's scripts,
// its classes and the start in example/ call. The host (example/) sends the lifecycle messages and advances Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static Object FindObjectOfType(Type type) => GameObject.live.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		/// <summary>
		/// Destroy acts at once in this stub, detaching the object and removing it from live; Unity
		/// delays the destruction to the end of the current frame.
		/// </summary>
		public static void Destroy(Object o) { if (o is GameObject g) { g.transform.SetParent(null); GameObject.live.Remove(g); } }
		/// <summary>
		/// This stub only checks for null; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order they were made.
		public static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			live.Add(this);
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			// A Graphic requires a CanvasRenderer, as in the engine.
			if (typeof(UI.Graphic).IsAssignableFrom(type) && GetComponent(typeof(CanvasRenderer)) == null) AddComponent(typeof(CanvasRenderer));
			// Unlike Unity, this stub sends a newly added component no Awake or OnEnable.
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Enable();
		}

		void Enable()
		{
			SendMessage("OnEnable");
			foreach (Transform child in transform) if (child.gameObject.activeSelf) child.gameObject.Enable();
		}

		public void SendMessage(string method)
		{
			foreach (var c in components.ToArray())
				if (!(c is Behaviour b) || b.enabled) c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform { public Vector2 anchoredPosition, sizeDelta; }

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);
		/// <summary>
		/// Runs the coroutine to its end at once and ignores what it yields; Unity resumes a
		/// coroutine across frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { while (routine.MoveNext()) { } }
	}

	public class Camera : Behaviour { }
	public class Canvas : Behaviour { }
	public class Material : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class CanvasRenderer : Component
	{
		// color.a is where a fade ends; until then the alpha moves linearly from `from`.
		Color color = Color.white;
		float from, start, span;
		public Color GetColor()
		{
			var c = color;
			if (Time.time < start + span) c.a = from + (color.a - from) * (Time.time - start) / span;
			return c;
		}
		public void SetColor(Color c) { color = c; span = 0; }
		internal void Fade(float alpha, float duration) { from = GetColor().a; color.a = alpha; start = Time.time; span = duration; }
	}

	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
	public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color grey => new Color(.5f, .5f, .5f, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
	}

	public static class Time { public static float time, deltaTime; }
	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
	}
	public static class Application { public static string persistentDataPath = "."; }
}
