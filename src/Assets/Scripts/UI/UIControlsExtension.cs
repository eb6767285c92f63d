/*
 * Extension methods on Transform and Rect: the Transform ones forward to UIControls listener
 * calls, and NormalizedToScreen scales a rect by UIX's inverse screen sizes.
 */
using UnityEngine;


namespace OBTATIA
{
	public static class UIControlsExtension 
	{
		public static void AddScaleAndRotateListener(this Transform t)
		{
			UIControls.AddScaleAndRotateListener(t);
		}
		
		public static void RemoveCurrentListner(this Transform t)
		{
			UIControls.RemoveCurrentListner(t);
		}
		
		public static Rect NormalizedToScreen(this Rect r)
		{
			// Rect is a struct, so r1 is a copy and r stays unchanged.
			Rect r1 = r;
			r1.x = r1.x * UIX.inverseScreenWidth;
			r1.y = r1.y * UIX.inverseScreenHeight;
			r1.width = r1.width * UIX.inverseScreenWidth;
			r1.height = r1.height * UIX.inverseScreenHeight;
			
			return r1;
		}
	}
}
