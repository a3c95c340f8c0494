// Stand-in for the DOTween tweening library: the Transform and Material tweens, easing and callbacks that src/ uses, advanced once a frame by a hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;

namespace DG.Tweening {

	public delegate void TweenCallback();

	public enum Ease {
		OutQuad,
		OutExpo
	}

	public enum RotateMode {
		// The shorter way on each Euler axis.
		Fast,
		// The whole difference, so whole turns add up.
		FastBeyond360
	}

	public class Tween {
		internal UnityEngine.Object target;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;
		// Sets the value for an eased progress from 0 to 1; at 1 it sets the target exactly.
		internal Action<float> apply;
		internal TweenCallback onComplete;
		internal bool killed;

		public Tween OnComplete(TweenCallback callback) {
			onComplete = callback;
			return this;
		}

		public Tween SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}
	}

	public static class ShortcutExtensions {

		public static Tween DOMove(this Transform transform, Vector3 endValue, float duration) {
			Vector3 start = transform.position;
			return Start(transform, duration, e => transform.position = Lerp(start, endValue, e));
		}

		public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration) {
			Vector3 start = transform.localPosition;
			return Start(transform, duration, e => transform.localPosition = Lerp(start, endValue, e));
		}

		public static Tween DOScale(this Transform transform, Vector3 endValue, float duration) {
			Vector3 start = transform.localScale;
			return Start(transform, duration, e => transform.localScale = Lerp(start, endValue, e));
		}

		public static Tween DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			Vector3 start = transform.eulerAngles;
			Vector3 change = AngleChange(start, endValue, mode);
			return Start(transform, duration, e => transform.eulerAngles = Turn(start, change, endValue, e));
		}

		public static Tween DOLocalRotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			Vector3 start = transform.localEulerAngles;
			Vector3 change = AngleChange(start, endValue, mode);
			return Start(transform, duration, e => transform.localEulerAngles = Turn(start, change, endValue, e));
		}

		// Shakes the scale on every axis alike, dying away to the starting scale; randomness is not used.
		public static Tween DOShakeScale(this Transform transform, float duration, float strength, int vibrato, float randomness) {
			Vector3 start = transform.localScale;
			return Start(transform, duration, e => {
				float s = (float)(strength * (1 - e) * Math.Sin(e * vibrato * 2 * Math.PI));
				transform.localScale = e >= 1 ? start : start + new Vector3(s, s, s);
			});
		}

		public static void DOKill(this Transform transform) {
			Updater.Kill(transform);
		}

		// Tweens the alpha of material.color.
		public static Tween DOFade(this Material material, float endValue, float duration) {
			float start = material.color.a;
			return Start(material, duration, e => {
				Color c = material.color;
				c.a = Lerp(start, endValue, e);
				material.color = c;
			});
		}

		static Tween Start(UnityEngine.Object target, float duration, Action<float> apply) {
			Tween tween = new Tween();
			tween.target = target;
			tween.duration = duration;
			tween.apply = apply;
			Updater.Add(tween);
			return tween;
		}

		static float Lerp(float from, float to, float e) {
			return e >= 1 ? to : from + (to - from) * e;
		}

		static Vector3 Lerp(Vector3 from, Vector3 to, float e) {
			return new Vector3(Lerp(from.x, to.x, e), Lerp(from.y, to.y, e), Lerp(from.z, to.z, e));
		}

		static Vector3 AngleChange(Vector3 from, Vector3 to, RotateMode mode) {
			Vector3 change = new Vector3(to.x - from.x, to.y - from.y, to.z - from.z);
			if (mode == RotateMode.Fast) {
				change = new Vector3(Shorter(change.x), Shorter(change.y), Shorter(change.z));
			}
			return change;
		}

		// The same turn within (-180, 180].
		static float Shorter(float angle) {
			angle %= 360;
			if (angle > 180) {
				angle -= 360;
			}
			else if (angle <= -180) {
				angle += 360;
			}
			return angle;
		}

		static Vector3 Turn(Vector3 start, Vector3 change, Vector3 endValue, float e) {
			if (e >= 1) {
				return endValue;
			}
			return new Vector3(start.x + change.x * e, start.y + change.y * e, start.z + change.z * e);
		}
	}
}

namespace DG.Tweening.Core {

	// The hidden behaviour that advances every running tween once a frame by Time.deltaTime.
	internal class Updater : MonoBehaviour {

		static readonly List<Tween> running = new List<Tween>();
		static Updater instance;

		internal static void Add(Tween tween) {
			// Also recreated when the scene has been emptied.
			if (instance == null) {
				instance = new GameObject("DOTween").AddComponent<Updater>();
			}
			running.Add(tween);
		}

		// Stops the target's tweens without completing them.
		internal static void Kill(UnityEngine.Object target) {
			foreach (Tween tween in running) {
				if (tween.target == target) {
					tween.killed = true;
				}
			}
			running.RemoveAll(tween => tween.killed);
		}

		void Update() {
			// A copy, so callbacks may start or kill tweens.
			foreach (Tween tween in running.ToArray()) {
				if (tween.killed) {
					continue;
				}
				if (tween.target == null) {
					tween.killed = true;
					running.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float progress = tween.duration <= 0 ? 1 : Math.Min(tween.elapsed / tween.duration, 1);
				tween.apply(EaseCurve.Evaluate(tween.ease, progress));
				if (progress >= 1) {
					tween.killed = true;
					running.Remove(tween);
					if (tween.onComplete != null) {
						tween.onComplete();
					}
				}
			}
		}
	}
}

namespace DG.Tweening.Core.Easing {

	internal static class EaseCurve {

		// Maps progress 0..1 to eased progress; 1 maps to exactly 1.
		internal static float Evaluate(Ease ease, float t) {
			if (t >= 1) {
				return 1;
			}
			switch (ease) {
				case Ease.OutExpo:
					return (float)(1 - Math.Pow(2, -10 * t));
				default:
					return 1 - (1 - t) * (1 - t);
			}
		}
	}
}
