// The host's part of the engine: builds the scene it is asked for, runs the player loop at a
// fixed 1/30 s step and takes commands from standard input, one a line:
//   wait SECONDS                      runs the loop
//   call PATH Component.method [args] what a button's click does (@PATH: that object, or its component)
//   set PATH Component.member VALUE   sets a field or property
//   touch X Y PHASE                   a finger on the screen for one frame
//   mouse down|hold|up X Y            the mouse for one frame
//   drag PATH X1 Y1 X2 Y2             begin/drag/end handlers of the object's scripts
//   show [PATH]                       the active objects under PATH and what they show
//   scene NAME                        loads a scene
// PATH is an object's name, NAME#N the Nth (from 0) of that name, or its path from the root ("a/b"); "-" with a type name reaches a
// static member, e.g. "set - GameState.Instance.ActiveUserAge 3".
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	public const float Step = 1f / 30f;

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? args[0] : "LoadingScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Execute(line); }
			catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
		}
	}

	/** Registers the scenes, builds the first one and runs its first frame. */
	public static void Start(string scene)
	{
		Scenes.RegisterAll();
		SceneManager.LoadScene(scene);
		PlayerLoop.Step(Step);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Step)); i < n; i++) PlayerLoop.Step(Step);
	}

	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "wait": Wait(Number(w[1])); break;
			case "call": Call(w[1], w[2], w.Skip(3).ToArray()); break;
			case "set": Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
			case "touch":
				Input.SetTouch(new Vector2(Number(w[1]), Number(w[2])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true));
				PlayerLoop.Step(Step);
				break;
			case "mouse":
				Input.SetMouse(w[1], new Vector3(Number(w[2]), Number(w[3]), 0));
				PlayerLoop.Step(Step);
				break;
			case "drag": Drag(w[1], new Vector2(Number(w[2]), Number(w[3])), new Vector2(Number(w[4]), Number(w[5]))); break;
			case "show": Console.Write(Show(w.Length > 1 ? w[1] : null)); break;
			case "scene": SceneManager.LoadScene(w[1]); PlayerLoop.Step(Step); break;
			default: Console.WriteLine("! unknown command " + w[0]); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/** An object by path from a root ("a/b"), or by name anywhere, active ones first; "NAME#N" is the Nth (from 0) of that name. */
	public static GameObject Find(string path)
	{
		var roots = PlayerLoop.Roots();
		int hash = path.LastIndexOf('#');
		if (hash > 0)
			return roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject)
				.Where(g => g.name == path.Substring(0, hash)).ElementAtOrDefault(int.Parse(path.Substring(hash + 1)));
		if (path.Contains("/"))
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in roots.Where(r => r.name == parts[0]))
			{
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		var all = roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).Where(g => g.name == path).ToList();
		return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
	}

	/** The object that "PATH Component.member.member" names, and the last member's name. */
	static object Target(string path, string member, out string last)
	{
		string[] parts = member.Split('.');
		object target;
		int i = 1;
		if (path == "-")
		{
			// The longest leading names that make a type: "GameState" or "UnityEngine.Random".
			for (i = parts.Length - 1; i > 1 && FindType(string.Join(".", parts.Take(i)), false) == null; i--) { }
			target = FindType(string.Join(".", parts.Take(i)), true);
		}
		else
		{
			GameObject go = Find(path);
			if (go == null) throw new Exception("no object " + path);
			target = parts[0] == "GameObject" ? (object)go : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
			if (target == null) throw new Exception(path + " has no " + parts[0]);
		}
		for (; i < parts.Length - 1; i++) target = Get(target, parts[i]);
		last = parts[parts.Length - 1];
		return target;
	}

	static Type FindType(string name, bool required)
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type t = a.GetType(name);
			if (t != null) return t;
		}
		if (required) throw new Exception("no type " + name);
		return null;
	}

	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

	static object Get(object target, string name)
	{
		Type t = target as Type ?? target.GetType();
		object self = target is Type ? null : target;
		PropertyInfo p = t.GetProperty(name, All);
		if (p != null) return p.GetValue(self);
		FieldInfo f = t.GetField(name, All);
		if (f != null) return f.GetValue(self);
		throw new Exception(t.Name + " has no " + name);
	}

	public static void Set(string path, string member, string value)
	{
		string last;
		object target = Target(path, member, out last);
		Type t = target as Type ?? target.GetType();
		object self = target is Type ? null : target;
		PropertyInfo p = t.GetProperty(last, All);
		if (p != null) { p.SetValue(self, Convert(value, p.PropertyType)); return; }
		FieldInfo f = t.GetField(last, All);
		if (f != null) { f.SetValue(self, Convert(value, f.FieldType)); return; }
		throw new Exception(t.Name + " has no " + last);
	}

	public static object Call(string path, string member, params string[] args)
	{
		string last;
		object target = Target(path, member, out last);
		Type t = target as Type ?? target.GetType();
		object self = target is Type ? null : target;
		MethodInfo m = t.GetMethods(All).FirstOrDefault(x => x.Name == last && x.GetParameters().Length == args.Length);
		if (m == null) throw new Exception(t.Name + " has no method " + last + " taking " + args.Length);
		object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		object result = m.Invoke(self, values);
		if (result is IEnumerator) (self as MonoBehaviour ?? Host()).StartCoroutine((IEnumerator)result);
		else if (result is ICollection) Console.WriteLine("= [" + string.Join(", ", ((ICollection)result).Cast<object>()) + "]");
		else if (result != null) Console.WriteLine("= " + result);
		return result;
	}

	/** Runs the coroutines of static methods, as the script that calls them would. */
	class CoroutineHost : MonoBehaviour { }
	static CoroutineHost host;
	static MonoBehaviour Host()
	{
		if (host == null)
		{
			host = new GameObject("Player").AddComponent<CoroutineHost>();
			UnityEngine.Object.DontDestroyOnLoad(host);
		}
		return host;
	}

	static object Convert(string value, Type type)
	{
		if (value.StartsWith("@"))
		{
			GameObject go = Find(value.Substring(1));
			if (go == null) throw new Exception("no object " + value);
			return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
		}
		if (value == "null") return null;
		if (type == typeof(string)) return value;
		if (type.IsEnum) return Enum.Parse(type, value, true);
		if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
		{
			float[] n = value.Split(',').Select(Number).ToArray();
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
		}
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	/** What a finger dragging the object does: begin at the first point, drag to the second, end. */
	public static void Drag(string path, Vector2 from, Vector2 to)
	{
		GameObject go = Find(path);
		if (go == null) throw new Exception("no object " + path);
		foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(new PointerEventData { position = from });
		PlayerLoop.Step(Step);
		foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData { position = to, delta = to - from });
		PlayerLoop.Step(Step);
		foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(new PointerEventData { position = to });
		PlayerLoop.Step(Step);
	}

	/** The active objects under PATH (all when none) with their texts, colours, pictures, positions and scales. */
	public static string Show(string path)
	{
		var sb = new StringBuilder();
		if (path == null)
		{
			sb.AppendLine("scene " + SceneManager.activeSceneName);
			foreach (GameObject root in PlayerLoop.Roots()) Show(root, 0, sb);
		}
		else
		{
			GameObject go = Find(path);
			if (go == null) sb.AppendLine("no object " + path);
			else Show(go, 0, sb);
		}
		return sb.ToString();
	}

	static void Show(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeInHierarchy) return;
		Transform t = go.transform;
		sb.Append(new string(' ', depth * 2)).Append(go.name).Append(" at ").Append(t.position);
		if (t.localScale != Vector3.one) sb.Append(" scale ").Append(t.localScale);
		if (t.localEulerAngles != Vector3.zero) sb.Append(" rotation ").Append(t.localEulerAngles);
		if (t is RectTransform) sb.Append(" size ").Append(((RectTransform)t).sizeDelta);
		foreach (Component c in go.GetComponents<Component>())
		{
			string what = Describe(c);
			if (what != null) sb.Append(" | ").Append(what);
		}
		sb.AppendLine();
		foreach (Transform child in t) Show(child.gameObject, depth + 1, sb);
	}

	static string Describe(Component c)
	{
		if (c is Text) return "text \"" + ((Text)c).text + "\"" + Colour(((Text)c).color);
		if (c is Image) return "image " + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name) + Colour(((Image)c).color);
		if (c is RawImage) { Texture tex = ((RawImage)c).texture; return "texture " + (tex == null ? "none" : tex.name + " " + tex.width + "x" + tex.height) + Colour(((RawImage)c).color); }
		if (c is Slider) return "slider " + ((Slider)c).value.ToString("0.###");
		if (c is AudioSource) { var a = (AudioSource)c; return "sound " + (a.clip == null ? "none" : a.clip.name) + (a.isPlaying ? " playing at " + a.time.ToString("0.##") : ""); }
		if (c is tk2dBaseSprite) { var s = (tk2dBaseSprite)c; var def = s.GetCurrentSpriteDef(); return "sprite " + (def == null ? "none" : def.name) + Colour(s.color); }
		if (c is tk2dTextMesh) return "text \"" + ((tk2dTextMesh)c).text + "\"" + Colour(((tk2dTextMesh)c).color);
		if (c is Behaviour && !(c is MonoBehaviour && c.GetType().Assembly == typeof(UnityEngine.Object).Assembly) && !((Behaviour)c).enabled) return c.GetType().Name + " (disabled)";
		return null;
	}

	static string Colour(Color c) { return c == Color.white ? "" : " colour " + c; }
}
