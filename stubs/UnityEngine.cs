// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the example call; the host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Host {
		public static double Step = 0.02;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool Quit;
		internal static readonly List<Job> jobs = new List<Job>();
		internal static string pending;
		internal static double clock;
		internal static bool building;

		public static void Reset(string dataPath) {
			foreach (GameObject go in Objects.ToArray()) {
				go.Remove();
			}
			jobs.Clear();
			pending = null;
			Quit = false;
			clock = 0;
			Step = 0.02;
			Time.timeScale = 1;
			Application.persistentDataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			PlayerPrefs.values = null;
			Social.Active = null;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		public static void Load(string scene) {
			foreach (GameObject go in Objects.ToArray()) {
				if (!go.Kept) {
					go.Remove();
				}
			}
			Console.WriteLine("scene " + scene + " loaded");
			building = true;
			Scenes[scene]();
			building = false;
			foreach (GameObject go in Objects.Where(o => o.activeInHierarchy).ToArray()) {
				go.Wake();
			}
		}

		public static void Prefab(GameObject go) {
			Objects.Remove(go);
			foreach (Transform child in go.transform.children) {
				Prefab(child.gameObject);
			}
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quit; i--) {
				Frame();
			}
		}

		public static void Frame() {
			Time.frameCount++;
			Time.deltaTime = (float)(Step * Time.timeScale);
			clock += Step * Time.timeScale;
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in fresh.Where(b => b.gameObject.activeInHierarchy)) {
					b.started = true;
					b.Message("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					b.Message("Update");
				}
			}
			foreach (Job job in jobs.ToArray()) {
				if (job.owner.Gone) {
					jobs.Remove(job);
				} else if (job.at <= clock + 1e-9 && job.frame <= Time.frameCount) {
					if (job.routine != null) {
						Next(job);
					} else {
						jobs.Remove(job);
						if (job.method != null) {
							((Component)job.owner).Message(job.method);
						} else {
							((GameObject)job.owner).Remove();
						}
					}
				}
			}
			Input.buttonDown = Input.buttonUp = false;
			Input.keyUp = KeyCode.None;
			if (pending != null) {
				string scene = pending;
				pending = null;
				Load(scene);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Next(Job job) {
			if (!job.routine.MoveNext()) {
				jobs.Remove(job);
				return;
			}
			WaitForSeconds wait = job.routine.Current as WaitForSeconds;
			job.at = wait != null ? clock + wait.seconds : 0;
			job.frame = Time.frameCount + (job.routine.Current == null ? 1 : 0);
		}
	}

	class Job {
		public Object owner;
		public double at;
		public int frame;
		public IEnumerator routine;
		public string method;
	}

	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool Gone => destroyed;

		/// <summary>
		/// Only this conversion notices destruction; == null stays a plain reference test, whereas
		/// Unity overloads == so destroyed objects equal null.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o.Gone;

		/// <summary>
		/// Takes only a GameObject and ignores rotation. Fields are copied as they are, so a
		/// reference to a child of the original still points at the original, whereas Unity
		/// redirects it to the clone's child.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.SetActive(((GameObject)original).activeSelf);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = parent != null && original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component n = copy.Add((Component)Activator.CreateInstance(c.GetType()));
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(n, f.GetValue(c));
					}
				}
			}
			foreach (Transform child in original.transform.children.ToArray()) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			// Takes effect at once and only sets a flag. A GameObject turns inactive but stays in
			// Host.Objects, and a component keeps running because Gone reads its GameObject; Unity
			// removes either after the current Update loop.
			obj.destroyed = true;
		}

		public static void Destroy(Object obj, float t) {
			Host.jobs.Add(new Job { owner = obj, at = Host.clock + t });
		}

		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; internal set; } = true;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.Objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool Kept => kept || (transform.parent != null && transform.parent.gameObject.Kept);

		public static GameObject Find(string name) {
			return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) {
			return Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Add(new T());
		}

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) {
				Wake();
			}
			return c;
		}

		/// <summary>
		/// Sends no OnEnable or OnDisable, and reactivation wakes only components never awoken;
		/// Unity sends OnEnable and OnDisable on each change.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (activeInHierarchy) {
				Wake();
			}
		}

		internal void Wake() {
			if (Host.building) {
				return;
			}
			foreach (Component c in components.Where(c => !c.awoken).ToArray()) {
				c.awoken = true;
				c.Message("Awake");
			}
			foreach (Transform child in transform.children.Where(t => t.gameObject.activeSelf).ToArray()) {
				child.gameObject.Wake();
			}
		}

		internal void Remove() {
			destroyed = true;
			Host.Objects.Remove(this);
			foreach (Transform child in transform.children) {
				child.gameObject.Remove();
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			if (!activeInHierarchy) {
				return new T[0];
			}
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName) {
			// Uses DontRequireReceiver, and the two-argument form ignores its options; Unity's
			// default requires a receiver and logs an error when none exists.
			SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			foreach (Component c in components.ToArray()) {
				c.Message(methodName);
			}
		}

		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				c.Message(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken;

		internal override bool Gone => gameObject.destroyed;

		public Transform transform => gameObject.transform;

		internal void Message(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// Calls only when the parameter count matches, so a parameterless receiver is skipped
			// when a value is sent, whereas Unity calls it and drops the value.
			if (m != null && m.GetParameters().Length == args.Length) {
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Job job = new Job { owner = this, routine = routine };
			Host.jobs.Add(job);
			Host.Next(job);
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void Invoke(string methodName, float time) {
			Host.jobs.Add(new Job { owner = this, method = methodName, at = Host.clock + time });
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Keeps localPosition, so the world position shifts with the new parent; Unity's
			// parent setter keeps the world position instead.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			// Sums parent positions only; parent scale and rotation, which Unity applies, play no
			// part.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(float x, float y, float z) {
			localPosition += new Vector3(x, y, z);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) {
		}
	}

	public static class Time {
		public static float deltaTime, timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		public static KeyCode keyUp;

		public static bool GetKeyUp(KeyCode key) => keyUp == key;
		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>
		/// Returns the point unchanged; Unity maps screen pixels to world space through the
		/// camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Collider2D : Component {
		/// <summary>
		/// Each collider here is an axis-aligned box of this size times its own localScale, centred
		/// on its position; Unity's Collider2D base has no size, which BoxCollider2D adds.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>())
				.Where(c => c != null && Math.Abs(point.x - c.transform.position.x) * 2 <= c.size.x * c.transform.localScale.x
					&& Math.Abs(point.y - c.transform.position.y) * 2 <= c.size.y * c.transform.localScale.y)
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public bool playOnAwake = true;

		void Awake() {
			if (playOnAwake) {
				Play();
			}
		}

		public void Play() => Console.WriteLine("sound " + gameObject.name);
		public void PlayDelayed(float delay) => Console.WriteLine("sound " + gameObject.name + " in " + delay + " s");
	}

	public class Animator : Component {
		public void SetBool(string name, bool value) => Console.WriteLine("animator " + gameObject.name + " " + name + " = " + value);
	}

	public static class Mathf {
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		/// <summary>
		/// Rewrites the whole file on every set; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a clean quit.
		/// </summary>
		static void Set(string key, string value) {
			Values[key] = value;
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Screen {
		public static int width = 720, height = 1280, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static string persistentDataPath;
		public static readonly bool isEditor = false;

		public static void LoadLevel(string name) {
			Host.pending = name;
		}

		public static void Quit() {
			Host.Quit = true;
			Console.WriteLine("quit");
		}
	}

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Copies nothing, so EncodeToPNG encodes only zero pixel bytes at the texture's size;
		/// Unity reads the screen into the texture here.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		public byte[] EncodeToPNG() {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				for (int y = 0; y < height; y++) {
					z.Write(new byte[1 + width * 3]);
				}
			}
			byte[] header = new byte[13];
			Big(header, 0, (uint)width);
			Big(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
				}
			}
			byte[] number = new byte[4];
			Big(number, 0, (uint)data.Length);
			png.Write(number);
			png.Write(body);
			Big(number, 0, ~crc);
			png.Write(number);
		}

		static void Big(byte[] bytes, int at, uint value) {
			for (int i = 0; i < 4; i++) {
				bytes[at + i] = (byte)(value >> (24 - 8 * i));
			}
		}
	}

	public class AndroidJavaObject {
		readonly string name;

		public AndroidJavaObject(string className) {
			name = className;
		}

		public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args);
		public void Call(string methodName, params object[] args) => Result<object>(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args);
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);

		/// <summary>
		/// No Java runs: the call is printed, and the result is the default, or for an
		/// AndroidJavaObject result a new stub named after the call.
		/// </summary>
		T Result<T>(string methodName, object[] args) {
			Console.WriteLine(name + "." + methodName + "(" + string.Join(", ", args) + ")");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name + "." + methodName) : default(T);
		}

		public override string ToString() => name;
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
