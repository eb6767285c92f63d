/*
 * Turns a two-finger gesture into scaling and z-axis rotation of one registered transform.
 * AddScaleAndRotateListener creates a single hidden instance that persists across scene loads and
 * adds transforms to a shared static list. When a pinch begins, Update raycasts from the touch
 * midpoint to pick a listed transform. On each later frame it scales and rotates that transform by
 * the change between the previous finger positions and the current ones, given as fractions of the
 * screen. Ending or cancelling either touch clears the selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PRIDALIN;

namespace OBTATIA
{
	public class UIControls : MonoBehaviour
	{
		/// <summary>
		/// Fraction of the screen, from 0 to 1, in which a pinch midpoint must fall to select a
		/// target.
		/// </summary>
		public static Rect InRect = new Rect(0,0,1,1);
		public static float ScaleFactor = 1;
		Vector2[] previousPos = new Vector2[2];
		bool previousTouchExist;
		
		bool ignoreAllGestures;
		
		public Transform Listener;
		private static UIControls Instance;
		private static Camera _assignedCamera;
		/// <summary>
		/// Camera.main is fetched lazily and cached; SetCamera replaces it, and the property
		/// fetches it again once Unity treats the cached camera as null.
		/// </summary>
		public static Camera assignedCamera
		{
			get
			{
				if(_assignedCamera == null)
				{
					_assignedCamera = Camera.main;
				}
				
				return _assignedCamera;
			}
		}
		static List<Transform> listenerList = new List<Transform>();
		public static void AddScaleAndRotateListener(Transform t)
		{
		
			if(!Instance)
			{
				GameObject g = new GameObject("UIControls");
				UIControls u = g.AddComponent<UIControls>();
				g.hideFlags = HideFlags.HideInHierarchy;
				UnityEngine.Object.DontDestroyOnLoad(g);
				Instance = u;
			}
			
			if(!listenerList.Contains(t))
			{
				listenerList.Add(t);
			}
		 }
		 
		void Update()
		{
			if(InputX.enabled)
			{
				if(InputX.touchCount >= 2)
				{
					Touch touch1 = Input.GetTouch(0);
					
					Touch touch2 = Input.GetTouch(1);
					
					if(touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled || touch2.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Canceled)
					{
						previousTouchExist = false;
						ignoreAllGestures = false;
						Listener = null;
						return;
					}
					
					Vector2 t1Pos = touch1.position;
					Vector2 t2Pos = touch2.position;
					
					if(ignoreAllGestures)
					{
						return;
					}
					
					if(!previousTouchExist)
					{
						Listener = null;
						Vector2 mid = (t1Pos + t2Pos) * 0.5f;
						RaycastHit hit;
						// Only the first frame of a pinch picks the target, and only if the
						// midpoint is inside InRect and the hit transform is registered.
						if(InRect.Contains(new Vector2(mid.x * UIX.inverseScreenWidth, mid.y * UIX.inverseScreenHeight)) && Physics.Raycast(assignedCamera.ScreenPointToRay(mid), out hit, 1000) && listenerList.Contains(hit.transform))
						{
							Listener = hit.transform;
						}
					}
					
					if(!Listener)
					{
						return;
					}
					
					t1Pos.x *= UIX.inverseScreenWidth;
					t1Pos.y *= UIX.inverseScreenHeight;
					
					t2Pos.x *= UIX.inverseScreenWidth;
					t2Pos.y *= UIX.inverseScreenHeight;
					 
					
					if(previousTouchExist)
					{
						// Uses the change in Manhattan distance between the fingers, so spreading
						// them apart grows the object and pinching them together shrinks it.
						float scaleBy = Vector2SimpleDistance(t1Pos,t2Pos) - Vector2SimpleDistance(previousPos[0],previousPos[1]);
						Listener.localScale += YNormalizeScale(Listener.localScale) * scaleBy * ScaleFactor;
						
						Vector2 newDir =  t1Pos - t2Pos;
						Vector2 previousDir = previousPos[0] - previousPos[1];
						
						// Vector2.Angle has no sign; when the cross product's z is positive the
						// angle becomes 360 minus it, so 10° turns into 350°, which equals a turn
						// of -10°.
						float angle =Vector2.Angle(newDir,previousDir);
						
						var cross = Vector3.Cross(newDir,previousDir);
			 
			 		    if (cross.z > 0)
						{
			        	   	angle = 360 - angle;
			        	 }
			 		   
			 		   Listener.Rotate(Vector3.forward * angle);
					}
					
					previousTouchExist = true;
					
					previousPos[0] = t1Pos;
					
					previousPos[1] = t2Pos;
				}
				else
				{
					previousTouchExist = false;
				}
			}
			else
			{
				previousTouchExist = false;
			}
		}
		
		private float Vector2SimpleDistance(Vector2 v1, Vector2 v2)
		{
			return Mathf.Abs(v1.x - v2.x) + Mathf.Abs(v1.y - v2.y);
		}
		
		public static void RemoveCurrentListner(Transform t)
		{
			if(Instance)
			{
				if(Instance.Listener == t)
					Instance.Listener = null;
				
				listenerList.Remove(t);
			}
		}
		
		public static void RemoveCurrentListner()
		{
			if(Instance)
			{
				Instance.Listener = null;
				
			}
		}
		
		/// <summary>
		/// x is scaled by the aspect ratio so the proportions are kept; scale (2,1,1) with a step
		/// of 0.1 gains (0.2,0.1,0.1).
		/// </summary>
		private Vector3 YNormalizeScale(Vector3 v)
		{
			return new Vector3(v.x / v.y, 1,1);
		}
		
		/// <summary>
		/// Signed angle in degrees about the z axis, from -180 to 180.
		/// </summary>
		public static float AngleSigned(Vector3 v1, Vector3 v2)
		{
		    Vector3 refVector = Vector3.forward;
		    return Mathf.Atan2(Vector3.Dot(refVector, Vector3.Cross(v1, v2)),
		        Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
		}
		
		public static void SetCamera(Camera cam)
		{
			_assignedCamera = cam;
		}
		
	}
}
