// Stand-in for the Unity engine, only what this project calls. Engine, its own addition, is the frame
// loop that the host (example/, tests/) runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NQ = System.Numerics.Quaternion;
using NV = System.Numerics.Vector3;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> build;
		internal static string next;
		internal static bool loading;
		static List<(float at, Action act)> timers = new List<(float, Action)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Later(float t, Action act) => timers.Add((Time.realtimeSinceStartup + t, act));

		// Runs one frame; true when it loaded a scene.
		public static bool Step(float dt)
		{
			Time.deltaTime = dt;
			Time.realtimeSinceStartup += dt;
			MonoBehaviour[] all = Object.FindObjectsOfType<MonoBehaviour>(false);
			foreach(MonoBehaviour b in all) if(!b.started && b) { b.started = true; Call(b, "Start"); }
			foreach(MonoBehaviour b in all) if(b && b.gameObject.activeInHierarchy) Call(b, "Update");
			var due = timers.FindAll(x => x.at <= Time.realtimeSinceStartup);
			timers.RemoveAll(due.Contains);
			due.ForEach(x => x.act());
			DG.Tweening.DOTween.Tick(dt);
			Collider[] cs = Object.FindObjectsOfType<Collider>(false);
			foreach(Collider a in cs) if(a.isTrigger) foreach(Collider b in cs)
			{
				bool now = a != b && Overlap(a, b);
				if(now == touching.Contains((a, b))) continue;
				if(now) touching.Add((a, b)); else touching.Remove((a, b));
				// Only the trigger's object is told, and no Rigidbody is needed; Unity requires
				// one and messages both objects.
				a.gameObject.SendMessage(now ? "OnTriggerEnter" : "OnTriggerExit", b);
			}
			Input.keys.Clear();
			if(next == null) return false;
			string scene = next;
			next = null;
			Debug.Log("scene: " + scene);
			foreach(GameObject o in objects.ToList()) o.Kill();
			loading = true;
			build(scene);
			loading = false;
			// Awake here also reaches components on inactive objects; Unity delays it until such
			// an object is first activated.
			foreach(Component c in Object.FindObjectsOfType<Component>(true)) Wake(c);
			return true;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for(int i = 0; i < 3; i++)
				if(Math.Abs(a.transform.position[i] - b.transform.position[i]) * 2 > a.size[i] + b.size[i]) return false;
			return true;
		}

		internal static void Wake(Component c)
		{
			Call(c, "Awake");
			if(c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		// Engine messages reach private methods; with an argument, the method whose one parameter takes it.
		internal static void Call(object o, string name, object arg = null)
		{
			MethodInfo m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == name && (arg == null ? x.GetParameters().Length == 0
					: x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			m?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
		}
	}

	public class Object
	{
		public string name;
		internal bool dead;
		public static implicit operator bool(Object o) => o != null && !o.dead;
		internal virtual void Kill() => dead = true;
		/// <summary>
		/// With no delay, the object dies in the next Step's timer pass, after that frame's Update;
		/// Unity destroys it at the end of the current frame.
		/// </summary>
		public static void Destroy(Object o, float t = 0) => Engine.Later(t, o.Kill);
		/// <summary>
		/// Makes an empty object with the clone's name; Unity copies the original's components and
		/// children.
		/// </summary>
		public static Object Instantiate(Object o) => new GameObject(o.name + "(Clone)");
		public static T[] FindObjectsOfType<T>(bool includeInactive) => Engine.objects
			.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
	}

	public class GameObject : Object
	{
		List<Component> comps = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		public bool activeInHierarchy => this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			comps.Add(c);
			if(c is Transform t) transform = t;
			if(!Engine.loading) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public void SetActive(bool on)
		{
			if(on == activeSelf) return;
			activeSelf = on;
			// Only this object's components hear OnEnable or OnDisable, whatever state its parents
			// are in; Unity also messages the children and skips objects whose hierarchy stays
			// inactive.
			foreach(Component c in comps.ToList()) Engine.Call(c, on ? "OnEnable" : "OnDisable");
		}

		public void SendMessage(string method, object arg = null)
		{
			// A message that no method takes is dropped silently; Unity logs an error by default.
			foreach(Component c in comps.ToList()) Engine.Call(c, method, arg);
		}

		internal override void Kill()
		{
			base.Kill();
			comps.ForEach(c => c.dead = true);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke(string method, float time) => Engine.Later(time, () => { if(this) Engine.Call(this, method); });
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = new Quaternion { q = NQ.Identity };
		public Transform parent;

		/// <summary>
		/// worldPositionStays is ignored and position never follows the parent, while in Unity a
		/// child moves with its parent.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) => parent = p;
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward { set => rotation = Quaternion.Euler(new Vector3(
			-MathF.Atan2(value.y, MathF.Sqrt(value.x * value.x + value.z * value.z)) * Quaternion.Deg, MathF.Atan2(value.x, value.z) * Quaternion.Deg, 0)); }
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public Vector3 InverseTransformPoint(Vector3 p) => new Quaternion { q = NQ.Inverse(rotation.q) } * (p - position);
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 zero => new Vector3();
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Quaternion
	{
		internal const float Deg = 180 / MathF.PI;
		internal NQ q;

		public static Quaternion Euler(Vector3 e) => new Quaternion { q = NQ.CreateFromYawPitchRoll(e.y / Deg, e.x / Deg, e.z / Deg) };

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegrees)
		{
			float angle = 2 * MathF.Acos(Math.Min(1, Math.Abs(NQ.Dot(from.q, to.q)))) * Deg;
			return angle == 0 ? to : new Quaternion { q = NQ.Slerp(from.q, to.q, Math.Min(1, maxDegrees / angle)) };
		}

		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			NV n = NV.Transform(new NV(v.x, v.y, v.z), r.q);
			return new Vector3(n.X, n.Y, n.Z);
		}

		// Applied z, then x, then y, like Euler.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * new Vector3(0, 0, 1), r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
				return new Vector3(Wrap(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Wrap(float radians) => (radians * Deg + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public class Material { public Color color = new Color(1, 1, 1); }
	public class Renderer : Component { public Material material = new Material(); }
	public class Sprite : Object { }

	public class Animator : Component
	{
		public string state;
		public float normalizedTime;
		public float speed = 1;
		public void Play(string name, int layer, float time) { state = name; normalizedTime = time; }
		/// <summary>
		/// The state switches at once and the duration is ignored, where Unity blends over that
		/// duration.
		/// </summary>
		public void CrossFade(string name, float duration) { state = name; normalizedTime = 0; }
	}

	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;
	}

	public struct RaycastHit { public Vector3 point; }

	public static class Physics
	{
		// The nearest box that the ray enters and does not start in.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach(Collider c in Object.FindObjectsOfType<Collider>(false))
			{
				float near = 0, far = float.MaxValue;
				for(int i = 0; i < 3; i++)
				{
					float lo = c.transform.position[i] - c.size[i] / 2 - origin[i], hi = lo + c.size[i];
					if(direction[i] == 0) { if(lo > 0 || hi < 0) far = -1; continue; }
					near = Math.Max(near, Math.Min(lo / direction[i], hi / direction[i]));
					far = Math.Min(far, Math.Max(lo / direction[i], hi / direction[i]));
				}
				if(near > 0 && near <= far && near < best) { best = near; hit.point = origin + direction * near; }
			}
			return best < float.MaxValue;
		}
	}

	public enum KeyCode { C, V }

	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float realtimeSinceStartup;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	// Art is not shipped: every path loads a blank placeholder.
	public static class Resources
	{
		/// <summary>
		/// Returns an object even for a path with no asset; Unity returns null.
		/// </summary>
		public static Object Load(string path) => new Object { name = path };
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept in memory only and are gone when the process ends; Unity saves them to
		/// disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) ? (float)v : 0;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out object v) ? (string)v : "";
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Image : Component { public Color color; }
	public class Button : Component { }
	public class Toggle : Component { public bool isOn = true; }
}

namespace UnityEngine.SceneManagement
{
	// Acts at the end of the frame: the old scene's objects go and the host builds the new one.
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.next = name;
	}
}
