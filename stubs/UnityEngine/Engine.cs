// Stand-in for the Unity player loop and its static services (Time, Input, Application,
// PlayerPrefs, Screen, Debug, Gizmos). Engine is what the host calls: it registers levels, marks
// prefabs, hands in touches and keys, and runs one frame per call. PlayerPrefs are kept in memory,
// or in a file when the host names one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<Object, float> destroyQueue = new Dictionary<Object, float>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static double fixedPending;

		/// <summary>The level names in build order, and the host's code that builds a level by name.</summary>
		public static string[] levels = new string[0];
		public static Action<string> buildLevel;

		/// <summary>What OnGUI drew in the last frame, and the sounds played since the host cleared the list.</summary>
		public static readonly List<string> drawn = new List<string>();
		public static readonly List<string> sounds = new List<string>();

		/// <summary>Touches and keys of the next frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keys = new List<KeyCode>();

		public static bool quit;

		/// <summary>Marks a host-made object and its children as a prefab: out of the frame, cloned by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Empties the scene and the engine's state.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			drawn.Clear();
			sounds.Clear();
			keys.Clear();
			touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			Physics.contacts.Clear();
			Application.pending = null;
			Application.loading = false;
			Application.loadedLevel = 0;
			Time.time = 0;
			Time.timeScale = 1;
			fixedPending = 0;
			quit = false;
		}

		public static void Frame(float delta)
		{
			if (Application.pending != null) LoadLevel();

			// smoothDeltaTime is the same as deltaTime in this stub; Unity smooths it over recent
			// frames.
			Time.deltaTime = Time.smoothDeltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> fresh = Behaviours(false);
			foreach (MonoBehaviour b in fresh) b.started = true;
			// Awake and OnEnable run at the start of the first frame that sees the behaviour,
			// unlike Unity, where Awake and OnEnable run as soon as the object is made.
			foreach (MonoBehaviour b in fresh) Call(b, "Awake", null);
			foreach (MonoBehaviour b in fresh) Call(b, "OnEnable", null);
			foreach (MonoBehaviour b in fresh) Call(b, "Start", null);

			if (Time.timeScale > 0)
			{
				float frameDelta = Time.deltaTime;
				for (fixedPending += frameDelta; fixedPending >= Time.fixedDeltaTime - 1e-6; fixedPending -= Time.fixedDeltaTime)
				{
					Time.deltaTime = Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Physics.Step();
				}
				Time.deltaTime = frameDelta;
			}

			Broadcast("Update");
			foreach (NavMeshAgent agent in Live<NavMeshAgent>()) agent.Step();

			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.Dead) c.done = true;
				else if (!c.done && Time.time >= c.resumeAt) c.Step();
			}
			coroutines.RemoveAll(c => c.done);

			drawn.Clear();
			GUI.windows.Clear();
			Broadcast("OnGUI");

			foreach (KeyValuePair<Object, float> due in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(due.Key);
				Kill(due.Key);
			}
			Application.loading = Application.pending != null;
		}

		static void LoadLevel()
		{
			string name = Application.pending;
			Application.pending = null;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Kill(o);
			Application.loadedLevel = Array.IndexOf(levels, name);
			buildLevel(name);
		}

		static void Kill(Object obj)
		{
			if (obj.Dead) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			KillTree(go);
		}

		static void KillTree(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) KillTree(child.gameObject);
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject o in objects.ToList())
				if (o.Live)
					foreach (T c in o.components.OfType<T>().ToList())
						if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)(object)c).enabled)) yield return c;
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			return Live<MonoBehaviour>().Where(b => b.started == started).ToList();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				if (b.enabled && !b.Dead && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		/// <summary>Calls a message method by reflection, if the behaviour has one.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			Tuple<Type, string> key = Tuple.Create(b.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) return;
			object[] args = null;
			if (arg != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new[] { p.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p) };
			}
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Clones a whole GameObject hierarchy; references into the original point into the clone.</summary>
		internal static Object Clone(Object original, Tuple<Vector3, Quaternion> pose)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = pose == null ? source.transform.position : pose.Item1;
			copy.transform.localRotation = pose == null ? source.transform.rotation : pose.Item2;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component to = pair.Value as Component;
				if (to == null || to is Transform) continue;
				for (Type t = to.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(pair.Key);
						Object reference = value as Object, mapped;
						if (reference != null && map.TryGetValue(reference, out mapped)) value = mapped;
						f.SetValue(to, value);
					}
				to.Cloned();
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				Transform childCopy = CopyTree(child.gameObject, map).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Backspace, Escape }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches; } }

		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>
		/// GetKey is true only in the frame the host hands the key in, as GetKeyDown; Unity's
		/// GetKey stays true for every frame the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity gives the size of the actual screen or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		internal static string pending;
		internal static bool loading;

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.levels[loadedLevel]; } }

		/// <summary>True from the LoadLevel call to the end of the next frame, at whose start the level loads.</summary>
		public static bool isLoadingLevel { get { return loading; } }
		public static string unityVersion { get { return "4.6.9f1"; } }

		public static void LoadLevel(string name) { pending = name; loading = true; }
		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }

		/// <summary>Keeps the values in this file, as Unity keeps them between launches: read now, written on each change.
		/// One key a line: key, type and value, split by tabs.</summary>
		public static void KeepIn(string path)
		{
			file = path;
			if (!File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(line => line.Split('\t')))
				values[p[0]] = p[1] == "int" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
		}

		static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + ((IFormattable)v.Value).ToString(null, CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Does nothing in this stub; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Does nothing in this stub; Unity draws the gizmo in the editor.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
