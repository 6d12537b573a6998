// Stand-in for the Unity engine: a plain stand-in with only the members that the game's scripts call.
// Engine is the host's side of it: it loads a scene, runs frames and sends messages the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> roots = new List<GameObject> ();
		private static List<Routine> routines = new List<Routine> ();
		private static List<(Object obj, double at)> destroys = new List<(Object, double)> ();
		internal static double time;
		private static int frame;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double wake;
		}

		//a new start: an empty scene, no assets, the save read again on first use
		public static void Reset(){
			roots.Clear ();
			routines.Clear ();
			destroys.Clear ();
			Resources.assets.Clear ();
			PlayerPrefs.prefs = null;
			time = 0;
		}

		//loads the scene's roots, then wakes every behaviour in it
		public static void Load(params GameObject[] scene){
			roots.AddRange (scene);
			foreach (GameObject go in scene) {
				Wake (go);
			}
		}

		internal static void Add(GameObject go){
			roots.Add (go);
			Wake (go);
		}

		private static void Wake(GameObject go){
			// Awake is called on every behaviour in the tree, including those on inactive objects,
			// unlike Unity, which waits until an object is first active.
			foreach (MonoBehaviour m in Tree (go).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				Call (m, "Awake");
			}
		}

		internal static bool InScene(GameObject go){
			while (go.transform.parent != null) {
				go = go.transform.parent.gameObject;
			}
			return roots.Contains (go);
		}

		private static IEnumerable<GameObject> Tree(GameObject go){
			yield return go;
			foreach (Transform child in go.transform) {
				foreach (GameObject g in Tree (child.gameObject)) {
					yield return g;
				}
			}
		}

		//every object of the scene, active or not, in hierarchy order
		public static List<GameObject> Objects(){
			return roots.ToList ().SelectMany (Tree).ToList ();
		}

		//one frame: Start and Update, then the coroutines, then what was destroyed
		public static void Frame(float deltaTime){
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frame++;
			// Only Start and Update are called here; Unity would also call FixedUpdate and
			// LateUpdate and step physics with its collision messages.
			foreach (MonoBehaviour m in Objects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy) {
					continue;
				}
				if (!m.started) {
					m.started = true;
					Call (m, "Start");
				}
				Call (m, "Update");
			}
			foreach (Routine r in routines.ToList ()) {
				if (r.owner.destroyed) {
					routines.Remove (r);
				} else if (r.frame < frame && time >= r.wake - 0.0001) {
					Step (r);
				}
			}
			foreach (var d in destroys.ToList ()) {
				if (d.at <= time + 0.0001) {
					destroys.Remove (d);
					Kill (d.obj);
				}
			}
			Input.mouseButtonDown = false;
		}

		//a message to every behaviour of the scene, as OnApplicationPause and OnApplicationQuit are sent
		public static void Send(string method, object value = null){
			foreach (GameObject go in Objects ()) {
				go.SendMessage (method, value);
			}
		}

		internal static object Call(MonoBehaviour m, string method, object value = null){
			MethodInfo info = m.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) {
				return null;
			}
			return info.Invoke (m, info.GetParameters ().Length == 0 ? null : new[] { value });
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body){
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		private static void Step(Routine r){
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			// A WaitForEndOfFrame resumes on the next frame here, unlike Unity, where it resumes
			// at the end of the same frame.
			r.wake = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		internal static void Destroy(Object obj, float delay){
			destroys.Add ((obj, time + delay));
		}

		private static void Kill(Object obj){
			if (obj.destroyed) {
				return;
			}
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject go = (GameObject)obj;
			go.transform.SetParent (null);
			foreach (GameObject g in Tree (go).ToList ()) {
				g.destroyed = true;
				g.components.ForEach (k => k.destroyed = true);
			}
		}
	}

	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// Destruction only sets this flag, so a destroyed object still compares unequal to null,
		/// unlike Unity, where it equals null.
		/// </summary>
		internal bool destroyed;

		public static T Instantiate<T>(T original) where T : Object {
			// The original is cast to GameObject, so passing a component throws here; Unity clones
			// its GameObject and returns the component's copy.
			GameObject copy = ((GameObject)(Object)original).Copy ();
			copy.name = original.name + "(Clone)";
			Engine.Add (copy);
			return copy as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// The rotation argument is ignored here, while Unity sets it on the copy.
			T copy = Instantiate (original);
			(copy as GameObject).transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f){
			Engine.Destroy (obj, t);
		}

		//the components of type T on the active objects of the scene
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.Objects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value){
			// No OnEnable or OnDisable is called here, unlike Unity's SetActive.
			active = value;
		}

		public T GetComponent<T>(){
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T>() where T : Component, new(){
			T c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour m && Engine.InScene (this)) {
				Engine.Call (m, "Awake");
			}
			return c;
		}

		public void SendMessage(string method, object value = null){
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (m, method, value);
			}
		}

		public static GameObject Find(string name){
			return Engine.Objects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag){
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.Objects ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		//a copy with its children, components (field values) and tag
		internal GameObject Copy(){
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components.Where (c => !(c is Transform))) {
				Component k = c.Clone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy ().transform.SetParent (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Clone(){
			// Every field is copied as is, private ones too, and lists and references stay shared
			// with the original; Unity copies serialized fields and remaps references inside the
			// copied hierarchy.
			Component c = (Component)MemberwiseClone ();
			if (c is MonoBehaviour m) {
				m.started = false;
			}
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.Run (this, routine);
		}

		public void StartCoroutine(string methodName){
			Engine.Run (this, (IEnumerator)Engine.Call (this, methodName));
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Transform parent { get; private set; }
		private List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Positions are plain world values here, so children don't follow their parent, and
		/// worldPositionStays is ignored, unlike Unity.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true){
			if (parent != null) {
				parent.children.Remove (this);
			} else {
				Engine.roots.Remove (gameObject);
			}
			parent = newParent;
			parent?.children.Add (this);
		}

		public IEnumerator GetEnumerator(){
			return children.ToList ().GetEnumerator ();
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3 (v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2 (v.x, v.y);

		public static float Distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180f;
		public const float Rad2Deg = 180f / (float)Math.PI;
		public static float Atan2(float y, float x) => (float)Math.Atan2 (y, x);
		public static float Sin(float f) => (float)Math.Sin (f);
		public static float Cos(float f) => (float)Math.Cos (f);
	}

	public static class Random {
		private static System.Random random = new System.Random ();
		/// <summary>
		/// max is never returned here, while Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class Input {
		public static Vector3 mousePosition;
		//set by the host for one frame, as a tap
		public static bool mouseButtonDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
	}

	public class Camera {
		public static Camera main = new Camera ();
		//a screen point is the world point
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	//what the host registered at a path; a ScriptableObject is read from the build's Resources/PATH.json
	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static void Register(string path, Object asset){
			assets [path] = asset;
		}

		public static Object Load(string path){
			return assets.TryGetValue (path, out Object asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			if (!assets.ContainsKey (path) && typeof (ScriptableObject).IsAssignableFrom (typeof (T)) && File.Exists (file)) {
				assets [path] = (Object)JsonSerializer.Deserialize (File.ReadAllText (file), typeof (T), new JsonSerializerOptions { IncludeFields = true });
			}
			return Load (path) as T;
		}

		/// <summary>
		/// This does nothing and returns nothing, while Unity unloads assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets(){
		}
	}

	//kept in PlayerPrefs.json under Application.persistentDataPath, read on first use, written by Save
	public static class PlayerPrefs {
		internal static Dictionary<string, string> prefs;

		private static string FilePath => Path.Combine (Application.persistentDataPath, "PlayerPrefs.json");

		private static Dictionary<string, string> Prefs => prefs ??= File.Exists (FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
			: new Dictionary<string, string> ();

		public static void SetInt(string key, int value) => Prefs [key] = value.ToString ();
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue (key, out string v) ? int.Parse (v) : defaultValue;
		public static void SetString(string key, string value) => Prefs [key] = value;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue (key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Prefs.ContainsKey (key);

		/// <summary>
		/// Only this call writes the file, while Unity also saves PlayerPrefs on quit.
		/// </summary>
		public static void Save(){
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (Prefs));
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		//MONEYGAME_SAVE_DIR points the save at another folder
		public static string persistentDataPath => Environment.GetEnvironmentVariable ("MONEYGAME_SAVE_DIR")
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "moneygame");

		//stands in for the browser
		public static void OpenURL(string url){
			Console.WriteLine ("OpenURL: " + url);
		}

		/// <summary>
		/// No file is written here, while Unity saves a PNG.
		/// </summary>
		public static void CaptureScreenshot(string filename){
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public class ScriptableObject : Object {
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
		public Color color = new Color (1, 1, 1, 1);
	}

	public enum CollisionDetectionMode2D { Discrete, Continuous }

	/// <summary>
	/// Nothing simulates physics here, so velocity never moves the transform, unlike a
	/// non-kinematic Unity body.
	/// </summary>
	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public CollisionDetectionMode2D collisionDetectionMode = CollisionDetectionMode2D.Continuous;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class Collision2D {
		public Transform transform;
	}

	public class AudioClip : Object {
	}

	//plays no sound: it holds the clip and whether it plays
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void UnPause() => isPlaying = true;
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public float fillAmount = 1f;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			internal List<Action> calls = new List<Action> ();
			public void AddListener(Action call) => calls.Add (call);
			public void Invoke() => calls.ToList ().ForEach (call => call ());
		}

		internal override Component Clone(){
			Button b = (Button)base.Clone ();
			b.onClick = new ButtonClickedEvent { calls = onClick.calls.ToList () };
			return b;
		}
	}
}
