// Stand-in for iTween (the tweening library): MoveTo, MoveBy, ScaleTo, RotateBy and Hash. Each tween is a
// component on its object that moves linearly over "time" after "delay", loops or ping-pongs when asked, follows
// a "path", and at its end sends "oncomplete" to "oncompletetarget" (or to the tweened object). A tween that
// starts stops an older one of the same kind on that object, as iTween does.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tweens a GameObject's position, scale or rotation by adding an iTween component that, after any
/// delay, interpolates it each Update from its start value to its target and then loops, reverses
/// or destroys itself and sends the completion message. Every tween here moves linearly and reads
/// no "easetype" key, unlike iTween, which eases by the curve it is given.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutElastic, easeInQuad, easeOutQuad, easeInOutQuad, spring, easeOutBounce, punch }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	Vector3[] path;
	float delay, duration, elapsed;
	bool running, forward = true;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "moveby", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "rotate", args);

	static float Number(object v) => Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey("time") ? Number(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0f;
		object lt = args["looptype"];
		t.loop = lt is LoopType l ? l : lt is string s ? (LoopType)Enum.Parse(typeof(LoopType), s, true) : LoopType.none;
		if (t.delay <= 0) t.Begin();
	}

	void Begin()
	{
		foreach (iTween other in gameObject.GetComponents<iTween>().Where(o => o != this && o.running && Family(o.kind) == Family(kind)))
			Destroy(other);
		running = true;
		Transform tr = transform;
		switch (kind)
		{
			case "move":
				from = tr.position;
				if (args["path"] is Vector3[] p) { path = new[] { from }.Concat(p).ToArray(); to = p[^1]; }
				else to = Axes(from);
				break;
			case "moveby":
				from = tr.position;
				to = from + Axes(Vector3.zero);
				break;
			case "scale":
				from = tr.localScale;
				to = Axes(from);
				break;
			case "rotate":
				from = tr.localEulerAngles;
				to = from + Axes(Vector3.zero) * 360f;
				break;
		}
	}

	static string Family(string k) => k == "moveby" ? "move" : k;

	Vector3 Axes(Vector3 baseValue) => new Vector3(
		args.ContainsKey("x") ? Number(args["x"]) : baseValue.x,
		args.ContainsKey("y") ? Number(args["y"]) : baseValue.y,
		args.ContainsKey("z") ? Number(args["z"]) : baseValue.z);

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Apply(forward ? t : 1 - t);
		if (t < 1) return;
		if (loop == LoopType.none)
		{
			Destroy(this);
			running = false;
			Complete();
			return;
		}
		elapsed = 0;
		if (loop == LoopType.pingPong) forward = !forward;
	}

	void Apply(float t)
	{
		Vector3 v = path != null ? OnPath(t) : from + (to - from) * t;
		switch (kind)
		{
			case "move": case "moveby": transform.position = v; break;
			case "scale": transform.localScale = v; break;
			case "rotate": transform.localEulerAngles = v; break;
		}
	}

	Vector3 OnPath(float t)
	{
		float scaled = t * (path.Length - 1);
		int i = Math.Min((int)scaled, path.Length - 2);
		return Vector3.Lerp(path[i], path[i + 1], scaled - i);
	}

	void Complete()
	{
		if (!(args["oncomplete"] is string method)) return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
