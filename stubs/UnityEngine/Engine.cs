// Stand-in for the Unity engine's player loop and services (scene tree, Start/Update, coroutines,
// Destroy at the end of a frame, Instantiate as a deep copy, Resources, Application, Input, Camera,
// Physics2D, WWW, audio, sprites). The host (stubs/Player) loads scenes and runs frames through
// Engine; nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> s_Roots = new List<GameObject>();
		internal static List<Object> s_DestroyQueue = new List<Object>();
		static string s_PendingScene;

		/// <summary>Builds the named scene (set by the host): called by LoadLevel at the end of a frame.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Scripts each prefab carries, by prefab name (set by the host).</summary>
		public static Dictionary<string, Type[]> PrefabScripts = new Dictionary<string, Type[]>();
		/// <summary>The object the pointer is over (its Collider2D answers OverlapPoint).</summary>
		public static GameObject PointerTarget;
		/// <summary>Exceptions thrown by the scripts' callbacks, as printed to the console.</summary>
		public static List<Exception> Exceptions = new List<Exception>();
		public static string LoadedScene { get; private set; }

		public static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

		/// <summary>Clears the scene and builds the named one at once.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in s_Roots.ToArray()) MarkDestroyed(go);
			s_Roots.Clear();
			s_DestroyQueue.Clear();
			LoadedScene = name;
			if (SceneBuilder != null) SceneBuilder(name);
		}

		internal static void RequestScene(string name) { s_PendingScene = name; }

		/// <summary>One frame: Start then Update of every enabled script on an active object, coroutines, then pending Destroy and scene loads.</summary>
		public static void Frame()
		{
			// Input handlers (a click, a tap) run inside the previous frame in Unity: what they destroyed is gone before this one.
			DestroyQueued();
			List<MonoBehaviour> scripts = ActiveScripts();
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
				mb.m_Started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Destroyed || !mb.isActiveAndEnabled || !mb.m_Started) continue;
				Call(mb, "Update");
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb.m_Coroutines.ToArray())
					if (!Step(co)) mb.m_Coroutines.Remove(co);
			}
			EndOfFrame();
		}

		static void DestroyQueued()
		{
			foreach (Object o in s_DestroyQueue.ToArray()) DestroyNow(o);
			s_DestroyQueue.Clear();
		}

		internal static void EndOfFrame()
		{
			DestroyQueued();
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadScene(name);
			}
		}

		static List<MonoBehaviour> ActiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in s_Roots.ToArray())
				foreach (GameObject go in Walk(root, false))
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>The object and its descendants, depth first (only active ones unless includeInactive).</summary>
		public static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
		{
			if (!includeInactive && !go.m_ActiveSelf) yield break;
			yield return go;
			foreach (Transform t in go.transform.m_Children.ToArray())
				foreach (GameObject c in Walk(t.gameObject, includeInactive)) yield return c;
		}

		static MethodInfo Method(Type t, string name, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a message method of a script as Unity does, printing what it throws.</summary>
		public static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return null;
		}

		public static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>An application message (OnApplicationPause) to every started script on an active object, as Unity sends it.</summary>
		public static void SendToScripts(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in ActiveScripts())
				if (mb.m_Started && !mb.m_Destroyed) Call(mb, name, args);
		}

		internal static void Send(GameObject go, string name)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) Call(c, name);
		}

		/// <summary>Advances a coroutine by one yield; false when it has ended.</summary>
		internal static bool Step(Coroutine co)
		{
			Stack<IEnumerator> stack = co.m_Stack;
			while (stack.Count > 0)
			{
				bool more;
				try { more = stack.Peek().MoveNext(); }
				catch (Exception e) { Report(e); stack.Clear(); return false; }
				if (!more) { stack.Pop(); continue; }
				object cur = stack.Peek().Current;
				if (cur is IEnumerator) { stack.Push((IEnumerator)cur); continue; }
				if (cur is Coroutine) { stack.Push(WaitFor((Coroutine)cur)); continue; }
				return true;
			}
			return false;
		}

		static IEnumerator WaitFor(Coroutine c) { while (c.m_Stack.Count > 0) yield return null; }

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Walk(go, true).ToArray())
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			if (o is GameObject)
			{
				GameObject go = (GameObject)o;
				Transform p = go.transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.transform);
				else s_Roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (o is Component && !(o is Transform))
			{
				((Component)o).m_GameObject.m_Components.Remove((Component)o);
				o.m_Destroyed = true;
			}
			else o.m_Destroyed = true;
		}

		public static Type TypeByName(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name) ?? a.GetType("UnityEngine.UI." + name);
				if (t != null) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		// ---- finding by name -------------------------------------------------------------

		/// <summary>GameObject.Find: the object at that name or path, active or not; created at the root when missing.</summary>
		internal static GameObject FindPath(string path)
		{
			// Unlike Unity's GameObject.Find, which sees only active objects and returns null for
			// a missing name, this also matches inactive objects and creates a missing path at the
			// root.
			string[] parts = path.Trim('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			GameObject first = null;
			foreach (GameObject root in s_Roots.ToArray())
				foreach (GameObject go in Walk(root, true))
					if (go.name == parts[0])
					{
						GameObject hit = FindChild(go.transform, rest, false);
						if (hit != null) return hit;
						if (first == null) first = go;
					}
			return FindChild((first ?? new GameObject(parts[0])).transform, rest, true);
		}

		/// <summary>transform.Find: the descendant at that path; created when missing (if create).</summary>
		internal static GameObject FindChild(Transform t, string path, bool create)
		{
			foreach (string part in path.Split('/'))
			{
				if (part == "") continue;
				Transform next = part == ".." ? t.m_Parent : t.m_Children.FirstOrDefault(c => c.gameObject.name == part);
				if (next == null)
				{
					if (!create) return null;
					GameObject go = new GameObject(part, false);
					go.transform.SetParent(t, false);
					next = go.transform;
				}
				t = next;
			}
			return t.gameObject;
		}

		// ---- Instantiate -----------------------------------------------------------------

		internal static Object Clone(Object original)
		{
			if (original is Component) return ((GameObject)Clone(((Component)original).gameObject)).GetComponent(original.GetType());
			if (!(original is GameObject)) return original;
			GameObject src = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map.ToArray())
				if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			copy.name = src.name + "(Clone)";
			s_Roots.Add(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(src.m_Components[i].GetType());
				c.m_GameObject = go;
				go.m_Components.Add(c);
				map[src.m_Components[i]] = c;
			}
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			foreach (Transform child in src.transform.m_Children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly string[] s_EngineFields = { "m_GameObject", "m_Destroyed", "m_Started", "m_Coroutines", "m_Parent", "m_Children" };

		/// <summary>Copies what Unity serializes: public and [SerializeField] fields of plain, value, asset and object types; references into the copied tree point into the copy.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Array.IndexOf(s_EngineFields, f.Name) >= 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Engine).Assembly) continue;
					Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					// Fields of serializable class types and of List<T> are left unset on the copy
					// here, whereas Unity's Instantiate copies them.
					if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
					object v = f.GetValue(from);
					if (v is Object && map.ContainsKey((Object)v)) v = map[(Object)v];
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							if (!ReferenceEquals(e, null) && map.ContainsKey(e)) a.SetValue(map[e], i);
						}
						v = a;
					}
					f.SetValue(to, v);
				}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>The folder holding StreamingAssets: the app's own folder, or UNITY_DATA_PATH.</summary>
		public static string dataPath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.GetFullPath("save");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static int touchCount;
		/// <summary>
		/// Only button 0 can read as held in this stub, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
	}

	public class Camera : Behaviour
	{
		static Camera s_Main;
		/// <summary>
		/// Creates a camera when none exists, whereas Unity returns null when no camera is tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { if (s_Main == null) s_Main = new GameObject("Main Camera").AddComponent<Camera>(); return s_Main; } }
		/// <summary>
		/// Both conversions return the point unchanged in this stub, whereas Unity projects it
		/// through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1), offset; }

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			// The point is ignored: the result is PointerTarget's collider, whereas Unity tests
			// colliders at the point.
			GameObject go = Engine.PointerTarget;
			if (go == null || !go.activeInHierarchy) return null;
			foreach (Component c in go.m_Components) if (c is Collider2D) return (Collider2D)c;
			return null;
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool loop;
		public void Play() { }
		public void PlayOneShot(AudioClip c) { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		/// <summary>A prefab ("Prefab/X": a blank GameObject named X with the scripts the host lists for it) or a blank asset.</summary>
		public static Object Load(string path) { return Load(path, path.StartsWith("Prefab/") || path.StartsWith("Tutorial/") ? typeof(GameObject) : typeof(Sprite)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			string key = type.Name + ":" + path;
			if (s_Assets.TryGetValue(key, out o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// A path with no asset still gives a blank object here, whereas Unity's Resources.Load
			// returns null.
			if (type == typeof(GameObject))
			{
				GameObject go = new GameObject(name, false);
				Type[] scripts;
				if (Engine.PrefabScripts.TryGetValue(name, out scripts))
					foreach (Type t in scripts) go.AddComponent(t);
				o = go;
			}
			else
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
			}
			s_Assets[key] = o;
			return o;
		}
		/// <summary>A sprite sheet: blank sprites named NAME_i, enough for every index the code uses.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			// This stub always returns 1024 entries, whereas Unity returns only the assets stored
			// under the path.
			T[] all = new T[1024];
			for (int i = 0; i < all.Length; i++) all[i] = Load<T>(path + "_" + i);
			return all;
		}
	}

	public class WWW : IEnumerator
	{
		public string text;

		/// <summary>Reads "jar:file://DATA!/assets/NAME" from DATA/StreamingAssets/NAME.</summary>
		public WWW(string url)
		{
			string path = url;
			if (path.StartsWith("jar:file://")) path = path.Substring("jar:file://".Length);
			else if (path.StartsWith("file://")) path = path.Substring("file://".Length);
			path = path.Replace("!/assets/", "/StreamingAssets/");
			try { text = File.ReadAllText(path); }
			catch (IOException) { text = ""; }
		}
		public object Current { get { return null; } }
		public bool MoveNext() { return false; }
		public void Reset() { }
		public void Dispose() { }
	}
}

// The scripts name these namespaces in using directives only; a namespace reaches them through a type.
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.EventSystems { public static class EventSystem { } }
namespace UnityEngine.Sprites { public static class DataUtility { } }
