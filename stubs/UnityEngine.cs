// Stand-in for the Unity engine, which is not on this machine: not the engine, only the members that
// the game's scripts and the start program call. It holds one scene of objects, wakes their scripts
// once the scene is built, runs their frames, coroutines and Invokes over game time, and prints one
// line for each animation, particle effect, sound and scene load that the screen and speaker would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and accepts any Object, this stub
		/// removes the object and its children at once and accepts only a GameObject; a Component
		/// argument throws an InvalidCastException.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Transform t = ((GameObject)obj).transform;
			t.parent = null;
			Drop(t);
		}

		static void Drop(Transform t)
		{
			Engine.objects.Remove(t.gameObject);
			foreach (Transform child in t.children)
				Drop(child);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating calls no OnDisable in this stub, unlike Unity, which calls OnDisable on the
		/// scripts that were active.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Engine.Wake(this);
		}

		/// <summary>
		/// Unity calls Awake and OnEnable at once when a script is added to an active object; this
		/// stub calls neither here and leaves both to Engine.Wake.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		List<Tuple<IEnumerator, double>> coroutines = new List<Tuple<IEnumerator, double>>();
		List<Tuple<string, double>> invokes = new List<Tuple<string, double>>();

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add(Tuple.Create(routine, Engine.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(Tuple.Create(methodName, Engine.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Item1 == methodName);
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal void Tick()
		{
			if (enabled)
				Call("Update");
			foreach (var c in coroutines.Where(c => c.Item2 <= Engine.time + 0.001).ToList())
			{
				coroutines.Remove(c);
				StartCoroutine(c.Item1);
			}
			foreach (var i in invokes.Where(i => i.Item2 <= Engine.time + 0.001).ToList())
			{
				invokes.Remove(i);
				Call(i.Item1);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				t = t == null ? null : t.children.FirstOrDefault(c => c.gameObject.name == part);
			return t;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, offsetMin, offsetMax;
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Console.WriteLine("animation " + stateName + " on " + name);
		}

		public bool GetBool(string boolName)
		{
			return bools.ContainsKey(boolName) && bools[boolName];
		}

		public void SetBool(string boolName, bool value)
		{
			bools[boolName] = value;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Collider2D : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Console.WriteLine("particles " + name);
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("sound " + name);
		}
	}

	public class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
		// Set by the scene that holds the camera.
		public static Camera main;

		// The screen and the world share one scale here.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Button 0 only; the host sets these fields for its frames.
	public static class Input
	{
		public static bool buttonDown, button, buttonUp;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int index) { return buttonDown; }
		public static bool GetMouseButton(int index) { return button; }
		public static bool GetMouseButtonUp(int index) { return buttonUp; }
	}

	// Kept in a text file, a "key<TAB>value" line each; Load is the launch's read of that file.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> prefs;

		public static void Load(string path)
		{
			file = path;
			prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static string GetString(string key)
		{
			return HasKey(key) ? prefs[key] : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("scene " + name);
			Engine.objects.Clear();
			loadedLevelName = name;
			Engine.scenes[name]();
			foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null).ToList())
				Engine.Wake(go);
		}
	}

	// The host's side of the engine: the scenes it builds by name, the current scene's objects, game time.
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static double time;

		// Awake the first time an object is active, OnEnable each time it becomes active.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!script.awake)
				{
					script.awake = true;
					script.Call("Awake");
				}
				if (script.enabled)
					script.Call("OnEnable");
			}
			foreach (Transform child in go.transform.children.ToList())
				Wake(child.gameObject);
		}

		public static void Frame()
		{
			// Each frame advances game time by a fixed 0.02 seconds, where Unity's frame time
			// varies.
			time += 0.02;
			foreach (GameObject go in objects.ToList())
				if (objects.Contains(go) && go.activeInHierarchy)
					foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
						script.Tick();
		}

		public static void Run(double seconds)
		{
			for (double end = time + seconds; time < end - 0.001; )
				Frame();
		}

		public static void SendMessage(GameObject go, string methodName, object value)
		{
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class GraphicRaycaster : Behaviour
	{
	}
}
