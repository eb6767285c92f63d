/*
 * Moves scene objects so they follow the pointer, through one shared manager that holds the list
 * of draggable Transforms, the one being dragged and a world-space target point. In normal mode,
 * Update picks a listener with a raycast from the UI camera when the button goes down. It moves
 * the target while the button is held and drops the selection when the button comes up. In
 * always-drag mode, set by AddToCurrentlyDraggingObject, press and release are ignored and the
 * object keeps following until it is removed. Each frame the selected Transform eases toward the
 * target plus offsets, and a normalized screen rect limits where pointer input counts.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using PRIDALIN;
namespace OBTATIA
{
	public class TouchDragListener : MonoBehaviour
	{
	}

    // Main Manager
	public class TouchDragManager : MonoBehaviour
	{	
		#region Manager
		
		/// <summary>
		/// The Add methods read the camera through this static field rather than through this
		/// instance, so Instance is expected to have been fetched before any of them is called.
		/// </summary>
		static TouchDragManager instance;
		/// <summary>
		/// Placeholder far off-screen until a drag starts and sets it to the real pointer position.
		/// </summary>
		Vector2 LastMousePosition = new Vector2(-999,-999);
		/// <summary>
		/// Pointer speed in screen fractions per second times 10, written by ProcessShakeSpeed and
		/// reset to 0 whenever a drag ends.
		/// </summary>
		public static float LastFrameShakeSpeed = 0;
		/// <summary>
		/// True while a Transform is selected; it decides whether Update tries to pick on press or
		/// follows the pointer.
		/// </summary>
		bool someListenerExistToMove;
		float lastFrameShakeTimeStarted;
		
		
		/// <summary>
		/// Used as the Lerp factor times Time.deltaTime: at 60 fps, 20/60 ≈ 0.33 of the remaining
		/// gap is closed per frame, and a product of 1 or more snaps straight to the target.
		/// </summary>
		public int SpeedOfLerp=20;
		/// <summary>
		/// ~0 sets every bit, so the raycast hits all layers; SetCamera(Camera) restores this.
		/// </summary>
		public LayerMask layermaskFiltering = ~0 ;
		public static TouchDragManager Instance
		{
			get {
					if( instance == null )
					{
						// An existing manager in the scene is reused; a hidden, persistent
						// GameObject is created only when none is found.
						instance = FindObjectOfType( typeof(TouchDragManager) ) as TouchDragManager;
						if( instance == null )
						{		
                            instance = new GameObject("TouchDragManager").AddComponent< TouchDragManager >();
							DontDestroyOnLoad(instance.gameObject);
							instance.gameObject.hideFlags = HideFlags.HideInInspector;
						}	
				   }
					return instance;
				}
		}
		Transform currentListenerTransform;
		/// <summary>
		/// Set to the object's own position on a programmatic attach, then to the pointer's world
		/// point while the button is held.
		/// </summary>
		public Vector3 TargetOfObjectIfAlwaysDrag;
		public Vector3 Offset;
		/// <summary>
		/// Keeps the grab point under the pointer instead of snapping the pivot to it: object at
		/// (2,1), hit at (2.5,1.2) gives (-0.5,-0.2). Programmatic attaches zero it.
		/// </summary>
		Vector3 ExtraOffset;
        public bool isDraggingSomething = false;
		public bool isInAlwaysDrag;
		public float ZDistance;
		List<Transform> listOfListeners = new List<Transform>();
		/// <summary>
		/// Screen area in 0..1 coordinates; the default covers the whole screen.
		/// </summary>
		Rect drag2DRectNormalized = new Rect(0,0,1,1);
		public Rect Drag2DRectNormalized
		{
			get
			{
				return drag2DRectNormalized;
			}
			set
			{
				drag2DRectNormalized = value;
				// The value is stored even when it is out of range; only an error is logged.
				if(drag2DRectNormalized.width > 1 || drag2DRectNormalized.height > 1)
				{Debug.LogError("Drag2DRectNormalized must be normalized!!!");}
			}
		}
		/// <summary>
		/// World z the dragged object is held at, taken from its position when it is selected.
		/// </summary>
		public float LocalZPosition;
		
		Camera uiCamera ;
		public Camera UICamera {
			get {
				return uiCamera;
			}
		}
		
		#endregion
		/// <summary>
		/// Duplicates are ignored, and adding a new Transform turns always-drag mode off.
		/// </summary>
		public void AddListener(Transform transform)
		{
			if(!instance.UICamera)
			{
				Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
				instance.uiCamera = Camera.main;
			}
			if(!listOfListeners.Contains(transform))
			{
				listOfListeners.Add(transform);
                this.isInAlwaysDrag = false;
            }
		}

        /// <summary>
        /// Selects t right away but in normal mode, so it follows only until the first button
        /// release seen by Update.
        /// </summary>
        public void AddListenerWithIsDraggingByDefault(Transform t)
        {
            if (!instance.UICamera)
            {
                Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
                instance.uiCamera = Camera.main;
            }
            AddListener(t);
            currentListenerTransform = t;
            someListenerExistToMove = true;
            isInAlwaysDrag = false;
            LocalZPosition = currentListenerTransform.position.z;
            TargetOfObjectIfAlwaysDrag = currentListenerTransform.position;
            ExtraOffset = Vector3.zero;
            LastMousePosition = InputX.mousePosition;
            lastFrameShakeTimeStarted = Time.time;
        }
		public void AddToCurrentlyDraggingObject(Transform t)
		{
			if(!instance.UICamera)
			{
				Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
				instance.uiCamera = Camera.main;
			}
			if(!listOfListeners.Contains(t))
			{
				listOfListeners.Add(t);
			}
            isInAlwaysDrag = true;
            currentListenerTransform = t;
			someListenerExistToMove = true;
            LocalZPosition = currentListenerTransform.position.z;
            TargetOfObjectIfAlwaysDrag = currentListenerTransform.position;
            ExtraOffset = Vector3.zero;
            LastMousePosition = InputX.mousePosition;
			lastFrameShakeTimeStarted = Time.time;
		}
		/// <summary>
		/// Only the list is cleared; the selection and flags stay, but Update returns early while
		/// the list is empty.
		/// </summary>
		public void Empty()
		{
            listOfListeners.Clear();
        }
		public bool isInDragRect(Vector2 mousPos)
		{
			// Pixel coordinates become 0..1 fractions before the rect test.
			mousPos.x*=UIX.inverseScreenWidth;
			mousPos.y*=UIX.inverseScreenHeight;
			return drag2DRectNormalized.Contains(mousPos);
		}
		
		void ProcessShakeSpeed()
		{
			Vector2 currentMousPos = InputX.mousePosition;
			float currentTime = Time.time;
			// Prevents division by zero elapsed time on a second call in the same frame or right
			// after an attach.
			if(currentTime == lastFrameShakeTimeStarted)return;
			Vector2 DeltaMousePosition = currentMousPos-LastMousePosition;
			// Example: moving 0.1 of the screen width in 0.05 s gives 0.1*10/0.05 = 20.
			LastFrameShakeSpeed = (Mathf.Abs(DeltaMousePosition.x)*UIX.inverseScreenWidth + Mathf.Abs(DeltaMousePosition.y)*UIX.inverseScreenHeight)*10f / (currentTime-lastFrameShakeTimeStarted);
			
			LastMousePosition = currentMousPos;
			lastFrameShakeTimeStarted = currentTime;
		}
		public void RemoveAllDragListeners()
		{
			Empty();
			currentListenerTransform = null;
			someListenerExistToMove = false;
			isInAlwaysDrag = false;
			LastFrameShakeSpeed = 0;
            isDraggingSomething = false;

        }
		public void RemoveListener(Transform transform)
		{
			if(listOfListeners.Contains(transform))
			{
				// Drag state is reset only when the removed Transform is the one being dragged.
				if(currentListenerTransform && transform ==currentListenerTransform)
				{
					 currentListenerTransform = null;
					 someListenerExistToMove = false;
					 isInAlwaysDrag = false;
					 LastFrameShakeSpeed = 0;
                        isDraggingSomething = false;
                }
				listOfListeners.Remove(transform);
			}
		}
		
		public void SetCamera(Camera _camera)
		{
			uiCamera = _camera;
			layermaskFiltering = ~0;
		}
		public void SetCamera(Camera _camera,LayerMask layerMask)
		{
			uiCamera = _camera;
			layermaskFiltering = layerMask;
		}
		public void Update()
		{
			// With more than one touch, dragging is suspended and nothing moves that frame.
			if(listOfListeners.Count == 0|| InputX.touchCount >1)return;
			if(uiCamera == null)
			{
				RemoveAllDragListeners();
				return;
			}
			if(!isInAlwaysDrag)
			{
				bool mouseIsUp = InputX.GetMouseButtonUp(0);
				// Release returns before the easing step, so the object stops wherever the last
				// Lerp left it.
				if(someListenerExistToMove &&mouseIsUp)
				{
					someListenerExistToMove = false;
					currentListenerTransform = null;
					LastFrameShakeSpeed = 0;
                    isDraggingSomething = false;
                    return ;
				}
				bool mouseIsDown = InputX.GetMouseButtonDown(0);
				if(!someListenerExistToMove && mouseIsDown)
				{
					Vector3 mousePos = InputX.mousePosition;
					if(!isInDragRect(mousePos))return ;
					Ray ray = uiCamera.ScreenPointToRay(mousePos);
					RaycastHit hit;
					// Rays reach at most 1000 units and hit only layers in layermaskFiltering.
					if(Physics.Raycast(ray,out hit, 1000,layermaskFiltering.value)){
						Transform transform = hit.transform;
						
						Vector3 hitPoint = hit.point;
						
						Vector3 TransformPoint = transform.position;
						
						// Matching z makes the offset purely in-plane, so depth is kept by
						// LocalZPosition alone.
						hitPoint.z = TransformPoint.z;// hold off z offset constant
						
						ExtraOffset = TransformPoint - hitPoint;
						
						// Hits on Transforms that are not in the list select nothing.
						if(listOfListeners.Contains(transform))
						{
							currentListenerTransform = transform;
							someListenerExistToMove = true;
							LocalZPosition = currentListenerTransform.position.z;
							LastMousePosition = mousePos;
							lastFrameShakeTimeStarted = Time.time;
							isDraggingSomething = true;
						}
					}	
					// Every press returns here, so the object does not move on the frame it is
					// picked.
					return ;
				}
			}
			if(someListenerExistToMove)
			{
				if(InputX.GetMouseButton(0))
				{
					Vector3 mousePos = InputX.mousePosition;
					// Outside the rect the method returns before easing, so the object halts for
					// that frame.
					if(!isInDragRect(mousePos))return ;
					Vector3 dragSource = uiCamera.ScreenToWorldPoint(mousePos);
					dragSource.z = LocalZPosition;
					TargetOfObjectIfAlwaysDrag = dragSource;
					// Size Shaking Stuff
					ProcessShakeSpeed();
				}

			}
			// In always-drag mode this also runs after release, so the object keeps settling
			// toward the last target.
			if(currentListenerTransform )
			{
				currentListenerTransform.position = Vector3.Lerp(currentListenerTransform.position,TargetOfObjectIfAlwaysDrag+Offset+ExtraOffset,Time.deltaTime*SpeedOfLerp);
			}
		}
	}
}
