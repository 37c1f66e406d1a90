// Stand-in for the Unity 4 engine (not the engine's code): the object model, the life cycle of
// components and the frame loop, with only the members that src/ calls. EngineHost is the host's
// side of it (scene loading, frames, keys, axes, screen size), used by example/ and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool aGone = !a, bGone = !b;
			if (aGone || bGone) return aGone && bGone;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = EngineHost.Clone(source, position, rotation);
			if (original is GameObject) return clone;
			return clone.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Destroys at once; Unity destroys after the current Update loop, so the object stays
		/// usable until then.
		/// </summary>
		public static void Destroy(Object obj) { EngineHost.Destroy(obj); }

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) { EngineHost.SetActive(this, value); }

		public void SetActiveRecursively(bool value) {
			if (!value) SetActive(false);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
			if (value) SetActive(true);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component c = Attach(type);
			if (c is MonoBehaviour && activeInHierarchy && !EngineHost.loading) EngineHost.Wake((MonoBehaviour)c);
			return c;
		}

		internal Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T) found.Add((T)c);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component {
			if (!activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in EngineHost.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// A message with no receiver is silently dropped; Unity's default RequireReceiver logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) EngineHost.Call((MonoBehaviour)c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		private bool _enabled = true;
		internal bool awoken, live, started;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour && awoken && !EngineHost.loading && gameObject.activeInHierarchy)
					EngineHost.SetLive((MonoBehaviour)this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Starts even on an inactive object; Unity refuses and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add(c);
			EngineHost.Step(c);
			return c;
		}

		public void Invoke(string methodName, float time) {
			EngineHost.invocations.Add(new EngineHost.Invocation { owner = this, method = methodName, time = Time.time + time });
		}

		public bool IsInvoking(string methodName) {
			return EngineHost.invocations.Exists(i => i.owner == this && i.method == methodName);
		}

		public void CancelInvoke(string methodName) {
			EngineHost.invocations.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// The host's side of the engine: it loads scenes (built by the delegates in Scenes), runs
	/// frames and feeds input, as the engine's player loop does for a built game.
	/// </summary>
	public static class EngineHost {
		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invocations = new List<Invocation>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static bool loading;
		internal static int loadedLevel;
		internal static int levelToLoad = -1;
		internal static bool quitRequested;
		private static int frameCount;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Scene builders by build index: 0 is the menu, 1 the level.</summary>
		public static Action[] Scenes;
		public static bool HasQuit { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Starts as the built game does: scene 0 first, then the scene asked for.</summary>
		public static void Start(int scene) {
			coroutines.Clear();
			invocations.Clear();
			nextFrame.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			frameCount = 0;
			HasQuit = quitRequested = false;
			levelToLoad = -1;
			Input.Clear();
			Load(0);
			if (scene != 0) Load(scene);
		}

		public static void Frame(float deltaTime) {
			if (HasQuit) return;
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			foreach (Action action in nextFrame.ToArray()) { nextFrame.Remove(action); action(); }
			for (bool more = true; more; ) {
				more = false;
				foreach (MonoBehaviour mb in behaviours.ToArray()) {
					if (Running(mb) && !mb.started) {
						more = mb.started = true;
						IEnumerator routine = Call(mb, "Start", null) as IEnumerator;
						if (routine != null) mb.StartCoroutine(routine);
					}
				}
			}
			Physics.CheckTriggers();
			// No FixedUpdate is ever sent, unlike Unity's loop.
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb) && mb.started) Call(mb, "Update", null);
			foreach (NavMeshAgent agent in Object.FindObjectsOfType(typeof(NavMeshAgent))) agent.Step(deltaTime);
			foreach (Invocation i in invocations.ToArray()) {
				if (i.time <= Time.time && invocations.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method, null);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && frameCount >= c.resumeFrame && Time.time >= c.resumeTime) Step(c);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb) && mb.started) Call(mb, "LateUpdate", null);
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				Load(level);
			}
			if (quitRequested) Quit();
		}

		/// <summary>Quits as the engine does: every object is destroyed, then the prefs are saved.</summary>
		public static void Quit() {
			if (HasQuit) return;
			// No OnApplicationQuit is sent first, unlike Unity.
			foreach (GameObject go in objects.ToArray()) Destroy(go);
			PlayerPrefs.Save();
			HasQuit = true;
		}

		internal static void RunNextFrame(Action action) { nextFrame.Add(action); }

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		/// <summary>Sends OnApplicationPause, as the engine does when the app goes to the background and back.</summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb)) Call(mb, "OnApplicationPause", paused);
		}

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void SetScreenSize(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		private static bool Running(MonoBehaviour mb) {
			return !mb.destroyed && mb.live && mb.gameObject.activeInHierarchy;
		}

		private static void Load(int level) {
			foreach (GameObject go in objects.ToArray()) Destroy(go);
			loadedLevel = level;
			loading = true;
			try { Scenes[level](); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) WakeObject(go, false);
		}

		internal static void Wake(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy) SetLive(mb, true);
		}

		internal static void SetLive(MonoBehaviour mb, bool live) {
			mb.live = live;
			Call(mb, live ? "OnEnable" : "OnDisable", null);
		}

		private static void WakeObject(GameObject go, bool children) {
			foreach (Component c in go.components.ToArray()) {
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
			}
			if (children)
				foreach (Transform child in go.transform.children.ToArray())
					if (child.gameObject.activeInHierarchy) WakeObject(child.gameObject, true);
		}

		private static void Sleep(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.live) continue;
				coroutines.RemoveAll(r => r.owner == mb);
				SetLive(mb, false);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value) {
			if (go.activeSelfFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeSelfFlag = value;
			if (loading) return;
			if (!was && go.activeInHierarchy) WakeObject(go, true);
			else if (was && !go.activeInHierarchy) Sleep(go);
		}

		internal static void Destroy(Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null && obj is Transform) go = ((Transform)obj).gameObject;
			if (go == null) {
				DestroyComponent((Component)obj, true);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			if (go.activeInHierarchy) Sleep(go);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c, false);
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c, bool detach) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.live) SetLive(mb, false);
				if (mb.awoken) Call(mb, "OnDestroy", null);
				behaviours.Remove(mb);
				coroutines.RemoveAll(r => r.owner == mb);
				invocations.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
			if (detach) c.gameObject.components.Remove(c);
		}

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject clone = CloneTree(source, null, map, position - source.transform.position);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					// Copies every instance field, private ones too, and shares lists and arrays;
					// Unity copies only serialized fields and duplicates serialized arrays and
					// lists.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(pair.Key);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
						f.SetValue(pair.Value, value);
					}
				}
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
			}
			clone.name = source.name + "(Clone)";
			clone.transform.rotation = rotation;
			// The clone is always active, while Unity keeps the source's active state.
			clone.activeSelfFlag = true;
			loading = wasLoading;
			if (!loading && clone.activeInHierarchy) WakeObject(clone, true);
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, Vector3 offset) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			go.transform.position = source.transform.position + offset;
			go.transform.rotation = source.transform.rotation;
			go.transform.parent = parent;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map, offset);
			return go;
		}

		/// <summary>Calls a message method as the engine does: the most derived class's method first.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg) {
			MethodInfo method = Find(mb.GetType(), name);
			if (method == null) return null;
			try {
				return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
				return null;
			}
		}

		private static MethodInfo Find(Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					coroutines.Remove(c);
					return;
				}
			} catch (Exception e) {
				c.done = true;
				coroutines.Remove(c);
				LogException(e);
				return;
			}
			// Any yield but WaitForSeconds waits one frame, so a yielded Coroutine is not waited
			// for, unlike Unity.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = wait != null ? Time.time + wait.seconds : 0;
		}

		private static void LogException(Exception e) {
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
		}
	}
}
