// Stand-in for the Unity 4 engine (UnityEngine): a plain place-holder with only the members that the
// scripts and the example call, so that the game's code runs without Unity. Player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
	}

	/// <summary>
	/// Only three keys are named in this stub; other letters work as casts of their lower-case
	/// character code, which Unity's KeyCode uses too, b being 98, KeyCode.B.
	/// </summary>
	public enum KeyCode {
		Escape = 27,
		A = 97,
		Mouse0 = 323,
	}

	public enum RuntimePlatform {
		LinuxPlayer = 13,
		Android = 11,
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Max(min, Math.Min(max, value));
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// A frame is 1/60 s; deltaTime and time follow timeScale, realtimeSinceStartup does not.
	/// </summary>
	public static class Time {
		public static float timeScale = 1;
		public static float time;
		public static float realtimeSinceStartup;
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	/// <summary>
	/// The host sets each frame's state with Set; down and up last one frame. Mouse button b is
	/// KeyCode.Mouse0 + b, as in Unity.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;
		/// <summary>
		/// Always 0 in this stub, unlike Unity, which counts the touches on the screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static void Set (KeyCode key, bool pressed) {
			if (pressed && held.Add(key)) {
				down.Add(key);
			} else if (!pressed && held.Remove(key)) {
				up.Add(key);
			}
		}
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetMouseButtonDown (int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp (int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton (int button) { return GetKey(KeyCode.Mouse0 + button); }
	}

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Replaces the scene with the host's builder at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Player.nextLevel = index;
		}
		public static void Quit () {
			Player.quit = true;
			Player.Log("quit");
		}
	}

	public class Object {
		static int lastID;
		int id = ++lastID;
		internal bool destroyed;
		public string name;

		public int GetInstanceID () {
			return id;
		}
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}
		public static void Destroy (Object o) {
			Player.dead.Add(o);
		}

		/// <summary>
		/// Clones a prefab's object and components into the scene; an AudioSource that plays on
		/// awake starts.
		/// </summary>
		public static Object Instantiate (Object original) {
			// Unlike Unity, the clone gets a fresh Transform, at the origin with no parent, and
			// none of the prefab's children; other components are shallow copies.
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			foreach (Component c in prefab.components.Skip(1)) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				AudioSource source = clone as AudioSource;
				if (source != null && source.playOnAwake) {
					source.Play();
				}
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Player.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Player.Enable(Scripts());
		}
		internal IEnumerable<MonoBehaviour> Scripts () {
			return components.OfType<MonoBehaviour>().Concat(transform.children.SelectMany(c => c.gameObject.Scripts()));
		}
		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find (string name) {
			return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindWithTag (string tag) {
			return Player.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method on each script of this object, with the value or with no parameter.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
		}
		public void BroadcastMessage (string methodName, object value = null) {
			SendMessage(methodName, value);
			foreach (Transform child in transform.children.ToList()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.BroadcastMessage(methodName, value);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}
		public Transform GetChild (int index) {
			return children[index];
		}
		public Transform FindChild (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public abstract class Collider : Component {
		public abstract bool Raycast (Ray ray, out RaycastHit hitInfo, float distance);
	}

	/// <summary>
	/// A box of size times the object's scale around its position; a screen pixel is one unit.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Unlike Unity's, this test ignores the ray's direction and the distance: it only checks
		/// that the ray's origin lies within the box's x and y extent on an active object.
		/// </summary>
		public override bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 p = transform.position, s = transform.localScale;
			return gameObject.activeInHierarchy
				&& Math.Abs(ray.origin.x - p.x) * 2 <= size.x * s.x
				&& Math.Abs(ray.origin.y - p.y) * 2 <= size.y * s.y;
		}
	}

	public class Camera : Behaviour {
		public static Camera mainCamera {
			// With no MainCamera object this throws, where Unity returns null.
			get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
		}
		public Ray ScreenPointToRay (Vector3 position) {
			// Unlike Unity, there is no conversion to world space: the ray starts at the screen
			// point itself and has no direction.
			return new Ray { origin = position };
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>
	/// Plays on unscaled time and stops by itself at the clip's end; Play, Pause and Stop print a
	/// line naming the source.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake;
		public float time;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play () {
			if (playing) {
				time = 0;
			}
			playing = true;
			Player.Log("play " + gameObject.name + " (" + clip.name + ")");
		}
		public void Pause () {
			if (!playing) {
				return;
			}
			playing = false;
			Player.Log("pause " + gameObject.name);
		}
		public void Stop () {
			playing = false;
			time = 0;
			Player.Log("stop " + gameObject.name);
		}
		internal void Advance () {
			if (playing && (time += 1 / 60f) >= clip.length) {
				playing = false;
				time = 0;
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started, wasEnabled;

		public void StartCoroutine (IEnumerator routine) {
			Player.Resume(new Player.Routine { owner = this, steps = routine });
		}
	}
}
