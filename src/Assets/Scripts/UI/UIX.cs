/*
 * Static helpers for screen geometry and capture: an ideal aspect ratio that depends on an
 * orientation code, an aspect ratio and inverse screen sizes cached on first read, and a
 * screenshot taken from a camera.
 */
using UnityEngine;
using OBTATIA;

namespace OBTATIA {
	public static class UIX {

		public static int _oriantation = 0;
		
		static float _idealAspectRatio = -1;
        public static float idealAspectRatio
        {
            get
            {
				// Code 1 gives 4/3 and code 0 gives 0.75; any other code returns the backing
				// field, which starts at -1.
				if (_oriantation == 1)
					return 4f / 3f;
				else if (_oriantation == 0)
					return 0.75f;

                return _idealAspectRatio;
            }
        }
		
		static float _aspectRatio;
        public static float aspectRatio
        {
            get
            {
                // The value is cached once it is non-zero, so later changes to the resolution are
                // not picked up.
                if (_aspectRatio == 0)
                {
                    _aspectRatio = (float)Screen.width / Screen.height;
                }

                return _aspectRatio;
            }
        }

        public static bool isLandScape
        {
            get
            {
                // A square screen counts as landscape.
                return aspectRatio >= 1;
            }
        }

        public static Vector2 screenSize
        {
            get
            {
                return new Vector2(Screen.width, Screen.height);
            }
        }
		
		static float _inverseScreenWidth;
		public static float inverseScreenWidth
		{
			get
			{
				if(_inverseScreenWidth == 0)
				{
					_inverseScreenWidth = 1.0f/Screen.width;
				}
				
				return _inverseScreenWidth;
			}
		}
		
		public static float screenWidth 
		{
			get {
				return Screen.width;
			}
		}
		static float _inverseScreenHeight;
		public static float inverseScreenHeight
		{
			get
			{
				if(_inverseScreenHeight == 0)
				{
					_inverseScreenHeight = 1.0f/Screen.height;
				}
				
				return _inverseScreenHeight;
			}
		}

		public static float screenHeight 
		{
			get {
	
				return Screen.height;
			}
		}
		
		/// <summary>
		/// Renders the camera into a temporary render texture and copies it into a new RGB24
		/// texture without mipmaps, which the caller owns. The camera's target is cleared before
		/// the read so it draws to the screen again. ReadPixels reads from the active render
		/// texture, which is reset afterwards.
		/// </summary>
		public static Texture2D TakeScreenShot(Camera _camera) 
		{
			RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
			Texture2D rawImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	
	        _camera.targetTexture = renderTexture;
	        _camera.Render();
	 
	        _camera.targetTexture = null;
	        RenderTexture.active = renderTexture;
	 
	        rawImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	        rawImage.Apply();
	
	        RenderTexture.active = null;
	        UnityEngine.Object.Destroy(renderTexture);
	
	        return rawImage;
	    }
	}
}
