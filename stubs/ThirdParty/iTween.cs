// Stands in for the iTween animation library. Each call adds an iTween component to the target;
// the player loop's Update moves it over "time" seconds (default 1) after "delay" (default 0)
// with the "easetype" curve (default easeOutExpo), sets the end value exactly, repeats with
// "looptype" loop, and at the end sends "oncomplete" (with "oncompleteparams") to
// "oncompletetarget" (default: the target) through SendMessage. Keys are read whatever their case.
// Values: "x", "y", "z" (float, int or double; an axis left out keeps its value).
// MoveTo and MoveBy work in world space; rotations use the local Euler angles, RotateTo in
// degrees and RotateBy in turns. When a tween starts, the running tweens of the same kind on the
// object stop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutExpo, easeOutElastic, easeInOutElastic }
	public enum LoopType { none, loop }

	string kind;
	Hashtable args;
	float time = 1, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args)
			lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = lower;
		if (lower.ContainsKey("time")) tween.time = Convert.ToSingle(lower["time"]);
		if (lower.ContainsKey("delay")) tween.delay = Convert.ToSingle(lower["delay"]);
		EaseType ease;
		if (lower.ContainsKey("easetype") && Enum.TryParse(lower["easetype"].ToString(), out ease)) tween.easeType = ease;
		LoopType loop;
		if (lower.ContainsKey("looptype") && Enum.TryParse(lower["looptype"].ToString(), out loop)) tween.loopType = loop;
	}

	void Update()
	{
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0)
				return;
			Begin();
			elapsed = -delay;	// the part of the frame left after the delay
		} else {
			elapsed += Time.deltaTime;
		}
		if (elapsed < time) {
			float t = Ease(easeType, elapsed / time);
			Apply(from + (to - from) * t);
			return;
		}
		elapsed = 0;
		if (loopType == LoopType.loop) {
			Apply(from);
		} else {
			Apply(to);
			Destroy(this);
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (args.ContainsKey("oncomplete") && target != null)
				target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	/** Takes the start value now and stops the running tweens of the same kind. */
	void Begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind)
				Destroy(other);
		Transform tr = transform;
		switch (kind) {
		case "scale":
			from = tr.localScale;
			to = Target(from);
			break;
		case "move":
			from = tr.position;
			to = Target(from);
			break;
		case "moveby":
			from = tr.position;
			to = from + Target(Vector3.zero);
			break;
		case "rotate":
			from = tr.localEulerAngles;
			to = Target(from);
			break;
		case "rotateby":
			from = tr.localEulerAngles;
			to = from + Target(Vector3.zero) * 360f;
			break;
		}
	}

	/** The start value with the "x", "y", "z" given. */
	Vector3 Target(Vector3 start)
	{
		Vector3 v = start;
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Apply(Vector3 v)
	{
		Transform tr = transform;
		switch (kind) {
		case "scale": tr.localScale = v; break;
		case "move":
		case "moveby": tr.position = v; break;
		default: tr.localEulerAngles = v; break;
		}
	}

	static float Ease(EaseType type, float t)
	{
		const float halfPi = (float)(Math.PI / 2);
		switch (type) {
		case EaseType.easeInSine: return 1 - Cos(t * halfPi);
		case EaseType.easeOutExpo: return 1 - Pow2(-10 * t);
		case EaseType.easeOutElastic: return Elastic(t);
		case EaseType.easeInOutElastic: return t < 0.5f ? (1 - Elastic(1 - 2 * t)) / 2 : (1 + Elastic(2 * t - 1)) / 2;
		default: return t;
		}
	}

	/** Overshoots and settles on 1, as a spring. */
	static float Elastic(float t)
	{
		return 1 - Pow2(-10 * t) * Cos(t * 6 * (float)Math.PI);
	}

	static float Cos(float a) { return (float)Math.Cos(a); }
	static float Pow2(float a) { return (float)Math.Pow(2, a); }
}
