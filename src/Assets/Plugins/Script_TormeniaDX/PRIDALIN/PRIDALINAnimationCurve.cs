using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Easing of an Animation2D: linear from 0 to 1 unless a curve is set.
	/// </summary>
	[System.Serializable]
	public class PRIDALINAnimationCurve
	{
		public AnimationCurve curve;

		public float Evaluate(float t)
		{
			if (curve == null || curve.keys.Length == 0)
			{
				return t;
			}
			return curve.Evaluate(t);
		}
	}
}
