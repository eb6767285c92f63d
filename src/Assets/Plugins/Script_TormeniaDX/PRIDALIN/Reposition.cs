/*
 * Shifts a UI object sideways to make up for a camera aspect that differs from the ideal, and
 * shrinks it on narrower screens when asked. This is redone whenever the ad manager reports the
 * view shrinking or going back to full view. Results are always computed from the position and
 * scale captured in Awake, so repeated calls don't pile up.
 */
using UnityEngine;
using PRIDALIN.Ads;
using OBTATIA;
namespace PRIDALIN
{
	[AddComponentMenu("Tormenia/UI/Reposition")]
	public class Reposition : MonoBehaviour
	{
		public bool DoScaleAccToScreen;
		public ButtonDX.VerticalAnchor verticalAnchor;
    	public ButtonDX.HorizontalAnchor horizontalAnchor;
		public Camera cam;
		Vector3 initialPos;
		Vector3 initialScale;
		/// <summary>
		/// Moves 5 units per unit of aspect difference, signed by the anchor: with ideal 1.78,
		/// aspect 1.33 and Left, x grows by 5*0.45 = 2.25. With no camera it returns Vector3.zero,
		/// not sr.
		/// </summary>
		public static Vector3 GetScreenRepositionVector(Vector3 sr,ButtonDX.HorizontalAnchor _horizontalAnchor, Camera cam)
		{
			Debug.Log("Insidce method");
	
			if(cam == null)
			{
				cam = Camera.main;
			}
			if(cam == null)
			{
				Debug.Log("Cam is null");
				return Vector3.zero;
			}
			Vector3 disp = Vector3.right * 5 * (int)_horizontalAnchor * (UIX.idealAspectRatio-cam.aspect);
			Debug.Log("disp:"+disp.x);
			return sr+disp;
		}
		void OnViewScaleChange()
		{
			Debug.Log("View Scale Change");
			CallScaling();
		}
		void OnEnable()
		{
			CallScaling();
			Debug.Log("Adding..."+gameObject.name);
			PRIDALINAdmanager.Instance.onShrinkView+=OnViewScaleChange;
			PRIDALINAdmanager.Instance.onFullview+=OnViewScaleChange;
		}
		void OnDisable()
		{
			PRIDALINAdmanager.Instance.onShrinkView-=OnViewScaleChange;
			PRIDALINAdmanager.Instance.onFullview-=OnViewScaleChange;
		}
		
		void Awake()
		{
			initialPos = transform.position;
			initialScale = transform.localScale;
		}
		/// <summary>
		/// Scale only ever shrinks, when the ratio is below 1; position is recomputed on every
		/// call.
		/// </summary>
		public void CallScaling()
		{
			if(DoScaleAccToScreen)
			{
				float ration = UIX.aspectRatio / UIX.idealAspectRatio;
				if(ration < 1)
				{
					transform.localScale = initialScale * ration;
				 }
			}
			Debug.Log("repos called for:"+gameObject.name);
			transform.position = GetScreenRepositionVector(initialPos,horizontalAnchor,cam);
		}
	
	}
}
