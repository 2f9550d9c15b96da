// Stand-in for DOTween (DG.Tweening): linear tweens moved frame by frame by one hidden persistent driver.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>The hidden DontDestroyOnLoad behaviour whose Update advances every tween.</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent driver;
		static readonly List<Tween> tweens = new List<Tween>();

		static DOTweenComponent() { Host.OnReset += () => { tweens.Clear(); driver = null; }; }

		internal static void Add(Tween t)
		{
			if (driver == null || driver.gameObject == null) {
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Remove(Tween t) { tweens.Remove(t); }

		void Update()
		{
			foreach (var t in tweens.ToArray()) {
				if (t.active) t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
			tweens.RemoveAll(t => !t.active);
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration, position;
		internal int loops = 1, loopsDone;
		internal bool unscaled, active = true, started, hasTarget;
		internal UnityEngine.Object target;
		internal TweenCallback onUpdate, onComplete;

		internal abstract void Startup();
		internal abstract void Apply(float ratio);
		internal virtual void Rewind() { }

		internal bool TargetGone { get { return hasTarget && target == null; } }

		/// <summary>Moves the tween on by dt seconds.</summary>
		internal void Advance(float dt)
		{
			if (!active) return;
			if (TargetGone) { Stop(false); return; }
			if (!started) { started = true; Startup(); }
			position += dt;
			while (duration > 0f && position >= duration && (loops < 0 || loopsDone < loops - 1)) {
				Apply(1f);
				position -= duration;
				loopsDone++;
				Rewind();
			}
			bool end = position >= duration && loops >= 0;
			// Progress is applied linearly here, whereas DOTween eases tweens by default with
			// Ease.OutQuad, so in-between values differ from the library's.
			Apply(end || duration <= 0f ? 1f : position / duration);
			if (!active) return;
			if (onUpdate != null) onUpdate();
			if (end) Complete();
		}

		void Complete()
		{
			if (!active) return;
			active = false;
			DOTweenComponent.Remove(this);
			if (onComplete != null) onComplete();
		}

		internal void Stop(bool complete)
		{
			if (!active) return;
			if (complete && !TargetGone) {
				if (!started) { started = true; Startup(); }
				Apply(1f);
				Complete();
			}
			active = false;
			DOTweenComponent.Remove(this);
		}
	}

	public class Tweener : Tween
	{
		internal Action begin;
		internal Action<float> apply;
		internal override void Startup() { if (begin != null) begin(); }
		internal override void Apply(float ratio) { if (apply != null) apply(ratio); }

		internal static Tweener Make(float duration, UnityEngine.Object target, Action begin, Action<float> apply)
		{
			var t = new Tweener { duration = duration, target = target, hasTarget = target is object, begin = begin, apply = apply };
			DOTweenComponent.Add(t);
			return t;
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();

		public Sequence Append(Tween t)
		{
			if (t == null) return this;
			DOTweenComponent.Remove(t);
			items.Add(t);
			// Only one loop of the appended tween counts, and Apply plays it once. In DOTween, a
			// nested tween's loops add to the sequence's duration, and every loop plays.
			duration += t.duration;
			return this;
		}

		internal override void Startup() { }
		internal override void Rewind() { foreach (var t in items) t.loopsDone = 0; }

		internal override void Apply(float ratio)
		{
			float at = ratio * duration, offset = 0f;
			foreach (var t in items) {
				if (at < offset) break;
				if (t.TargetGone) { Stop(false); return; }
				if (!t.started) { t.started = true; t.Startup(); }
				float local = t.duration > 0f ? Mathf.Clamp01((at - offset) / t.duration) : 1f;
				t.Apply(local);
				if (t.onUpdate != null) t.onUpdate();
				if (local >= 1f && t.loopsDone == 0) { t.loopsDone = 1; if (t.onComplete != null) t.onComplete(); }
				offset += t.duration;
			}
		}
	}

	public static class DOTween
	{
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0f;
			return Tweener.Make(duration, null, () => start = getter(), r => setter(start + (endValue - start) * r));
		}

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return Tweener.Make(duration, null, null, r => setter(startValue + (endValue - startValue) * r));
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			DOTweenComponent.Add(s);
			return s;
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls callback after delay seconds (unscaled unless ignoreTimeScale is false, as DOTween's).</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			var t = Tweener.Make(delay, null, null, null);
			t.unscaled = ignoreTimeScale;
			t.onComplete = callback;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float start = 0f;
			return Tweener.Make(duration, target, () => start = target.alpha, r => target.alpha = start + (endValue - start) * r);
		}

		/// <summary>Rotates local euler angles the short way round on each axis (DOTween's RotateMode.Fast).</summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero, change = Vector3.zero;
			return Tweener.Make(duration, target, () => {
				start = target.localEulerAngles;
				change = new Vector3(Mathf.DeltaAngle(start.x, endValue.x), Mathf.DeltaAngle(start.y, endValue.y), Mathf.DeltaAngle(start.z, endValue.z));
			}, r => target.localRotation = Quaternion.Euler(start + change * r));
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>true: the tween runs on unscaled time.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		/// <summary>-1 loops forever (restarting).</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween (safe on null); complete sets its end value and calls OnComplete first.</summary>
		public static void Kill(this Tween t, bool complete = false) { if (t != null) t.Stop(complete); }
		public static bool IsPlaying(this Tween t) { return t != null && t.active; }
	}
}
