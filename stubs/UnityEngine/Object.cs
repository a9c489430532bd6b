// Stand-in for the Unity engine's object model: Object (with Unity's null semantics), GameObject,
// Component, Behaviour, MonoBehaviour and Transform. It keeps the bookkeeping that lets the
// scripts run and be observed: hierarchy, activation, components, messages by name, Instantiate
// and Destroy. The player loop that drives them is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/** Destroys at the end of the frame, as Unity does. */
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			PlayerLoop.QueueDestroy(obj);
		}
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			PlayerLoop.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Cloner.Clone(source);
			if (original is GameObject) return clone;
			int index = source.components.IndexOf((Component)original);
			return clone.components[index];
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>
		/// The rotation argument is ignored in this stub, and only the position is set on the
		/// clone. Unity also applies the rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			GameObject go = clone as GameObject ?? (clone as Component).gameObject;
			go.transform.position = position;
			return clone;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.all.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) return (T)(Object)c;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in GameObject.all.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) found.Add((T)(Object)c);
			return found.ToArray();
		}
	}

	public class HideInInspector : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isTemplate;
		internal string scene;
		bool active = true;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			scene = SceneManager.sceneForNewObjects;
			if (Array.IndexOf(components, typeof(RectTransform)) >= 0) tr = new RectTransform();
			else tr = new Transform();
			tr.Attach(this);
			this.components.Add(tr);
			all.Add(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active || isTemplate) return false;
				Transform p = tr.parent;
				return p == null ? true : p.gameObject.activeInHierarchy;
			}
		}
		public string tag { get; set; } = "Untagged";

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Lifecycle.ActiveStates(this);
			active = value;
			Lifecycle.ApplyActiveChanges(before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (tr is RectTransform) return tr;
				var rt = new RectTransform();
				rt.CopyFrom(tr);
				rt.Attach(this);
				foreach (Transform child in tr.children.ToList()) child.ReplaceParent(rt);
				if (tr.parent != null) tr.parent.children[tr.parent.children.IndexOf(tr)] = rt;
				rt.parentTransform = tr.parent;
				components[0] = rt;
				tr = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Lifecycle.OnAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		/** Calls the method of that name on every script of the object, private ones too, as Unity does. */
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				if (Lifecycle.Invoke(c, methodName, value, true)) received = true;
			}
			// A missing receiver is only written with Debug.Log here. Unity reports it as an
			// error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/** Finds an active object by name, or by a path such as "a/b". */
		public static GameObject Find(string name)
		{
			foreach (GameObject go in all.ToList())
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					if (go.transform.parent != null) continue;
					string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
					if (go.name != parts[0]) continue;
					Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else if (go.name == name) return go;
			}
			return null;
		}

		/** An object named after the primitive, with a renderer (no mesh or collider is kept). */
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			return go;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in tr.children.ToList()) child.gameObject.DestroyNow();
			if (activeInHierarchy)
				foreach (Component c in components.ToList())
					if (c is Behaviour b && b.enabled) Lifecycle.Disable(b);
			foreach (Component c in components.ToList()) Lifecycle.Destroyed(c);
			if (tr.parent != null) tr.parent.children.Remove(tr);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach(GameObject go) { owner = go; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		/** Called by the player loop every frame for engine components (sound, animation). */
		internal virtual void EngineStep(float dt) { }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { owner.DestroyNow(); return; }
			if (this is Behaviour b && b.enabled && owner.activeInHierarchy) Lifecycle.Disable(b);
			Lifecycle.Destroyed(this);
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject == null || !gameObject.activeInHierarchy || !awoken) return;
				if (value) Lifecycle.Enable(this); else Lifecycle.Disable(this);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
		internal bool awoken, started;
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal long resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Lifecycle.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			return PlayerLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, c => c.methodName == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local = Vector3.zero, scale = Vector3.one, euler = Vector3.zero;

		internal virtual void CopyFrom(Transform other)
		{
			local = other.local; scale = other.scale; euler = other.euler;
		}
		internal void ReplaceParent(Transform p) { parentTransform = p; p.children.Add(this); }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return euler; } set { euler = value; } }
		/// <summary>
		/// The lossy scale is the per-axis product of the local scales up the hierarchy, and
		/// rotation plays no part. In Unity, a rotated parent changes the result.
		/// </summary>
		public Vector3 lossyScale { get { return parent == null ? scale : Vector3.Scale(parent.lossyScale, scale); } }
		/** World position = parent's world position + parent's scale x local position (no rotation). */
		public Vector3 position
		{
			get { return parent == null ? local : parent.position + Vector3.Scale(parent.lossyScale, local); }
			set { local = parent == null ? value : Divide(value - parent.position, parent.lossyScale); }
		}
		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentTransform) return;
			var before = Lifecycle.ActiveStates(gameObject);
			Vector3 world = position, worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				scale = p == null ? worldScale : Divide(worldScale, p.lossyScale);
			}
			Lifecycle.ApplyActiveChanges(before);
		}
		public void SetAsLastSibling() { if (parent != null) { parent.children.Remove(this); parent.children.Add(this); } }

		/** A child by name, or a path of names such as "a/b". */
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		/** The rectangle in local space: the size around the pivot. */
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (other is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; }
		}
	}
}
