// Stand-in for DOTween (DG.Tweening): the Transform tweens the scripts start, moved on the host's frames
// with DOTween's default ease (out quad) by a runner object made on first use.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// These shortcuts return nothing here, so no ease, callback or kill can be chained.
		/// DOTween's shortcuts return the tween.
		/// </summary>
		public static void DOScale(this Transform t, Vector3 to, float duration)
		{
			TweenRunner.Add(t, TweenRunner.Kind.Scale, to, duration, false);
		}

		public static void DOMove(this Transform t, Vector3 to, float duration)
		{
			TweenRunner.Add(t, TweenRunner.Kind.Move, to, duration, false);
		}

		public static void DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
		{
			TweenRunner.Add(t, TweenRunner.Kind.LocalMoveY, new Vector3(0, to, 0), duration, snapping);
		}
	}

	class TweenRunner : MonoBehaviour
	{
		public enum Kind
		{
			Scale, Move, LocalMoveY
		}

		class Tween
		{
			public Transform target;
			public Kind kind;
			public Vector3 from, to;
			public float duration, time;
			public bool snapping;
		}

		static TweenRunner runner;
		List<Tween> tweens = new List<Tween>();

		public static void Add(Transform t, Kind kind, Vector3 to, float duration, bool snapping)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			Tween tween = new Tween();
			tween.target = t;
			tween.kind = kind;
			tween.from = kind == Kind.Scale ? t.localScale : kind == Kind.Move ? t.position : t.localPosition;
			tween.to = to;
			tween.duration = duration;
			tween.snapping = snapping;
			runner.tweens.Add(tween);
		}

		void Update()
		{
			for (int i = 0; i < tweens.Count; i++)
			{
				Tween tween = tweens[i];
				if (tween.target == null)
				{
					tweens.RemoveAt(i--);
					continue;
				}
				tween.time += Time.deltaTime;
				float p = tween.duration > 0 ? Mathf.Min(tween.time / tween.duration, 1) : 1;
				Vector3 v = tween.from + (tween.to - tween.from) * (p * (2 - p));
				if (tween.kind == Kind.Scale)
				{
					tween.target.localScale = v;
				}
				else if (tween.kind == Kind.Move)
				{
					tween.target.position = v;
				}
				else
				{
					Vector3 local = tween.target.localPosition;
					local.y = tween.snapping ? Mathf.Round(v.y) : v.y;
					tween.target.localPosition = local;
				}
				if (p >= 1)
				{
					tweens.RemoveAt(i--);
				}
			}
		}
	}
}
