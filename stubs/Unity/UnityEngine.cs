// Stand-in for the Unity engine (namespace UnityEngine): only the members the app's scripts and the
// start call. It is not Unity: scenes, rendering and devices are not rebuilt. The player loop is the
// Engine class at the end; the start (host/) builds each scene's objects through Engine.SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// A deep copy of the object and its children, named name + "(Clone)", a root of the open scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; a component throws, unlike Unity, which copies
			// the component's object and returns the copied component. Rotation is ignored. The
			// copied scripts are not registered with the loop, so they get no Awake, Start or
			// Update, unlike Unity.
			GameObject copy = ((GameObject)original).CloneTree();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Engine.roots.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is destroyed here, and at once. A component passed here is left
			// alone, unlike Unity, which removes it. Unity also waits until the end of the frame
			// and sends OnDestroy.
			GameObject target = obj as GameObject;
			if (target != null)
				target.DestroyTree();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject target = obj as GameObject ?? ((Component)obj).gameObject;
			target.keepOnLoad = true;
		}

		public override string ToString()
		{
			// Gives only the name, where Unity adds the type in parentheses.
			return name;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		private bool active = true;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool joinScene)
		{
			this.name = name;
			// Every object gets a RectTransform here, while Unity gives a plain Transform to an
			// object made with new GameObject.
			RectTransform rect = new RectTransform();
			rect.gameObject = this;
			components.Add(rect);
			if (joinScene)
				Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes. Unity also sends OnEnable or OnDisable and wakes scripts that
			// have not yet had Awake.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.Register((MonoBehaviour)component);
			return component;
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component own = GetComponent(type);
			if (own != null)
				return own;
			foreach (Transform child in transform.children)
			{
				Component found = child.gameObject.GetComponentInChildren(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// Calls the named method, public or private, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
				if (method == null)
					continue;
				received = true;
				Engine.Invoke(script, method, value == null ? null : new object[] { value });
			}
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Without "/": the first active object of that name. With "/": the first segment is an active
		/// root, and the rest descends child by child by name, reaching inactive children too.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (!name.Contains('/'))
				return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			string[] parts = name.Split('/');
			GameObject current = Engine.roots.FirstOrDefault(g => g.name == parts[0] && g.activeSelf);
			for (int i = 1; current != null && i < parts.Length; i++)
			{
				Transform child = current.transform.FindChild(parts[i]);
				current = child == null ? null : child.gameObject;
			}
			return current;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		/// <summary>
		/// A tag that is not defined gives an empty result here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal GameObject CloneTree()
		{
			GameObject copy = new GameObject(name, false);
			copy.tag = tag;
			copy.active = active;
			copy.components.Clear();
			foreach (Component component in components)
				copy.components.Add(component.CloneFor(copy));
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree().transform.SetParent(copy.transform);
			return copy;
		}

		internal void DestroyTree()
		{
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			Engine.roots.Remove(this);
			MarkDestroyed();
		}

		private void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component CloneFor(GameObject owner)
		{
			// MemberwiseClone copies every field, private ones too, and shares the objects they
			// refer to. Unity copies serialized fields and points references within the copied
			// hierarchy at the copies.
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent { get { return parentTransform; } }

		public IList<Transform> Children { get { return children; } }

		public void SetParent(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else
				Engine.roots.Add(gameObject);
		}

		/// <summary>
		/// Matches only a direct child's exact name, while Unity's Find also follows a path written
		/// with /.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		internal override Component CloneFor(GameObject owner)
		{
			Transform copy = (Transform)base.CloneFor(owner);
			copy.parentTransform = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Coroutine
	{
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// A named image; the stand-in keeps only the name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Animator : Component
	{
		public string state;

		/// <summary>
		/// Only records the state name; nothing animates and no transition runs, unlike Unity's
		/// Animator.
		/// </summary>
		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	/// <summary>
	/// An HTTP GET started at once; text is the body ("" on failure) and error the failure, once done.
	/// </summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<string> request;
		private string failure;

		public WWW(string url)
		{
			request = Get(url);
		}

		private async Task<string> Get(string url)
		{
			try
			{
				return await client.GetStringAsync(url);
			}
			catch (Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }

		public string error { get { return request.IsCompleted ? failure : null; } }

		public string text { get { return request.IsCompleted ? request.Result : ""; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		English,
		Korean,
		Unknown
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup { get { return (float)Engine.clock.Elapsed.TotalSeconds; } }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touching ? 1 : 0; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && Engine.escaping;
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A stable id of this machine: a hash of its machine id, or of its name where there is none.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
			}
		}
	}

	public static class Application
	{
		/// <summary>
		/// Set by the start's --offline option.
		/// </summary>
		public static bool offline;

		public static string loadedLevelName { get; internal set; }

		public static NetworkReachability internetReachability
		{
			get { return offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only Korean and English are told apart, and every other language gives Unknown,
				// where Unity names many more.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko":
						return SystemLanguage.Korean;
					case "en":
						return SystemLanguage.English;
					default:
						return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// There is no browser here: the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}
	}

	/// <summary>
	/// Resources/&lt;name&gt;.xml as a TextAsset, Resources/&lt;name&gt;.png as a Sprite of that name.
	/// </summary>
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path + ".xml");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}

		public static Object Load(string path, Type type)
		{
			if (type == typeof(Sprite))
				return File.Exists(Path.Combine(folder, path + ".png")) ? new Sprite(path) : null;
			return Load(path);
		}
	}

	/// <summary>
	/// Kept in the file PlayerPrefs.txt beside the program, so that a second start
	/// reads what the first wrote.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] pair = line.Split('\t');
						values[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
					}
			}
			return values;
		}

		private static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		public static int GetInt(string key)
		{
			string value;
			return Values().TryGetValue("int:" + key, out value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set("int:" + key, value.ToString());
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values().TryGetValue("string:" + key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set("string:" + key, value);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	/// <summary>
	/// The player loop, played by the start: it builds scenes through SceneBuilder, runs frames
	/// (Start, Update, coroutines, scene loads) and delivers the start's touches and keys.
	/// </summary>
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int yieldFrame;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static string pendingScene;
		internal static bool touching;
		internal static bool escaping;
		private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static bool building;
		private static bool touchNext;
		private static bool escapeNext;
		private static int frame;
		private static double lastFrame;

		/// <summary>
		/// Makes the named scene's objects; set by the start.
		/// </summary>
		public static Action<string> SceneBuilder;

		/// <summary>
		/// Empties the scene and the loop, for a new start in the same process.
		/// </summary>
		public static void Reset()
		{
			roots.Clear();
			scripts.Clear();
			routines.Clear();
			pendingScene = null;
			touchNext = escapeNext = touching = escaping = false;
			Application.loadedLevelName = null;
		}

		/// <summary>
		/// Keeps the object out of the scene, as a prefab to instantiate.
		/// </summary>
		public static GameObject MakePrefab(GameObject obj)
		{
			roots.Remove(obj);
			return obj;
		}

		public static void Touch()
		{
			touchNext = true;
		}

		public static void Escape()
		{
			escapeNext = true;
		}

		/// <summary>
		/// Destroys every root not kept on load, builds the named scene, then calls Awake on every new
		/// script in creation order.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject root in roots.ToList())
				if (!root.keepOnLoad)
					root.DestroyTree();
			scripts.RemoveAll(s => s.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			Application.loadedLevelName = name;
			building = true;
			SceneBuilder(name);
			building = false;
			foreach (MonoBehaviour script in scripts.ToList())
				if (!script.awoken && script.gameObject.activeInHierarchy)
					Awake(script);
		}

		internal static void Register(MonoBehaviour script)
		{
			scripts.Add(script);
			if (!building)
				Awake(script);
		}

		private static void Awake(MonoBehaviour script)
		{
			script.awoken = true;
			Send(script, "Awake");
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			return roots.ToList().SelectMany(Tree);
		}

		private static IEnumerable<GameObject> Tree(GameObject obj)
		{
			yield return obj;
			foreach (Transform child in obj.transform.children.ToList())
				foreach (GameObject inner in Tree(child.gameObject))
					yield return inner;
		}

		/// <summary>
		/// Runs the routine at once up to its first yield; it then resumes once a frame after Update.
		/// </summary>
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine))
				routines.Add(routine);
			return new Coroutine();
		}

		private static bool Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			routine.yieldFrame = frame;
			return true;
		}

		internal static void Invoke(MonoBehaviour script, MethodInfo method, object[] args)
		{
			try
			{
				object result = method.Invoke(script, args);
				if (result is IEnumerator)
					StartRoutine(script, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		private static void Send(MonoBehaviour script, string message)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method != null)
				Invoke(script, method, null);
		}

		private static void Report(Exception e)
		{
			Console.Error.WriteLine("exception: " + e);
		}

		private static bool Live(MonoBehaviour script)
		{
			return !script.destroyed && script.gameObject.activeInHierarchy && roots.Contains(script.transform.RootObject());
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, then a scene load that was asked for.
		/// </summary>
		public static void RunFrame()
		{
			frame++;
			double now = clock.Elapsed.TotalSeconds;
			Time.deltaTime = (float)Math.Min(now - lastFrame, 1.0 / 3);
			lastFrame = now;
			touching = touchNext;
			escaping = escapeNext;
			touchNext = escapeNext = false;
			foreach (MonoBehaviour script in scripts.ToList())
				if (script.awoken && !script.started && Live(script))
				{
					script.started = true;
					Send(script, "Start");
				}
			foreach (MonoBehaviour script in scripts.ToList())
				if (script.started && Live(script))
					Send(script, "Update");
			foreach (Routine routine in routines.ToList())
			{
				WWW waiting = routine.body.Current as WWW;
				if (routine.owner.destroyed)
					routines.Remove(routine);
				else if (routine.yieldFrame < frame && (waiting == null || waiting.isDone) && !Step(routine))
					routines.Remove(routine);
			}
			touching = escaping = false;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		public static bool Busy
		{
			get { return pendingScene != null || routines.Count > 0 || scripts.Any(s => s.awoken && !s.started && Live(s)); }
		}

		/// <summary>
		/// Runs at least one frame, then frames until nothing waits, at most maxSeconds, then one
		/// more frame, as the engine keeps running frames between a user's touches.
		/// </summary>
		public static void RunUntilIdle(double maxSeconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			do
			{
				RunFrame();
				Thread.Sleep(5);
			}
			while (Busy && watch.Elapsed.TotalSeconds < maxSeconds);
			RunFrame();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour script in scripts.ToList())
				if (!script.destroyed)
					Send(script, "OnApplicationQuit");
		}

		internal static GameObject RootObject(this Transform transform)
		{
			while (transform.parent != null)
				transform = transform.parent;
			return transform.gameObject;
		}
	}
}
