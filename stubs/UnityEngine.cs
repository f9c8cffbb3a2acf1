// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which no registry serves: only the
// members that src/ calls, plus Engine, Input.Press/Click and Animation.AddClip for the host's part.
// One scene in memory, a frame loop with Awake/Start/Update and coroutines, ray casts against
// axis-aligned box colliders, level loads that keep DontDestroyOnLoad objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	// src/ names the namespace and none of its types; a namespace is seen only through a type.
	internal class Namespace { }
}

namespace UnityEngine
{
	/// <summary>The host's part: runs frames and clears the scene.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static int frame;
		internal static double time;
		internal static IEnumerable<Component> activeComponents => scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components);

		public static void Frame ()
		{
			frame++;
			time += Time.deltaTime;
			var behaviours = activeComponents.OfType<MonoBehaviour> ().ToList ();
			foreach (var b in behaviours.Where (b => !b.awoken && b)) {
				b.awoken = true;
				b.Call ("Awake");
			}
			foreach (var b in behaviours.Where (b => !b.started && b.runs)) {
				b.started = true;
				if (b.Call ("Start") is IEnumerator routine)
					b.StartCoroutine (routine);
			}
			foreach (var b in behaviours.Where (b => b.started && b.runs))
				b.Call ("Update");
			// Newest first, so a coroutine waiting on a nested one resumes in the frame that ends it.
			foreach (var c in coroutines.AsEnumerable ().Reverse ().ToList ())
				c.Step ();
			coroutines.RemoveAll (c => c.done);
			Input.Clear ();
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame ();
		}

		/// <summary>Runs frames for this many seconds of unscaled time.</summary>
		public static void Run (float seconds) => Frames ((int)Math.Round (seconds * 60));

		/// <summary>A new, empty scene, with the engine's state as at launch.</summary>
		public static void Reset ()
		{
			foreach (var o in scene.ToList ())
				Object.Destroy (o);
			coroutines.Clear ();
			Input.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = Application.openedURL = null;
			Application.quit = false;
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool (Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Destruction happens at once here, whereas Unity destroys at the end of the frame.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject g) {
				foreach (var child in Engine.scene.Where (x => x.transform.parent == g.transform).ToList ())
					Destroy (child);
				Engine.scene.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			} else if (o is Component c)
				c.gameObject.components.Remove (c);
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		/// <summary>
		/// Copies only the object's own components, shallowly and without children, and the copy
		/// wakes on the next frame. Unity clones the whole hierarchy and calls Awake inside
		/// Instantiate.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			foreach (var c in source.components.Where (c => c is not Transform)) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.components.Add (clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static Object FindObjectOfType (Type type) => Engine.activeComponents.FirstOrDefault (type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool keptOnLoad => kept || transform.parent != null && transform.parent.gameObject.keptOnLoad;

		public void SetActive (bool value) => activeSelf = value;

		/// <summary>
		/// Awake waits for the next Frame here, whereas Unity calls it inside AddComponent on an
		/// active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>A name with slashes is a path down the hierarchy.</summary>
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (o => o.activeInHierarchy && (o.path == name || o.path.EndsWith ("/" + name)));
		string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

		/// <summary>
		/// Here an undefined tag just finds nothing, whereas Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal bool runs => enabled && this && gameObject.activeInHierarchy;

		internal object Call (string method, params object[] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public Coroutine StartCoroutine (string methodName, object value = null) =>
			StartCoroutine ((IEnumerator)(value == null ? Call (methodName) : Call (methodName, value)));
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waitingFor;
		double resumeAt;
		int lastFrame = -1;

		internal void Step ()
		{
			if (!owner || !owner.gameObject.activeInHierarchy)
				done = true;
			if (done || lastFrame == Engine.frame || Engine.time < resumeAt || waitingFor is Coroutine { done: false })
				return;
			lastFrame = Engine.frame;
			done = !routine.MoveNext ();
			waitingFor = routine.Current;
			if (waitingFor is WaitForSeconds wait)
				resumeAt = Engine.time + wait.seconds - 1e-6;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * new Vector3 (1, 0, 0);
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public void Translate (Vector3 translation) => position += rotation * translation;
		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers);
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
		public void LookAt (Vector3 point) => rotation = Quaternion.LookRotation (point - position);
		public void LookAt (Transform target) => LookAt (target.position);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed sixtieth of a second scaled by timeScale, not the measured frame time Unity
		/// gives.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public enum KeyCode { A, Escape, Return }

	public static class Input
	{
		static readonly HashSet<string> keys = new HashSet<string> ();
		static readonly HashSet<int> buttons = new HashSet<int> ();
		public static Vector3 mousePosition;

		public static bool GetKeyDown (string name) => keys.Contains (name);
		public static bool GetKeyDown (KeyCode key) => GetKeyDown (key.ToString ().ToLower ());
		public static bool GetMouseButtonDown (int button) => buttons.Contains (button);

		/// <summary>The host presses a key, or clicks, for the next frame only.</summary>
		public static void Press (string name) => keys.Add (name);
		public static void Press (KeyCode key) => Press (key.ToString ().ToLower ());
		public static void Click (int button = 0) => buttons.Add (button);

		internal static void Clear ()
		{
			keys.Clear ();
			buttons.Clear ();
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName, openedURL;
		public static bool quit;

		/// <summary>
		/// loadedLevelName becomes the index as text, whereas Unity gives the scene's own name.
		/// </summary>
		public static void LoadLevel (int index) => Load (index, index.ToString ());
		/// <summary>
		/// Keeps the old loadedLevel index, whereas Unity sets the index of the scene it loaded.
		/// </summary>
		public static void LoadLevel (string name) => Load (loadedLevel, name);

		static void Load (int index, string name)
		{
			foreach (var o in Engine.scene.Where (o => !o.keptOnLoad).ToList ())
				Object.Destroy (o);
			loadedLevel = index;
			loadedLevelName = name;
			Debug.Log ("Loaded level " + name);
		}

		public static void OpenURL (string url) => Debug.Log ("Opened " + (openedURL = url));

		public static void Quit ()
		{
			quit = true;
			Debug.Log ("Quit");
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		// These draw in the Scene view only.
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 direction, Color color) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		// The float form includes max.
		public static float Range (float min, float max) => min + (max - min) * random.Next (0x1000001) / (float)0x1000000;
	}

	public struct Color
	{
		public float r, g, b;
		public static Color red => new Color { r = 1 };
		public static Color yellow => new Color { r = 1, g = 0.92f };
	}
}
