// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform, coroutines, scenes). Not the engine: a plain,
// deterministic replacement that lets the game's scripts run. `Engine` is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.m_Keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.s_Objects)
				if (!go.m_Destroyed && go.activeInHierarchy)
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Live;
		internal bool m_Keep;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Components.Add(new Transform { m_GameObject = this });
			Engine.Created(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// No OnEnable or OnDisable is sent when activity changes in this stub, unlike Unity.
		/// Activating only gives Awake to components not yet awake.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Engine.ActiveChanged(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (Engine.s_Building) { Engine.Normalize(c, 0); Engine.Call(c, "Reset"); }
			else if (m_Live && activeInHierarchy) Engine.Awaken(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.m_Components)
				if (!c.m_Destroyed && c is T tc) list.Add(tc);
			foreach (Transform child in t.m_Children.ToArray()) Collect(child, includeInactive, list);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here, even if that tag is not defined. Unity
			// throws for a tag that is not defined.
			return Engine.s_Objects.FirstOrDefault(go => !go.m_Destroyed && go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken, m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		/// <summary>
		/// Setting enabled only changes the flag in this stub. Unity also sends OnEnable or
		/// OnDisable to an active object's behaviour.
		/// </summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine r in Engine.s_Routines)
				if (r.m_Owner == this && r.m_Name == methodName) r.m_Done = true;
		}
		public void Invoke(string methodName, float time)
		{
			Engine.s_Invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
		}
		public void CancelInvoke(string methodName)
		{
			Engine.s_Invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		}
		public bool IsInvoking(string methodName)
		{
			return Engine.s_Invokes.Any(p => p.owner == this && p.method == methodName);
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			// In this stub, setting parent only relinks the child lists and leaves the local
			// position, scale and rotation unchanged. Unity's parent setter keeps the world pose
			// and recomputes the local values.
			set
			{
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
			}
		}
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
	}

	/// <summary>A running coroutine; yielding one waits until it has finished.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal float m_Until;
		internal int m_Frame;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>
	/// The host's side of the stand-in engine: scenes and prefabs it registers, the frame loop it
	/// drives (fixed 1/60 s steps), and the log of what the game printed.
	/// </summary>
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float at; }

		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		internal static readonly List<Pending> s_Invokes = new List<Pending>();
		static readonly List<Object> s_Destroy = new List<Object>();
		static readonly List<GameObject> s_Built = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static bool s_Building;
		static bool s_Asset;
		static string s_NextScene;
		static int s_Frame;

		/// <summary>Every line the game printed (Debug.Log, OpenURL, ad and sound stand-ins).</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool Echo = true;
		public static string SceneName { get; internal set; } = "";

		public static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Destroys every object and clears time, input, scenes pending and the log.</summary>
		public static void Reset()
		{
			foreach (Object o in s_Objects.Concat<Object>(s_Prefabs.Values).ToList())
				if (o is GameObject go) foreach (Component c in go.GetComponentsInChildren<Component>(true)) { c.m_Destroyed = true; c.gameObject.m_Destroyed = true; }
			s_Objects.Clear(); s_Routines.Clear(); s_Invokes.Clear(); s_Destroy.Clear();
			s_Scenes.Clear(); s_Prefabs.Clear(); s_Keys.Clear(); Log.Clear();
			s_NextScene = null; s_Frame = 0; SceneName = "";
			Time.time = Time.realtimeSinceStartup = 0f; Time.timeScale = 1f; Time.deltaTime = FrameTime;
			PlayerPrefs.s_Loaded = false;
		}

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		/// <summary>Builds a prefab (an asset: not live, no Awake) and registers it for Resources.Load.</summary>
		public static GameObject RegisterPrefab(string path, Func<GameObject> build)
		{
			bool asset = s_Asset, building = s_Building;
			s_Asset = s_Building = true;
			GameObject go = build();
			s_Asset = asset; s_Building = building;
			s_Prefabs[path] = go;
			return go;
		}

		/// <summary>Builds objects as a scene is deserialized: Awake runs once all of them exist.</summary>
		public static void Build(Action build)
		{
			bool building = s_Building;
			s_Building = true;
			build();
			s_Building = building;
			if (!building) AwakenBuilt();
		}

		public static void LoadScene(string name) { s_NextScene = name; }

		public static GameObject Find(string name)
		{
			return s_Objects.LastOrDefault(go => !go.m_Destroyed && go.name == name && go.activeInHierarchy);
		}
		public static List<GameObject> LiveObjects() { return s_Objects.Where(go => !go.m_Destroyed).ToList(); }
		/// <summary>The live root objects that the next scene change destroys.</summary>
		public static List<GameObject> SceneRoots() { return LiveObjects().Where(go => go.transform.parent == null && !go.m_Keep).ToList(); }

		public static void HoldKey(KeyCode key) { s_Keys.Add(key); }

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			s_Frame++;
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Running())
				if (!b.m_Started && Runs(b)) { b.m_Started = true; if (Call(b, "Start") is IEnumerator e) StartRoutine(b, e, "Start"); }
			Each("Update");
			foreach (Pending p in s_Invokes.Where(p => p.at <= Time.time).ToList())
				if (s_Invokes.Remove(p) && !p.owner.m_Destroyed) Call(p.owner, p.method);
			foreach (Coroutine r in s_Routines.ToList())
			{
				if (r.m_Done) continue;
				if (r.m_Owner.m_Destroyed || !r.m_Owner.gameObject.activeInHierarchy) { r.m_Done = true; continue; }
				bool ready = r.m_Wait == null ? r.m_Frame < s_Frame
					: r.m_Wait is WaitForSeconds ? Time.time >= r.m_Until
					: !(r.m_Wait is Coroutine c) || c.m_Done;
				if (ready) Advance(r);
			}
			s_Routines.RemoveAll(r => r.m_Done);
			Each("LateUpdate");
			Each("OnGUI");
			s_Keys.Clear();
			EndOfFrame();
		}

		/// <summary>The application goes to or returns from the background.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Running()) if (b.m_Awoken) Call(b, "OnApplicationPause", paused);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Running()) if (b.m_Awoken) Call(b, "OnApplicationQuit");
		}

		static List<MonoBehaviour> Running()
		{
			return s_Objects.Where(go => !go.m_Destroyed).SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.m_Awoken && b.enabled && b.gameObject.activeInHierarchy; }
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running()) if (b.m_Started && Runs(b)) Call(b, message);
		}

		static void EndOfFrame()
		{
			while (s_Destroy.Count > 0)
			{
				Object o = s_Destroy[0];
				s_Destroy.RemoveAt(0);
				DestroyNow(o);
			}
			s_Objects.RemoveAll(go => go.m_Destroyed);
			if (s_NextScene == null) return;
			string scene = s_NextScene;
			s_NextScene = null;
			foreach (GameObject go in s_Objects.ToList())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_Keep) DestroyNow(go);
			s_Objects.RemoveAll(go => go.m_Destroyed);
			SceneName = scene;
			Build(s_Scenes[scene]);
		}

		internal static void Created(GameObject go)
		{
			if (s_Asset) return;
			go.m_Live = true;
			s_Objects.Add(go);
			if (s_Building) s_Built.Add(go);
		}

		static void AwakenBuilt()
		{
			List<GameObject> built = s_Built.ToList();
			s_Built.Clear();
			foreach (GameObject go in built)
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToList()) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (c.m_Awoken || c.m_Destroyed) return;
			c.m_Awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake");
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (!go.m_Live || s_Building) return;
			if (go.activeInHierarchy)
				foreach (Component c in go.GetComponentsInChildren<Component>()) Awaken(c);
		}

		internal static void Destroy(Object o)
		{
			if (!ReferenceEquals(o, null) && !s_Destroy.Contains(o)) s_Destroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToList()) DestroyNow(c);
				go.m_Destroyed = true;
				go.transform.parent = null;
			}
			else if (o is Component c)
			{
				// Only OnDestroy is sent here. Unity sends OnDisable first to an enabled behaviour
				// on an active object.
				if (c is MonoBehaviour && c.m_Awoken) Call(c, "OnDestroy");
				c.m_Destroyed = true;
				if (!(c is Transform)) c.gameObject.m_Components.Remove(c);
			}
			else o.m_Destroyed = true;
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name, int args)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= args) return m;
			return null;
		}

		/// <summary>Calls a method by name on one component, as the engine calls its messages.</summary>
		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				Exception inner = e.InnerException;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToList())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
				if (Method(c.GetType(), name, hasArg ? 1 : 0) == null) continue;
				received = true;
				if (hasArg) Call(c, name, arg); else Call(c, name);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { m_Owner = owner, m_Name = name, m_Routine = routine };
			s_Routines.Add(r);
			Advance(r);
			return r;
		}

		static void Advance(Coroutine r)
		{
			if (r.m_Done) return;
			try { if (!r.m_Routine.MoveNext()) { r.m_Done = true; return; } }
			catch (Exception e)
			{
				// As in the engine, the exception is logged and ends this coroutine only.
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				r.m_Done = true;
				return;
			}
			r.m_Wait = r.m_Routine.Current;
			r.m_Frame = s_Frame;
			if (r.m_Wait is WaitForSeconds w) r.m_Until = Time.time + w.m_Seconds;
		}

		// ---- Instantiate: copies a hierarchy as the engine serializes it ----

		internal static Object Clone(Object original)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool building = s_Building;
			s_Building = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			copy.name = source.name + "(Clone)";
			s_Building = building;
			if (!building) AwakenBuilt();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, m_Active = src.m_Active };
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.parent = parent;
			dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.localRotation = st.localRotation;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.m_GameObject = dst;
				dst.m_Components.Add(d);
				map[c] = d;
			}
			foreach (Transform child in st.m_Children) CopyTree(child.gameObject, dt, map);
			return dst;
		}

		static readonly object Skip = new object();

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !(f.FieldType.IsArray && f.FieldType.GetArrayRank() != 1))
						yield return f;
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>As the editor's serializer: no serialized string, array, list or nested class is left null.</summary>
		internal static void Normalize(object o, int depth)
		{
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (depth < 7 && IsSerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null) v = Activator.CreateInstance(t, true);
					f.SetValue(o, v);
				}
				if (v != null && depth < 7 && IsSerializableClass(t)) Normalize(v, depth + 1);
			}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = CopyValue(f.GetValue(src), map);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!IsSerializableClass(t)) return Skip;
			object nested = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, nested, map);
			return nested;
		}
	}
}
