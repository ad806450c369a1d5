// Stand-in for the Unity player that runs a game: the host (example/) registers the level
// builders, sets the input and runs the frames; Screen is a text view of what is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public static Action<string> Log = Console.WriteLine;
		public static Action[] levels;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> dead = new List<Object>();
		internal static int nextLevel = -1;
		static List<Routine> routines = new List<Routine>();
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		/// <summary>
		/// Starts the program afresh with these level builders, at level 0.
		/// </summary>
		public static void Start (params Action[] builders) {
			levels = builders;
			quit = false;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Load(0);
		}

		static void Load (int index) {
			foreach (GameObject o in objects.ToList()) {
				Kill(o);
			}
			routines.Clear();
			Log("load level " + index);
			levels[index]();
		}

		static void Kill (GameObject o) {
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			o.transform.children.ForEach(c => Kill(c.gameObject));
			objects.Remove(o);
		}

		static bool Live (MonoBehaviour script) {
			return script && script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Call (MonoBehaviour script, string name) {
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke(script, null);
			}
		}

		/// <summary>
		/// Calls OnEnable on each script that has become active since it was last seen.
		/// </summary>
		internal static void Enable (IEnumerable<MonoBehaviour> scripts) {
			foreach (MonoBehaviour script in scripts.ToList()) {
				bool live = Live(script);
				if (live && !script.wasEnabled) {
					script.wasEnabled = true;
					Call(script, "OnEnable");
				}
				script.wasEnabled = live;
			}
		}

		/// <summary>
		/// Runs one frame of 1/60 s: OnEnable, Start, Update, coroutines, sounds, then the destroys and
		/// the level load that the frame asked for.
		/// </summary>
		public static void Frame () {
			frame++;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			Enable(scripts);
			foreach (MonoBehaviour script in scripts.Where(s => Live(s) && !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(s => Live(s) && s.started)) {
				Call(script, "Update");
			}
			foreach (Routine routine in routines.Where(r => r.frame != frame && Time.time >= r.until).ToList()) {
				routines.Remove(routine);
				Resume(routine);
			}
			foreach (AudioSource source in objects.SelectMany(o => o.components.OfType<AudioSource>()).ToList()) {
				source.Advance();
			}
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 1 / 60f;
			foreach (GameObject o in dead.OfType<GameObject>()) {
				Kill(o);
			}
			dead.Clear();
			Input.down.Clear();
			Input.up.Clear();
			if (nextLevel >= 0) {
				int level = nextLevel;
				nextLevel = -1;
				Load(level);
			}
		}

		internal static void Resume (Routine routine) {
			routine.frame = frame;
			if (routine.owner && routine.steps.MoveNext()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.until = Time.time + (wait != null ? wait.seconds : 0);
				routines.Add(routine);
			}
		}

		/// <summary>
		/// The text view of the screen: each shown sprite with its path and place.
		/// </summary>
		public static IEnumerable<string> Screen () {
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy)) {
				Renderer renderer = o.renderer;
				exSprite sprite = o.GetComponent<exSprite>();
				if ((renderer && renderer.enabled) || (sprite && sprite.enabled)) {
					string line = o.name + " at " + o.transform.position.x + "," + o.transform.position.y;
					for (Transform t = o.transform.parent; t != null; t = t.parent) {
						line = t.gameObject.name + "/" + line;
					}
					if (sprite) {
						line += (sprite.atlas ? " " + sprite.GetCurrentElement().name : "") + " alpha " + sprite.color.a.ToString("0.00");
					}
					yield return line;
				}
			}
		}
	}
}
