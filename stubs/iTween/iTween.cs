// Stand-in for the iTween library: MoveTo, ValueTo and ShakePosition run over time on the player
// loop. Hash keys match case-insensitively; onupdate and oncomplete are called by method name on
// the target (or oncompletetarget), private methods too.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeInQuint, easeOutQuint, easeInOutQuad, spring }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Value, Shake }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	/// <summary>
	/// easeOutQuad is the default here; iTween itself defaults to easeOutExpo, which this stub's
	/// EaseType lacks.
	/// </summary>
	EaseType ease = EaseType.easeOutQuad;
	LoopType loop = LoopType.none;
	bool isLocal;
	Vector3 start, end;
	float fromValue, toValue;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[(string)args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.enabled = false; Destroy(t); }
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) table[e.Key] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = table;
		t.time = Float(table, "time", 1f);
		t.delay = Float(table, "delay", 0f);
		t.isLocal = table["islocal"] is bool b && b;
		if (table["easetype"] is EaseType et) t.ease = et;
		if (table["looptype"] is LoopType lt) t.loop = lt;
		t.fromValue = Float(table, "from", 0f);
		t.toValue = Float(table, "to", 0f);
	}

	static float Float(Hashtable table, string key, float fallback)
	{
		object v = table[key];
		return v == null ? fallback : Convert.ToSingle(v);
	}

	Vector3 Position { get { return isLocal ? transform.localPosition : transform.position; } set { if (isLocal) transform.localPosition = value; else transform.position = value; } }

	void Begin()
	{
		begun = true;
		start = Position;
		end = start;
		if (args["position"] is Vector3 p) end = p;
		if (args["amount"] is Vector3 a) end = a;
		else if (kind == Kind.Shake) end = new Vector3(Float(args, "x", 0f), Float(args, "y", 0f), Float(args, "z", 0f));
		if (kind == Kind.Move)
		{
			if (args.ContainsKey("x")) end.x = Float(args, "x", 0f);
			if (args.ContainsKey("y")) end.y = Float(args, "y", 0f);
			if (args.ContainsKey("z")) end.z = Float(args, "z", 0f);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float f = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Apply(Ease(f), f >= 1f);
		if (f < 1f) return;
		if (loop == LoopType.loop) { elapsed = delay; if (kind == Kind.Move) Position = start; return; }
		if (loop == LoopType.pingPong) { elapsed = delay; Vector3 s = start; start = end; end = s; float fv = fromValue; fromValue = toValue; toValue = fv; return; }
		enabled = false;
		Destroy(this);
		Call(args["oncompletetarget"] as GameObject ?? gameObject, args["oncomplete"] as string, null);
	}

	void Apply(float e, bool finished)
	{
		switch (kind)
		{
			case Kind.Move: Position = start + (end - start) * e; break;
			case Kind.Value:
				float v = fromValue + (toValue - fromValue) * e;
				Call(args["onupdatetarget"] as GameObject ?? gameObject, args["onupdate"] as string, v);
				break;
			case Kind.Shake:
				if (finished) { Position = start; break; }
				float k = 1f - e;
				Position = start + new Vector3(UnityEngine.Random.Range(-end.x, end.x) * k, UnityEngine.Random.Range(-end.y, end.y) * k, UnityEngine.Random.Range(-end.z, end.z) * k);
				break;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			// spring, like any type not listed above, eases as easeOutQuad here, unlike iTween,
			// which has its own spring curve.
			default: return 1f - (1f - t) * (1f - t);
		}
	}

	static void Call(GameObject target, string method, object arg)
	{
		if (!string.IsNullOrEmpty(method) && target != null) target.SendMessage(method, arg);
	}
}
