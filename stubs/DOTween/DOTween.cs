// Replacement for the DG.Tweening (DOTween) plug-in, written from its callers: real tweens, moved
// by the ease on each frame of the engine stand-in, on game time; at the end the callback runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, OutBack, InBack, InOutBack }

	public delegate void TweenCallback();

	public class Tweener {
		internal UnityEngine.Object target;
		internal Action<float> apply;
		internal float duration, elapsed;
		internal Ease ease;
		internal TweenCallback onComplete;

		public Tweener SetEase(Ease e) { ease = e; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
	}

	public static class ShortcutExtensions {
		static readonly List<Tweener> tweens = new List<Tweener>();
		const float Back = 1.70158f, InOut = Back * 1.525f;

		static ShortcutExtensions() => Runner.Tick += Step;

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			To(t, t.localScale, endValue, duration, v => t.localScale = v);
		public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
			To(t, t.position, new Vector3(endValue, t.position.y, t.position.z), duration, v => t.position = v);
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) =>
			To(t, t.anchoredPosition, endValue, duration, v => t.anchoredPosition = v);

		static Tweener To(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set) {
			// A tween made without SetEase stays linear here, unlike DOTween, whose default ease
			// is OutQuad.
			Tweener tween = new Tweener { target = target, duration = duration };
			tween.apply = k => set(new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
			tweens.Add(tween);
			return tween;
		}

		// A tween whose target is destroyed is dropped.
		static void Step() {
			foreach (Tweener t in tweens.ToArray()) {
				if (!t.target) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				float k = Math.Min(1f, t.elapsed / t.duration);
				t.apply(Evaluate(t.ease, k));
				if (k < 1f) continue;
				tweens.Remove(t);
				t.onComplete?.Invoke();
			}
		}

		static float Evaluate(Ease ease, float k) {
			switch (ease) {
				case Ease.OutBack: k -= 1; return k * k * ((Back + 1) * k + Back) + 1;
				case Ease.InBack: return k * k * ((Back + 1) * k - Back);
				case Ease.InOutBack:
					k *= 2;
					if (k < 1) return k * k * ((InOut + 1) * k - InOut) / 2;
					k -= 2;
					return (k * k * ((InOut + 1) * k + InOut) + 2) / 2;
				default: return k;
			}
		}
	}
}
