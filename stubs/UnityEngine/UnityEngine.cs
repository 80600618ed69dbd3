// A plain stand-in for the Unity engine, which can't be had here: it is not Unity.
// It holds only the members that the game's scripts call, doing their plain work
// in memory, and the few with which a host runs frames (Application.RunFrame).
// The screen is standard output: GUI labels and Debug.Log each write one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			if (original is Component c)
				return clone(c.gameObject).components[c.gameObject.components.IndexOf(c)];
			return clone((GameObject) original);
		}

		static GameObject clone(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components.Skip(1)) {
				Component cc = (Component) c.MemberwiseClone();
				cc.gameObject = copy;
				if (cc is MonoBehaviour b) b.started = false;
				copy.components.Add(cc);
			}
			foreach (Transform child in original.transform.children)
				clone(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject go = (GameObject) obj;
			go.transform.parent = null;
			foreach (Transform child in go.transform.children.ToList())
				DestroyImmediate(child.gameObject);
			GameObject.all.Remove(go);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool active = true;
		public string tag = "Untagged";
		public Transform transform { get { return (Transform) components[0]; } }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			all.Add(this);
		}

		public static GameObject Find(string name) { return all.Find(go => go.name == name && go.active); }

		/// <summary>
		/// Inactive objects are returned too, and a tag no object has gives an empty array. Unity
		/// returns only active objects and throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(go => go.tag == tag).ToArray(); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		/// <summary>
		/// includeInactive is ignored, so components on inactive children are always included.
		/// Unity leaves them out when it is false.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type, includeInactive))).ToArray();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		/// <summary>
		/// Only the parents' positions are added, so a parent's rotation and scale don't move the
		/// child as they would in Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Angles are only added, with no wrap into 0 to 360 and no turn about local axes, unlike
		/// Unity's Rotate.
		/// </summary>
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = (float) Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Collider : Component { public bool isTrigger; }
	public class BoxCollider : Collider { public Vector3 center, size; }
	public class SphereCollider : Collider { public Vector3 center; public float radius; }

	public class AudioClip : Object { }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public float maxDistance;
		public AudioRolloffMode rolloffMode;
		public void Play() { isPlaying = true; }
	}

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class GUI { public static void Label(Rect position, string text, GUIStyle style) { Console.WriteLine(text); } }

	public static class GUILayout { public static void Label(string text, GUIStyle style) { Console.WriteLine(text); } }

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public bool wordWrap;
	}

	public class GUIStyleState { public Color textColor; }

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public enum TextAnchor { MiddleCenter }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen { public static int width = 1024; }

	public class Font : Object { }
	public class GUIText : Behaviour { }
	public class Texture2D : Object { }

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	/// <summary>
	/// A fixed 0.02 for every frame, where Unity measures each frame's time.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }

	public static class Mathf { public static float Max(float a, float b) { return Math.Max(a, b); } }

	public enum KeyCode { Space, R, Escape }

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application
	{
		// the host's part: what builds scene N, and whether Quit was asked for
		public static Action<int> sceneBuilder;
		public static bool quitRequested;
		static int levelToLoad = -1;

		public static void LoadLevel(int index) { levelToLoad = index; }

		public static void Quit() { quitRequested = true; }

		// the host's part: one frame of Unity's player loop, with the keys pressed in it
		public static void RunFrame(params KeyCode[] keys)
		{
			Input.keysDown = keys;
			List<MonoBehaviour> behaviours = GameObject.all.Where(go => go.active)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; b.call("Start"); }
			foreach (MonoBehaviour b in behaviours) b.call("Update");
			// OnGUI runs once per frame here. Unity may call it several times a frame, once for
			// each GUI event.
			foreach (MonoBehaviour b in behaviours) b.call("OnGUI");
			Input.keysDown = new KeyCode[0];
			if (levelToLoad < 0) return;
			int level = levelToLoad;
			levelToLoad = -1;
			GameObject.all.Clear();
			sceneBuilder?.Invoke(level);
		}
	}

	public static class Resources
	{
		// Resources.Load reads the file of that name, with any extension, under Resources/ beside the program
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : loadAsset(file);
		}

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			return File.Exists(assetPath) ? loadAsset(assetPath) : null;
		}

		// nothing is decoded or drawn: a model keeps its vertices, a clip or a font only its name
		static Object loadAsset(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".obj":
					GameObject model = new GameObject(name);
					MeshFilter filter = (MeshFilter) model.AddComponent("MeshFilter");
					filter.mesh = new Mesh { vertices = File.ReadLines(file).Where(l => l.StartsWith("v ")).Select(l => {
						float[] v = l.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
						return new Vector3(v[0], v[1], v[2]);
					}).ToArray() };
					return model;
				case ".wav": case ".ogg": return new AudioClip { name = name };
				case ".ttf": return new Font { name = name };
			}
			return null;
		}
	}
}
