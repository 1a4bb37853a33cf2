// Stand-in for Unity's player loop (UnityEngine): the frame loop, Time, Invoke, coroutines, Instantiate and Destroy,
// plus the small host side that tests and the example use in place of Unity's editor and scene loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// Grows only as frames are run, by each frame's dt, where Unity's value follows the wall
		/// clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>The host side: builds scenes, runs frames, and reads back what the game asked of the engine.</summary>
	public static class Host
	{
		const float Epsilon = 1e-4f;
		static readonly List<GameObject> roots = new List<GameObject>();
		internal static bool loading;
		static int suppress;
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions thrown by scripts the engine called; Unity logs them and goes on, so does the stand-in.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		/// <summary>Every clip any AudioSource played, in order.</summary>
		public static readonly List<AudioClip> soundsPlayed = new List<AudioClip>();

		internal sealed class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due, repeat;
		}

		/// <summary>Clears the scene, the engine's static state and, unless told otherwise, the saved PlayerPrefs.</summary>
		public static void Reset(bool clearPrefs = true)
		{
			// Objects are only marked destroyed: no OnDisable or OnDestroy is sent, unlike Unity,
			// which sends both when it unloads a scene.
			foreach (GameObject go in roots.ToList()) MarkDestroyed(go);
			roots.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			errors.Clear();
			soundsPlayed.Clear();
			loading = false;
			suppress = 0;
			Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.unscaledTime = Time.timeSinceLevelLoad = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Resources.registry.Clear();
			Application.ResetForHost();
			Input.heldKeys.Clear();
			GUI.ResetForHost();
			Analytics.Analytics.recorded.Clear();
			Localization.language = "English";
			ZUIManager.Instance = null;
			IronSource.Agent = null;
			Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.ClearAllProgress();
			if (clearPrefs)
			{
				PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "standin-prefs-" + Environment.ProcessId + ".json");
				PlayerPrefs.DeleteAll();
			}
		}

		/// <summary>Builds a scene: objects made inside the block wake (Awake, OnEnable) together when it is disposed, with their fields set.</summary>
		public static IDisposable Scene()
		{
			loading = true;
			return new SceneLoad();
		}

		sealed class SceneLoad : IDisposable
		{
			public void Dispose()
			{
				loading = false;
				foreach (GameObject go in roots.ToList()) Refresh(go);
			}
		}

		/// <summary>Turns an object tree into a prefab: an asset outside the scene that only Instantiate brings in.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isAsset = true;
			RemoveRoot(go);
			return go;
		}

		public static void Frame(float dt = 1f / 60f)
		{
			Time.unscaledDeltaTime = dt;
			// Not capped: Unity limits deltaTime to Time.maximumDeltaTime, a third of a second by
			// default.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += dt;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;
			List<Component> all = SceneObjects().SelectMany(g => g.components).ToList();
			foreach (Component c in all)
			{
				if (Live(c) && c.awoken && !c.started)
				{
					c.started = true;
					object r = Send(c, "Start", null, false);
					if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
				}
			}
			// No FixedUpdate is ever sent; Unity calls it on every fixed time step, so a script
			// that moves in FixedUpdate stays still in this loop.
			foreach (Component c in all) if (Live(c) && c.started) Send(c, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (Component c in all) if (Live(c) && c.started) Send(c, "LateUpdate", null, false);
			// OnGUI is sent once per frame here, where Unity sends it once for each GUI event,
			// such as layout and repaint.
			foreach (Component c in all) if (Live(c) && c.started) Send(c, "OnGUI", null, false);
			RunDestroys();
		}

		/// <summary>Runs frames of dt seconds until the given seconds of real time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			int n = (int)Math.Ceiling(seconds / dt - 1e-3);
			for (int i = 0; i < n; i++) Frame(dt);
		}

		public static void Frames(int count, float dt = 1f / 60f)
		{
			for (int i = 0; i < count; i++) Frame(dt);
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.owner != null && !c.owner.destroyed && c.isEnabled && c.owner.activeInHierarchy;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject r in roots.ToList())
				foreach (GameObject g in Tree(r))
					yield return g;
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			if (go.destroyed) yield break;
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject))
					yield return g;
		}

		internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		/// <summary>Wakes, enables or disables the components of a tree after its active state or place changed.</summary>
		internal static void Refresh(GameObject go, bool recurse = true)
		{
			if (suppress > 0 || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed) continue;
				if (active && !c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake", null, false);
					active = go.activeInHierarchy;
				}
				bool wanted = active && c.isEnabled && !c.destroyed;
				if (wanted && !c.enableCalled)
				{
					c.enableCalled = true;
					Send(c, "OnEnable", null, false);
				}
				else if (!wanted && c.enableCalled)
				{
					c.enableCalled = false;
					if (!go.activeInHierarchy && c is MonoBehaviour mb) StopCoroutines(mb);
					Send(c, "OnDisable", null, false);
				}
			}
			if (recurse)
				foreach (Transform child in go.transform.children.ToList())
					Refresh(child.gameObject);
		}

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script method by name, as Unity's messages, Invoke and SendMessage do; throws what the method throws.</summary>
		internal static object Call(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, hasArg ? 1 : 0);
			if (m == null && hasArg) m = FindMethod(c.GetType(), name, 0);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Like Call, but an exception is recorded in errors and the loop goes on.</summary>
		internal static object Send(Component c, string name, object arg, bool hasArg)
		{
			try
			{
				return Call(c, name, arg, hasArg);
			}
			catch (Exception e)
			{
				errors.Add(e);
				if (Environment.GetEnvironmentVariable("UNITY_STANDIN_LOG") != null) Console.Error.WriteLine(e);
				return null;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.Where(i => i.due <= Time.time + Epsilon).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat >= 0f) i.due += Math.Max(i.repeat, 1e-3f);
				else invokes.Remove(i);
				if (!i.owner.destroyed) Send(i.owner, i.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner) c.stopped = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.stopped || c.done || c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				if (c.waitingFor != null && !c.waitingFor.done) continue;
				if (c.resumeAt > Time.time + Epsilon || c.resumeAtRealtime > Time.unscaledTime + Epsilon) continue;
				c.waitingFor = null;
				c.resumeAt = c.resumeAtRealtime = 0f;
				Advance(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0 && !c.stopped)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					errors.Add(e);
					c.stack.Clear();
					break;
				}
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds ws) { c.resumeAt = Time.time + ws.seconds; return; }
				if (y is WaitForSecondsRealtime wr) { c.resumeAtRealtime = Time.unscaledTime + wr.seconds; return; }
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is Coroutine other) { c.waitingFor = other; return; }
				// Any other yielded value, null included, resumes on the next frame's coroutine
				// pass; Unity resumes WaitForEndOfFrame later in the same frame and
				// WaitForFixedUpdate after the physics step.
				return;
			}
			if (c.stack.Count == 0 || c.stopped) c.done = true;
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
			{
				if (d.Value > Time.time + Epsilon) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// A Transform passed in is silently left alone, where Unity refuses to destroy a
			// Transform and logs an error.
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go).Reverse().ToList())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				RemoveRoot(go);
			}
			else if (obj is Transform) { }
			else if (obj is Component comp)
			{
				DestroyComponent(comp);
				comp.owner.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.enableCalled) { c.enableCalled = false; Send(c, "OnDisable", null, false); }
			if (c.awoken) Send(c, "OnDestroy", null, false);
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				invokes.RemoveAll(i => i.owner == mb);
				StopCoroutines(mb);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Tree(go).ToList())
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
		}

		internal static Object Clone(Object original, Transform parent, bool setWorld, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// A non-GameObject asset gets a shallow field copy, so its lists and other
				// reference fields are shared with the original; Unity's Instantiate copies the
				// object's serialized data instead.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			suppress++;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map);
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				if (parent != null) clone.transform.SetParent(parent, false);
				if (setWorld)
				{
					clone.transform.position = position;
					clone.transform.rotation = rotation;
				}
			}
			finally
			{
				suppress--;
			}
			Refresh(clone);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			Transform st = source.transform;
			GameObject go = st is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			Transform t = go.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				RemoveRoot(cc);
				cc.transform.parentTransform = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			if (source is Behaviour sb) ((Behaviour)target).enabled = sb.enabled;
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (f.IsNotSerialized || (!engineType && (!serialized || f.IsInitOnly))) continue;
					f.SetValue(target, MapValue(f.GetValue(source), map));
				}
			}
		}

		/// <summary>As Unity's serializer does for a new script: null serialized strings, lists, arrays and
		/// serializable classes become empty values.</summary>
		internal static void FillSerializedDefaults(object target)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.GetValue(target) != null || f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, string.Empty);
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (!typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft)
						&& (ft.IsSerializable || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
						&& ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(target, Activator.CreateInstance(ft));
				}
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			// Dictionaries are copied entry by entry here, though Unity's serializer does not copy
			// Dictionary fields to a clone.
			if (value is IDictionary dict)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in dict) copy[e.Key] = MapValue(e.Value, map);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			if (type.IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>Holds a key down for Input.GetKey until released.</summary>
		public static void HoldKey(string key) { Input.HoldKey(key); }
		public static void ReleaseKey(string key) { Input.ReleaseKey(key); }
		/// <summary>Presses the GUI.Button with this label on the next OnGUI pass.</summary>
		public static void PressButton(string label) { GUI.Press(label); }
	}
}
