// Stand-in for DOTween (DG.Tweening): the tweens this project makes, run over time by the stand-in
// engine's frames. Every tween is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Restart }
	public enum Ease { Linear }

	public class Tween
	{
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal object id, target;
		internal bool killed;
		internal Action done;
		Func<Action<float>> start;
		Action<float> set;

		// start runs when the tween first moves, so it takes the values of that moment.
		internal Tween(float duration, object target, Func<Action<float>> start)
		{
			this.duration = duration;
			this.target = target;
			this.start = start;
			DOTween.all.Add(this);
		}

		internal virtual void Set(float progress)
		{
			set ??= start?.Invoke();
			set?.Invoke(progress);
		}

		internal bool Tick(float dt)
		{
			if(killed) return false;
			if(delay > 0) { delay -= dt; return true; }
			elapsed += dt;
			// Progress is the plain fraction of elapsed time, with no ease; DOTween eases a tween
			// with OutQuad unless it is told otherwise.
			if(loops < 0 || elapsed < duration * loops) { Set(elapsed % duration / duration); return true; }
			Set(1);
			done?.Invoke();
			return false;
		}

		public Tween SetId(object id) { this.id = id; return this; }
		public Tween SetDelay(float delay) { this.delay = delay; return this; }
		public Tween SetLoops(int loops, LoopType type) { this.loops = loops; return this; }
		public Tween SetEase(Ease ease) => this;
	}

	public class Sequence : Tween
	{
		List<Tween> parts = new List<Tween>();

		internal Sequence() : base(0, null, null) { }

		public Sequence Append(Tween t)
		{
			DOTween.all.Remove(t);
			parts.Add(t);
			duration += t.duration;
			return this;
		}

		internal override void Set(float progress)
		{
			float at = progress * duration;
			foreach(Tween t in parts.TakeWhile(t => at >= 0))
			{
				t.Set(Math.Min(1, at / t.duration));
				at -= t.duration;
			}
		}
	}

	public static class DOTween
	{
		internal static List<Tween> all = new List<Tween>();

		public static DG.Tweening.Sequence Sequence() => new DG.Tweening.Sequence();
		public static void Kill(object id) => all.FindAll(t => id.Equals(t.id)).ForEach(t => t.killed = true);

		internal static void Tick(float dt)
		{
			foreach(Tween t in all.ToList()) if(!t.Tick(dt)) all.Remove(t);
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, Action callback) => new Tween(delay, null, null) { done = callback };
	}

	public static class ShortcutExtensions
	{
		public static Tween DOColor(this Material m, Color to, float duration) => new Tween(duration, m, () =>
		{
			Color from = m.color;
			return p => m.color = new Color(from.r + (to.r - from.r) * p, from.g + (to.g - from.g) * p, from.b + (to.b - from.b) * p, from.a + (to.a - from.a) * p);
		});

		public static Tween DOScale(this Transform t, Vector3 to, float duration) => new Tween(duration, t, () =>
		{
			Vector3 from = t.localScale;
			return p => t.localScale = from + (to - from) * p;
		});

		// Ends at the scale it started from.
		public static Tween DOShakeScale(this Transform t, float duration, float strength) => new Tween(duration, t, () =>
		{
			Vector3 from = t.localScale;
			// A fresh random offset is drawn every frame, so the shaking follows the frame rate;
			// DOTween's DOShakeScale sets how much it vibrates with a vibrato argument.
			return p => t.localScale = from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * (1 - p));
		});

		public static void DOKill(this Transform t) => DOTween.all.FindAll(x => x.target == t).ForEach(x => x.killed = true);
	}
}
