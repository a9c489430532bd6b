// Stand-in for the Unity engine's player loop: Awake/OnEnable at creation, Start before a
// component's first Update, the mouse messages (OnMouseOver/OnMouseExit) of the collider under
// the pointer, Update, coroutines, then the destroys that are due and
// a scene load asked for during the frame (additive loads too). The host calls Step(dt) once a frame. Also here:
// Instantiate's cloning and the scene manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static bool inFrame;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static Collider mouseOver;

		/** Runs one frame of dt seconds. */
		public static void Step(float dt)
		{
			inFrame = true;
			try
			{
				Time.Advance(dt);
				List<Behaviour> behaviours = GameObject.all.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
				foreach (Behaviour b in behaviours)
					if (b.isActiveAndEnabled && b.awoken && !b.started)
					{
						b.started = true;
						Lifecycle.Invoke(b, "Start", null, false);
					}
				MouseMessages();
				foreach (Behaviour b in behaviours)
					if (b.started && b.isActiveAndEnabled) Lifecycle.Invoke(b, "Update", null, false);
				foreach (GameObject go in GameObject.all.ToList())
					if (go.activeInHierarchy)
						foreach (Component c in go.components.ToList())
							if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) c.EngineStep(dt);
				foreach (Coroutine co in coroutines.ToList())
					if (!co.done && Ready(co)) Advance(co);
				coroutines.RemoveAll(c => c.done);
				foreach (var pair in destroyQueue.ToList())
					if (pair.Value <= Time.timeAsDouble + 1e-6)
					{
						destroyQueue.Remove(pair);
						if (pair.Key) pair.Key.DestroyNow();
					}
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
			SceneManager.LoadPending();
		}

		/**
		 * The nearest enabled collider under Input.mousePosition (through the main camera) gets
		 * OnMouseOver every frame the pointer is on it, and OnMouseExit when it leaves.
		 */
		static void MouseMessages()
		{
			Collider hit = null;
			Camera camera = Camera.main;
			if (camera != null)
			{
				Vector3 p = camera.ScreenToWorldPoint(Input.mousePosition);
				foreach (GameObject go in GameObject.all.ToList())
				{
					Collider c = go.activeInHierarchy ? go.GetComponent<Collider>() : null;
					if (c == null || !c.enabled) continue;
					Bounds b = c.bounds;
					// The pointer test compares only x and y against each collider's bounds and
					// prefers the smallest min.z. Unity instead casts a ray from the camera
					// through the pointer and takes the first collider that ray hits.
					if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && (hit == null || b.min.z < hit.bounds.min.z)) hit = c;
				}
			}
			if (mouseOver != null && mouseOver != hit) mouseOver.gameObject.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
			mouseOver = hit;
			if (hit != null) hit.gameObject.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
		}

		/** The host's view of the world: the live objects that have no parent (templates left out). */
		public static List<GameObject> Roots()
		{
			return GameObject.all.Where(g => g.transform.parent == null && !g.isTemplate && !g.destroyed).ToList();
		}

		internal static void QueueDestroy(Object obj, float delay = 0)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				// In this stub the refusal is written with Debug.Log. Unity reports the same
				// refusal as an error.
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.ToList())
				if (co.owner == (object)owner && !co.done && which(co)) co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.owner.destroyed) { co.done = true; return false; }
			if (Time.frameCount < co.resumeFrame) return false;
			object w = co.waitFor;
			if (w is WaitForSeconds) return Time.timeAsDouble + 1e-6 >= co.resumeTime;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		/** Runs the coroutine up to its next yield; an exception is logged and ends it. */
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				co.waitFor = current;
				co.resumeFrame = Time.frameCount + 1;
				if (current is WaitForSeconds) co.resumeTime = Time.timeAsDouble + ((WaitForSeconds)current).seconds;
				return;
			}
		}
	}

	public static class Time
	{
		static double now;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static double timeAsDouble { get { return now; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt) { deltaTime = dt; now += dt; frameCount++; }
	}

	/** Awake, OnEnable, OnDisable and OnDestroy, and the calls of methods by name. */
	internal static class Lifecycle
	{
		internal static int deferDepth;
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void OnAdded(Component c)
		{
			if (c is Behaviour b && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (deferDepth > 0) { pendingAwake.Add(b); return; }
			b.awoken = true;
			Invoke(b, "Awake", null, false);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (pendingAwake.Count > 0)
			{
				Behaviour b = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		internal static void Enable(Behaviour b) { Invoke(b, "OnEnable", null, false); }
		internal static void Disable(Behaviour b) { Invoke(b, "OnDisable", null, false); }
		internal static void Destroyed(Component c)
		{
			if (c is MonoBehaviour m) PlayerLoop.StopCoroutines(m, co => true);
			if (c is Behaviour b && b.awoken) Invoke(b, "OnDestroy", null, false);
		}

		internal static Dictionary<Behaviour, bool> ActiveStates(GameObject go)
		{
			return go.GetComponentsInChildren<Behaviour>(true).ToDictionary(b => b, b => b.gameObject.activeInHierarchy);
		}

		internal static void ApplyActiveChanges(Dictionary<Behaviour, bool> before)
		{
			foreach (var pair in before)
			{
				Behaviour b = pair.Key;
				if (b.destroyed) continue;
				bool now = b.gameObject.activeInHierarchy;
				if (now && !pair.Value)
				{
					if (!b.awoken) Wake(b);
					else if (b.enabled) Enable(b);
				}
				else if (!now && pair.Value && b.awoken)
				{
					if (b.enabled) Disable(b);
					if (b is MonoBehaviour m) PlayerLoop.StopCoroutines(m, co => true);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/** Calls a method by name (a message); its exception is logged. True if the method exists. */
		internal static bool Invoke(Component c, string name, object value, bool withValue)
		{
			MethodInfo m = withValue ? FindMethod(c.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null) args = new[] { value };
			else m = FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
	}

	/** Instantiate: clones a hierarchy with its components, remapping references inside it. */
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject source)
		{
			Lifecycle.BeginDefer();
			try
			{
				var map = new Dictionary<Object, Object>();
				GameObject clone = CloneObject(source, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				clone.name = source.name + "(Clone)";
				clone.transform.localPosition = source.transform.position;
				return clone;
			}
			finally { Lifecycle.EndDefer(); }
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.tag = source.tag;
			if (!source.activeSelf) go.SetActive(false);
			go.transform.CopyFrom(source.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
			foreach (Component c in go.components)
				if (c is Behaviour b && go.activeInHierarchy) Lifecycle.OnAdded(b);
			return go;
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// This stub copies every instance field below MonoBehaviour, including private
			// non-serialized fields and dictionaries. Unity's Instantiate copies only serialized
			// fields.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			if (value is Array)
			{
				var source = (Array)value;
				Array copy = Array.CreateInstance(value.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(Remap(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value) copy.Add(Remap(o, map));
				return copy;
			}
			if (value is IDictionary && value.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in (IDictionary)value) copy[e.Key] = Remap(e.Value, map);
				return copy;
			}
			return value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	/** Scenes are built by the builder that the host registered under their name. */
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		static readonly List<string> pendingAdditive = new List<string>();
		static string building, pending;
		public static string activeSceneName { get; private set; } = "";

		internal static string sceneForNewObjects { get { return building ?? activeSceneName; } }

		/** The host's part: what Unity's scene file would hold. */
		public static void Register(string sceneName, Action builder)
		{
			builders[sceneName] = builder;
			if (!order.Contains(sceneName)) order.Add(sceneName);
		}

		/** Loads at the end of the frame when called from a script, at once from the host. */
		public static void LoadScene(string sceneName)
		{
			if (PlayerLoop.inFrame) pending = sceneName;
			else Load(sceneName);
		}

		/** Additive: builds the scene beside the others, destroying none (at the end of the frame when called from a script). */
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) LoadScene(sceneName);
			else if (PlayerLoop.inFrame) pendingAdditive.Add(sceneName);
			else Build(sceneName);
		}

		internal static void LoadPending()
		{
			string name = pending;
			pending = null;
			if (name != null) Load(name);
			List<string> additive = pendingAdditive.ToList();
			pendingAdditive.Clear();
			foreach (string scene in additive) Build(scene);
		}

		static void Load(string sceneName)
		{
			foreach (GameObject go in GameObject.all.ToList())
				if (go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
			activeSceneName = sceneName;
			Build(sceneName);
			// As in Unity, the kept objects and the new scene's active ones hear of the load.
			foreach (GameObject go in GameObject.all.ToList())
				if (go.transform.parent == null && !go.isTemplate && !go.destroyed)
					foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>())
						Lifecycle.Invoke(m, "OnLevelWasLoaded", order.IndexOf(sceneName), true);
		}

		static void Build(string sceneName)
		{
			Debug.Log("Loading scene " + sceneName);
			building = sceneName;
			Lifecycle.BeginDefer();
			try
			{
				Action builder;
				// In this stub, a name with no registered builder loads as an empty scene. Unity
				// reports an error and loads nothing.
				if (builders.TryGetValue(sceneName, out builder)) builder();
				else Debug.Log("Scene '" + sceneName + "' has no builder: it is empty");
			}
			finally
			{
				building = null;
				Lifecycle.EndDefer();
			}
		}

		/** Destroys the objects of that scene. */
		public static bool UnloadScene(string sceneName)
		{
			bool found = false;
			foreach (GameObject go in GameObject.all.ToList())
				if (go.transform.parent == null && go.scene == sceneName && !go.destroyed) { go.DestroyNow(); found = true; }
			return found;
		}
	}
}
