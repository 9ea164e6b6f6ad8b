// Stand-in for DOTween (DG.Tweening): tweens run by a hidden runner on the Unity stand-in's frames.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	public delegate void TweenCallback ();

	public enum Ease { Linear, InQuad, OutQuad, InOutQuint, InBack, OutBack }

	public class Tweener {

		Object target;
		float duration, delay, elapsed;
		Ease ease = Ease.OutQuad;
		AnimationCurve curve;
		TweenCallback onComplete;
		System.Func<System.Action<float>> startup;
		System.Action<float> apply;

		static DOTweenComponent runner;

		internal Tweener (Object target, float duration, System.Func<System.Action<float>> startup) {
			this.target = target;
			this.duration = duration;
			this.startup = startup;
			if (runner == null) {
				GameObject go = new GameObject ("[DOTween]");
				Object.DontDestroyOnLoad (go);
				runner = go.AddComponent<DOTweenComponent> ();
			}
			runner.tweens.Add (this);
		}

		public Tweener SetEase (Ease ease) { this.ease = ease; curve = null; return this; }
		public Tweener SetEase (AnimationCurve curve) { this.curve = curve; return this; }
		public Tweener SetDelay (float delay) { this.delay = delay; return this; }
		public Tweener OnComplete (TweenCallback action) { onComplete = action; return this; }

		// Returns false once the tween is over.
		internal bool Advance (float dt) {
			if (target == null)
				return false;
			elapsed += dt;
			if (elapsed + 0.0001f < delay)
				return true;
			if (apply == null)
				apply = startup ();
			float t = duration > 0 ? (elapsed - delay) / duration : 1;
			bool done = elapsed + 0.0001f >= delay + duration;
			if (done)
				t = 1;
			apply (curve != null ? curve.Evaluate (t) : done ? 1 : Evaluate (ease, t));
			if (done && onComplete != null)
				onComplete ();
			return !done;
		}

		static float Evaluate (Ease ease, float t) {
			const float s = 1.70158f;
			switch (ease) {
			case Ease.InQuad: return t * t;
			case Ease.OutQuad: return -t * (t - 2);
			case Ease.InOutQuint:
				if (t < 0.5f) return 16 * t * t * t * t * t;
				t -= 1;
				return 16 * t * t * t * t * t + 1;
			case Ease.InBack: return t * t * ((s + 1) * t - s);
			case Ease.OutBack:
				t -= 1;
				return t * t * ((s + 1) * t + s) + 1;
			default: return t;
			}
		}
	}

	public class DOTweenComponent : MonoBehaviour {

		internal List<Tweener> tweens = new List<Tweener> ();

		void Update () {
			foreach (Tweener tween in tweens.ToArray ())
				if (!tween.Advance (Time.deltaTime))
					tweens.Remove (tween);
		}
	}

	public static class ShortcutExtensions {

		static Vector3 Lerp (Vector3 a, Vector3 b, float p) { return p == 1 ? b : a + (b - a) * p; }
		static float Lerp (float a, float b, float p) { return p == 1 ? b : a + (b - a) * p; }

		public static Tweener DOScale (this Transform target, Vector3 endValue, float duration) {
			return new Tweener (target, duration, () => {
				Vector3 from = target.localScale;
				return p => target.localScale = Lerp (from, endValue, p);
			});
		}

		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration) {
			return new Tweener (target, duration, () => {
				Vector3 from = target.position;
				return p => target.position = Lerp (from, endValue, p);
			});
		}

		public static Tweener DOLocalMoveY (this Transform target, float endValue, float duration) {
			return new Tweener (target, duration, () => {
				float from = target.localPosition.y;
				return p => {
					Vector3 v = target.localPosition;
					v.y = Lerp (from, endValue, p);
					target.localPosition = v;
				};
			});
		}

		// The scale swings about its start, vibrato times a second, weaker as the tween goes on, and ends at the start.
		public static Tweener DOShakeScale (this Transform target, float duration, float strength, int vibrato, float randomness) {
			// This stub ignores randomness and moves all three axes by the same amount along a
			// fading sine, whereas DOTween shakes the scale in random directions.
			return new Tweener (target, duration, () => {
				Vector3 from = target.localScale;
				return p => target.localScale = from + Vector3.one * (strength * (1 - p) * Mathf.Sin (2 * Mathf.PI * vibrato * duration * p));
			}).SetEase (Ease.Linear);
		}

		public static Tweener DOFade (this Image target, float endValue, float duration) {
			return new Tweener (target, duration, () => {
				float from = target.color.a;
				return p => {
					Color c = target.color;
					c.a = Lerp (from, endValue, p);
					target.color = c;
				};
			});
		}
	}
}
