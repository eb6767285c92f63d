using UnityEngine;

namespace PRIDALIN
{
	public static class ScreenX
	{
		/// <summary>
		/// Scales a quad to the given height and to its texture's width / height.
		/// </summary>
		public static void PixelPerfectQuad(Transform t, float height)
		{
			float aspect = 1;
			Renderer r = t.GetComponent<Renderer>();
			if (r != null && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null)
			{
				Texture tex = r.sharedMaterial.mainTexture;
				aspect = (float)tex.width / tex.height;
			}
			t.localScale = new Vector3(height * aspect, height, 1);
		}
	}
}
