// Stand-in for the uTools tween library (the part that src/uTools doesn't hold): a tween runs over
// its duration on the player loop, calling OnUpdate with the eased factor, then invokes onFinished.
// Enabling it (again) restarts it from the beginning.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	public enum PlayDirection { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum LoopStyle { Once, Loop, PingPong }

	public abstract class uTweener : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		public LoopStyle loopStyle = LoopStyle.Once;
		public UnityEvent onFinished = new UnityEvent();

		float elapsed;
		int direction = 1;

		public float factor { get; private set; }

		protected abstract void OnUpdate(float factor, bool isFinished);

		protected virtual void OnEnable() { elapsed = 0f; }

		public void Play() { Play(PlayDirection.Forward); }

		public void Play(PlayDirection dir)
		{
			direction = dir == PlayDirection.Toggle ? -direction : (int)dir;
			elapsed = 0f;
			if (enabled) OnEnable(); else enabled = true;
		}

		protected virtual void Update()
		{
			elapsed += Time.deltaTime;
			float t = elapsed - delay;
			if (t < 0f) return;
			float f = duration <= 0f ? 1f : Mathf.Clamp01(t / duration);
			bool finished = f >= 1f;
			if (finished && loopStyle != LoopStyle.Once)
			{
				elapsed = delay;
				if (loopStyle == LoopStyle.PingPong) direction = -direction;
				finished = false;
			}
			factor = direction > 0 ? f : 1f - f;
			OnUpdate(factor, finished);
			if (finished)
			{
				enabled = false;
				onFinished.Invoke();
			}
		}
	}

	public class uTweenPosition : uTweener
	{
		public Vector3 from;
		public Vector3 to;

		protected override void OnUpdate(float factor, bool isFinished)
		{
			transform.localPosition = from + (to - from) * factor;
		}

		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
		{
			uTweenPosition tween = go.GetComponent<uTweenPosition>() ?? go.AddComponent<uTweenPosition>();
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.delay = delay;
			tween.Play(PlayDirection.Forward);
			return tween;
		}
	}
}
