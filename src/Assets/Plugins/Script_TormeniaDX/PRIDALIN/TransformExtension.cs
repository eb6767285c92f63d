using UnityEngine;

namespace PRIDALIN
{
	public static class TransformExtension
	{
		/// <summary>
		/// Moves the transform to the centre of its children; the children keep their world positions.
		/// </summary>
		public static void CenterOnChildren(this Transform t)
		{
			int count = t.childCount;
			if (count == 0)
			{
				return;
			}
			Vector3[] positions = new Vector3[count];
			Vector3 centre = Vector3.zero;
			for (int i = 0; i < count; i++)
			{
				positions[i] = t.GetChild(i).position;
				centre += positions[i];
			}
			t.position = centre / count;
			for (int i = 0; i < count; i++)
			{
				t.GetChild(i).position = positions[i];
			}
		}

		public static void PixelPerfectScale(this Transform t)
		{
			ScreenX.PixelPerfectQuad(t, 1);
		}
	}
}
