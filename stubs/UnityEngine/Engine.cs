// Stand-in for the UnityEngine game engine (not the engine): objects, components and a plain frame
// loop with the members that src/ calls, and the host's side (Runner). Nothing is drawn; the
// device's outputs print a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destruction takes effect at once here, while Unity defers it to the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) g.Kill();
			else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else if (o is not null) o.destroyed = true;
		}

		// Called with a component, it keeps that component's GameObject across scene loads.
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

		/// <summary>
		/// The rotation is ignored here; Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone();
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, active = true;
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types) {
			this.name = name;
			Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in types.Where(t => t != typeof(RectTransform))) Attach((Component)Activator.CreateInstance(t));
			Runner.objects.Add(this);
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is Transform t) transform = t;
			if (c is MonoBehaviour b) Runner.Awaken(b);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0]
			: components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Activating only sets the flag here, and Awake waits for the next frame's loop. Unity
		/// calls Awake during SetActive(true).
		/// </summary>
		public void SetActive(bool value) => active = value;

		// Active objects only, as the engine finds them.
		public static GameObject Find(string name) => Runner.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// Reaches private methods too; prints when no script of the object has the method.
		public void SendMessage(string method, object arg = null) {
			bool heard = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) heard |= Runner.Call(b, method, arg);
			if (!heard) Runner.Print("[engine] SendMessage " + method + " has no receiver on " + name);
		}

		internal void Kill() {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
			transform.parent?.children.Remove(transform);
			Runner.objects.Remove(this);
		}

		internal GameObject Clone() {
			GameObject g = new GameObject(name) { active = active };
			g.components.Clear();
			foreach (Component c in components) g.Attach(c.Copy());
			g.transform.children = new List<Transform>();
			g.transform.parent = null;
			foreach (Transform child in transform.children) child.gameObject.Clone().transform.SetParent(g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() {
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Both are plain fields. Position is not combined with any parent, and SetParent moves
		/// nothing, unlike Unity's world and local space.
		/// </summary>
		public Vector3 position;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public bool enabled = true;

		// Game time: it waits while Time.timeScale is 0.
		public void Invoke(string methodName, float time) => Runner.invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke(string methodName) => Runner.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		/// <summary>
		/// A routine advances one step per frame whatever it yields, so WaitForSeconds and similar
		/// waits are not honoured as they are in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Runner.Step(this, routine);
	}

	/// <summary>The host's side: scenes, frames, the key press, and a reset between runs.</summary>
	public static class Runner {
		public const float FrameTime = 0.02f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Printed = new List<string>();
		public static event Action Tick;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static string pendingLevel;
		internal static KeyCode? pressed;
		static bool loading;

		// Every WWW request goes to this origin, never to the hosts the code names.
		public static string GameServer => Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8765";

		public static void Print(string line) {
			lock (Printed) Printed.Add(line);
			Console.WriteLine(line);
		}

		public static void Press(KeyCode key) => pressed = key;
		public static void Run(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime));

		public static void Frames(int count) {
			for (int n = 0; n < count; n++) Frame();
		}

		static void Frame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live) Awaken(b);
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.enabled && !b.destroyed)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (var r in routines.ToList()) {
				routines.Remove(r);
				if (r.owner) Step(r.owner, r.routine);
			}
			Tick?.Invoke();
			pressed = null;
			if (pendingLevel != null) Load();
		}

		// What DontDestroyOnLoad did not keep is destroyed, then the named scene is built and woken.
		static void Load() {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) g.Kill();
			Application.loadedLevelName = level;
			Print("[scene] " + level);
			loading = true;
			Scenes[level]();
			loading = false;
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Awaken(b);
		}

		internal static void Awaken(MonoBehaviour b) {
			if (loading || b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine));
		}

		// Life-cycle and message methods are found by name, private ones too.
		internal static bool Call(MonoBehaviour b, string method, object arg = null) {
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
			return m != null;
		}

		public static void Reset() {
			foreach (GameObject g in objects.ToList()) g.Kill();
			invokes.Clear();
			routines.Clear();
			Printed.Clear();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1f;
			pendingLevel = null;
			pressed = null;
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public static class Time {
		static float scale = 1f;
		/// <summary>
		/// These are plain fields that the frame loop sets, a fixed 0.02 s times timeScale per
		/// frame. In Unity they are read-only and follow real frame time.
		/// </summary>
		public static float deltaTime, time;

		// A change of pace prints a line, so that a pause shows.
		public static float timeScale {
			get => scale;
			set { if (value != scale) Runner.Print("[engine] timeScale " + value); scale = value; }
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Runner.pressed == key;
	}

	public static class Screen {
		/// <summary>
		/// The screen is a fixed 800 by 480, where Unity reports the device's size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class SystemInfo {
		/// <summary>
		/// Built from the machine name, not from a device identifier as in Unity.
		/// </summary>
		public static string deviceUniqueIdentifier => "device-" + Environment.MachineName.ToLowerInvariant();
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) => Runner.pendingLevel = name;
		/// <summary>
		/// Prints the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Runner.Print("[device] open " + url);
	}

	public static class Debug {
		public static void Log(object message) => Runner.Print(message?.ToString());
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the life of the process; Unity keeps them on disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Resources {
		/// <summary>
		/// Only text is loaded: the first file named path with any extension in the Resources
		/// folder beside the program. A missing folder throws, where Unity returns null.
		/// </summary>
		public static Object Load(string path) {
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	/// <summary>Real HTTP, sent to Runner.GameServer with the URL's own path and query.</summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		public string error;
		public string text = "";

		/// <summary>
		/// The request completes inside the constructor, blocking for up to ten seconds. Unity's
		/// WWW returns at once and downloads in the background.
		/// </summary>
		public WWW(string url, byte[] postData = null) {
			try {
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Runner.GameServer.TrimEnd('/') + new Uri(url).PathAndQuery);
				if (postData != null) request.Content = new ByteArrayContent(postData);
				using HttpResponseMessage response = client.Send(request);
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1})");
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion {
		/// <summary>
		/// Carries no values here, where Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect {
		/// <summary>
		/// The arguments are dropped; Unity's Rect stores them.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
	}

	// Art is a blank placeholder: a name and a size.
	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		/// <summary>
		/// Rect and pivot are ignored, and the sprite takes only the texture's name, unlike Unity.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	/// <summary>An orthographic camera centred on its position.</summary>
	public class Camera : Component {
		public float orthographicSize = 5f;
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, p.z);
		}
	}

	public class Animator : Component {
		/// <summary>
		/// Only bool parameters are stored, and no states or clips play, unlike Unity's Animator.
		/// </summary>
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public class Collider2D : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public bool mute;
		public AudioClip clip;
		public float spatialBlend;
		public void Play() => Runner.Print("[sound] play " + name + (clip ? " " + clip.name : "") + (mute ? " (muted)" : ""));
		public void Stop() => Runner.Print("[sound] stop " + name);
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
	}
}

// Only imported by the scripts: each namespace needs to exist.
namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}

namespace UnityEngine.EventSystems {
	public class EventSystem { }
}
