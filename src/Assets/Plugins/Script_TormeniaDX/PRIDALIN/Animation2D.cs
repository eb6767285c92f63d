/*
 * DoAnimate queues tweens in a list held by one persistent Runner object. Runner advances them
 * through Step every frame and drops each one when it ends or when its transform is destroyed. The
 * start value is read only once the delay has passed. Each frame writes only the chosen axes. A
 * looping tween swings back and forth and never ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PRIDALIN
{
	/// <summary>
	/// Animates a transform's position, local position, local scale or local euler angles to a target, on the host's frames.
	/// </summary>
	public static class Animation2D
	{
		public enum AnimationMode
		{
			Position, LocalPosition, LocalScale, LocalEulerAngles
		}

		class Animation
		{
			public Transform target;
			public Vector3 from, to, axes;
			public AnimationMode mode;
			public bool loop, started;
			public float delay, duration, time;
			public PRIDALINAnimationCurve curve;
		}

		class Runner : PRIDALINSingleton<Runner>
		{
			public List<Animation> animations = new List<Animation>();

			void Awake()
			{
				DontDestroyOnLoad(gameObject);
			}

			void Update()
			{
				for (int i = 0; i < animations.Count; i++)
				{
					// The destroyed target is tested first, so Step never reads a missing
					// transform.
					if (animations[i].target == null || Step(animations[i]))
					{
						animations.RemoveAt(i);
						// Stepping back keeps the element that slid into slot i from being
						// skipped.
						i--;
					}
				}
			}
		}

		public static void DoAnimate(Transform t, Vector3 target, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float duration)
		{
			DoAnimate(t, target, mode, loop, delay, curve, duration, Vector3.one);
		}

		/// <summary>
		/// An axes component of zero leaves that coordinate untouched; the shorter overload passes
		/// one for all three.
		/// </summary>
		public static void DoAnimate(Transform t, Vector3 target, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
		{
			Animation a = new Animation();
			a.target = t;
			a.to = target;
			a.mode = mode;
			a.loop = loop;
			a.delay = delay;
			a.curve = curve;
			a.duration = duration;
			a.axes = axes;
			Runner.Instance.animations.Add(a);
		}

		public static void StopAndRemoveAllAnimations(Transform t)
		{
			// Removed tweens stop where they are; nothing moves them to their target.
			Runner.Instance.animations.RemoveAll(a => a.target == t);
		}

		// Advances one animation by this frame's time; true when it has ended.
		static bool Step(Animation a)
		{
			a.time += Time.deltaTime;
			if (a.time < a.delay)
			{
				return false;
			}
			if (!a.started)
			{
				// Reading the start here, not in DoAnimate, picks up any change made during the
				// delay.
				a.from = Get(a.target, a.mode);
				a.started = true;
			}
			float p = (a.time - a.delay) / a.duration;
			bool ended = !a.loop && p >= 1;
			if (a.loop)
			{
				// Ping-pong: p 1.5 becomes 0.5 on the way back, and p 2.5 stays 0.5 on the next
				// way out, so one cycle takes two durations.
				p = p % 2;
				if (p > 1)
				{
					p = 2 - p;
				}
			}
			else if (ended)
			{
				// Clamping makes the last frame land exactly on the target even when the frame
				// time overshoots.
				p = 1;
			}
			float k = a.curve == null ? p : a.curve.Evaluate(p);
			Vector3 v = Get(a.target, a.mode);
			if (a.axes.x != 0) v.x = a.from.x + (a.to.x - a.from.x) * k;
			if (a.axes.y != 0) v.y = a.from.y + (a.to.y - a.from.y) * k;
			if (a.axes.z != 0) v.z = a.from.z + (a.to.z - a.from.z) * k;
			Set(a.target, a.mode, v);
			return ended;
		}

		static Vector3 Get(Transform t, AnimationMode mode)
		{
			switch (mode)
			{
				case AnimationMode.Position: return t.position;
				case AnimationMode.LocalPosition: return t.localPosition;
				case AnimationMode.LocalScale: return t.localScale;
				default: return t.localEulerAngles;
			}
		}

		static void Set(Transform t, AnimationMode mode, Vector3 v)
		{
			switch (mode)
			{
				case AnimationMode.Position: t.position = v; break;
				case AnimationMode.LocalPosition: t.localPosition = v; break;
				case AnimationMode.LocalScale: t.localScale = v; break;
				default: t.localEulerAngles = v; break;
			}
		}
	}
}
