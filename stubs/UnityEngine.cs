// Stand-in for the Unity engine, which can't run here: only the members that src/ calls and the few
// that the example needs to play the engine's part (scene objects, messages, frames and time).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		// Turning an inactive object on sends OnEnable to its scripts.
		public void SetActive (bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling) {
				Send ("OnEnable", null);
			}
		}

		// Calls the named method on each script of this object. Inactive objects get no messages.
		public void SendMessage (string methodName, object value = null) {
			if (activeInHierarchy) {
				Send (methodName, value);
			}
		}

		void Send (string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				script.Receive (methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return SceneManager.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		readonly List<(float due, string methodName)> invokes = new List<(float, string)> ();

		// Runs the named method once time seconds of scaled time have passed.
		public void Invoke (string methodName, float time) {
			invokes.Add ((Time.time + time, methodName));
		}

		// The engine's part, once a frame: runs the invokes that are due.
		public void RunDueInvokes () {
			foreach (var due in invokes.Where (i => i.due <= Time.time).ToList ()) {
				invokes.Remove (due);
				Receive (due.methodName, null);
			}
		}

		// Calls the named method, of any access, passing value where the method takes one.
		internal void Receive (string methodName, object value) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, method.GetParameters ().Length == 0 ? null : new [] { value });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();

		public Transform GetChild (int index) {
			return children [index];
		}

		public void SetParent (Transform newParent) {
			parent = newParent;
			newParent?.children.Add (this);
		}
	}

	public record struct Vector3 (float x, float y, float z);

	public class Collider : Component {
	}

	public class AudioClip {
	}

	// There is no sound device: PlayOneShot plays nothing.
	public class AudioSource : Component {
		public float volume = 1f;

		public void PlayOneShot (AudioClip clip) {
		}
	}

	// Kept in memory for the run; unknown keys read 0.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public enum RuntimePlatform {
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer,
		Android
	}

	public static class Application {
		// The platform this runs on; never Android unless a test sets it.
		public static RuntimePlatform platform = OperatingSystem.IsWindows () ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS () ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
	}

	public static class Time {
		public static float timeScale = 1f;
		// Scaled seconds since the start; the engine (the example) moves it on each frame.
		public static float time;
	}
}
