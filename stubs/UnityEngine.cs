// Stand-in for the Unity engine, which is not rebuilt here: only the members this project calls.
// It draws nothing and computes no game results. Engine.RunFrame does the host's part of a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		/// <summary>
		/// With no values this returns Infinity; Unity's Mathf.Min returns 0 for an empty array.
		/// </summary>
		public static float Min(params float[] values) { float m = Infinity; foreach (float v in values) m = Math.Min(m, v); return m; }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Cos(float radians) { return (float)Math.Cos(radians); }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool[] mouseButtons = new bool[3];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		/// <summary>
		/// An axis that was never set reads 0 here, where Unity throws an ArgumentException for an
		/// axis not set up.
		/// </summary>
		public static float GetAxisRaw(string name) { float value; axes.TryGetValue(name, out value); return value; }
	}

	public class Object {
		public static T[] FindObjectsOfType<T>() {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.scene) if (g.activeSelf) foreach (Component c in g.components) if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.scene.Add(this); }
		public bool activeSelf { get { return active; } }
		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable, which this stub never
		/// does.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component {
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		// Turns a local direction by the yaw of forward.
		public Vector3 TransformDirection(Vector3 direction) {
			Vector3 f = new Vector3(forward.x, 0, forward.z).normalized;
			return new Vector3(f.z, 0, -f.x) * direction.x + new Vector3(0, direction.y, 0) + f * direction.z;
		}
	}

	public class Animator : Component {
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private HashSet<string> triggers = new HashSet<string>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float value; floats.TryGetValue(name, out value); return value; }
		/// <summary>
		/// A trigger stays set for good here, so GetBool keeps reporting it; in Unity a transition
		/// that fires on a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public bool GetBool(string name) { return triggers.Contains(name); }
	}

	// A camera looking straight down: screen (x, y) is ground (x, 0, y).
	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// Camera.main is the camera added last; Unity finds an enabled camera tagged MainCamera.
		/// </summary>
		private void Awake() { main = this; }
		public Vector3 ScreenToWorldPoint(Vector3 screen) { return new Vector3(screen.x, 0, screen.y); }
	}

	// The host's part of Unity's player loop.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();

		// Start for each active behaviour not yet started, then Update for each.
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray()) if (g.activeSelf) foreach (Component c in g.components) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours) if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours) if (b.gameObject.activeSelf) Call(b, "Update");
		}

		internal static void Call(Component component, string method) {
			for (Type t = component.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { m.Invoke(component, null); return; }
			}
		}
	}
}
