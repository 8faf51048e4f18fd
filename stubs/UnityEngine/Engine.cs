// Stand-in for the Unity engine (not Unity's code). Engine is the stand-in's own class, not Unity's:
// through it the host (example/ and the tests) registers scenes and prefabs, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<Tuple<float, GameObject, Action>> later = new List<Tuple<float, GameObject, Action>> ();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo> ();
		static bool buildingPrefab;
		static string sceneToLoad;
		static int frame;

		public static string sceneName { get; private set; }
		public static bool quit { get; internal set; }

		// Forgets all scenes and prefabs and sets the clock to 0; a scene is loaded next
		public static void Reset () {
			scenes.Clear ();
			prefabs.Clear ();
			Time.time = 0f;
			quit = false;
			sceneToLoad = null;
		}

		// Scenes in build order: the first is build index 0
		public static void AddScene (string name, Action build) {
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		// The object that build makes is kept out of the scene, for Resources.Load
		public static void AddPrefab (string name, Func<GameObject> build) {
			buildingPrefab = true;
			prefabs[name] = build ();
			buildingPrefab = false;
		}

		internal static GameObject Prefab (string name) {
			return prefabs.ContainsKey (name) ? prefabs[name] : null;
		}

		internal static void RequestScene (string name) {
			sceneToLoad = name;
		}

		internal static void RequestScene (int index) {
			sceneToLoad = scenes[index].Key;
		}

		public static void LoadScene (string name) {
			foreach (GameObject go in objects.ToArray ())
				go.destroyed = true;
			objects.Clear ();
			coroutines.Clear ();
			later.Clear ();
			Physics.Clear ();
			sceneName = name;
			scenes.First (scene => scene.Key == name).Value ();
			foreach (GameObject go in objects.ToArray ())
				Send (go, "Awake");
			foreach (GameObject go in objects.ToArray ())
				Send (go, "OnLevelWasLoaded");
			StartScripts ();
		}

		static void StartScripts () {
			foreach (MonoBehaviour script in Scripts ().Where (script => !script.started)) {
				script.started = true;
				Call (script, "Start");
			}
		}

		internal static void Add (GameObject go) {
			if (!buildingPrefab)
				objects.Add (go);
		}

		// Awake on a new object and its children
		internal static void Awake (GameObject go) {
			Send (go, "Awake");
			foreach (Transform child in go.transform.children)
				Awake (child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<MonoBehaviour> ())
				.Where (script => script.enabled).ToArray ();
		}

		internal static void Send (GameObject go, string message, params object[] args) {
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour> ().ToArray ())
				Call (script, message, args);
		}

		// Calls a script's method by name, private or public; an exception is printed and ends that call only
		internal static object Call (MonoBehaviour script, string name, params object[] args) {
			var key = Tuple.Create (script.GetType (), name, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods[key] = method = script.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args.Length);
			if (method == null)
				return null;
			try {
				return method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
				return null;
			}
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine, owner = owner };
			if (Step (coroutine))
				coroutines.Add (coroutine);
			return coroutine;
		}

		// Runs a coroutine to its next yield; false once it has ended
		static bool Step (Coroutine coroutine) {
			try {
				if (!coroutine.routine.MoveNext ())
					return false;
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				return false;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.wakeTime = wait == null ? 0f : Time.time + wait.seconds;
			coroutine.wakeFrame = frame + 1;
			return true;
		}

		internal static void Later (float time, GameObject owner, Action action) {
			later.Add (Tuple.Create (Time.time + time, owner, action));
		}

		// One frame: Start, physics, Update, coroutines, invokes, OnGUI, then a requested scene load
		public static void Frame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			StartScripts ();
			Physics.Step (deltaTime);
			foreach (MonoBehaviour script in Scripts ())
				Call (script, "Update");
			coroutines.RemoveAll (c => !c.owner.gameObject.activeInHierarchy);
			foreach (Coroutine coroutine in coroutines.Where (c => c.wakeFrame <= frame && c.wakeTime <= Time.time).ToArray ())
				if (coroutine.owner.gameObject.activeInHierarchy && !Step (coroutine))
					coroutines.Remove (coroutine);
			foreach (var item in later.Where (item => item.Item1 <= Time.time).ToArray ()) {
				later.Remove (item);
				if (!item.Item2.destroyed)
					item.Item3 ();
			}
			foreach (MonoBehaviour script in Scripts ())
				Call (script, "OnGUI");
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene (name);
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static int targetFrameRate;

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			return Engine.Prefab (path);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.RequestScene (sceneName);
		}

		public static void LoadScene (int sceneBuildIndex) {
			Engine.RequestScene (sceneBuildIndex);
		}
	}
}
