// Stand-in for the Unity engine (headless): the player loop, messages and coroutines.
// EngineLoop is the engine-side entry point that only the host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitFor;
		internal int waitFrame;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	/// <summary>
	/// One call of Step runs one frame: Start of new components, Update, coroutines, end of frame
	/// (WaitForEndOfFrame, then destroys). Time advances by a fixed 1/60 s, so runs are repeatable.
	/// </summary>
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in LiveBehaviours()) if (!mb.started && Runnable(mb)) CallStart(mb);
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!Runnable(mb)) continue;
				if (!mb.started) CallStart(mb);
				// Only Update is sent; FixedUpdate, LateUpdate and OnGUI, which Unity also calls,
				// never run here.
				SendMessage(mb, "Update");
			}
			// A yielded value that is not WaitForSeconds, WaitForEndOfFrame or a Coroutine waits
			// one frame. An AsyncOperation or a CustomYieldInstruction that is still waiting would
			// hold Unity's coroutine longer.
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!Alive(c) || c.waitFor is WaitForEndOfFrame) continue;
				if (c.waitFor is WaitForSeconds) { if (Time.time >= c.resumeAt) Resume(c); }
				else if (c.waitFor is Coroutine other) { if (other.done) Resume(c); }
				else if (frameCount > c.waitFrame) Resume(c);
			}
			AudioSource.AdvanceAll(FrameTime);
			foreach (Coroutine c in coroutines.ToArray()) if (Alive(c) && c.waitFor is WaitForEndOfFrame) Resume(c);
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			ProcessDestroys();
		}

		/// <summary>Runs frames until the given seconds of unscaled time have passed, or Application.Quit.</summary>
		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		/// <summary>Destroys every object at once and resets time, input and the registered prefabs (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			quitRequested = false;
			frameCount = 0;
			Time.ResetTime();
			Input.EndFrame();
			Resources.ClearRegistered();
			Application.openedURLs.Clear();
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Runnable(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void CallStart(MonoBehaviour mb) { mb.started = true; SendMessage(mb, "Start"); }

		internal static MethodInfo FindMethod(Type type, string name, int argCount = 0)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
				}
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message by name (private methods too); an exception is logged as the engine does.</summary>
		public static void SendMessage(Component target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) if (Runnable(mb)) SendMessage(mb, "OnApplicationPause", paused);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			SendMessage(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) SendMessage(mb, "OnEnable");
		}

		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now) Enable(go); else Disable(go);
		}

		static void Enable(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (!mb.awoken) Wake(mb);
				else if (mb.enabled) SendMessage(mb, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Enable(child.gameObject);
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled) SendMessage(mb, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Disable(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// The routine runs up to its first yield at once, as in Unity. The owner is not
			// checked for being active, whereas Unity refuses to start a coroutine on an inactive
			// object and logs an error.
			Coroutine c = new Coroutine { owner = owner };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
		}

		static bool Alive(Coroutine c)
		{
			if (c.done) return false;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
			return true;
		}

		static void Resume(Coroutine c)
		{
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is Coroutine other && other.done) continue;
				c.waitFor = y;
				c.waitFrame = frameCount;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
			{
				if (Time.time + 0.0001f < p.Value) continue;
				pendingDestroys.Remove(p);
				DestroyNow(p.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				go.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
			}
			else if (obj is Component comp)
			{
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (active && mb.enabled) SendMessage(mb, "OnDisable");
				SendMessage(mb, "OnDestroy");
			}
			c.destroyed = true;
		}
	}
}
