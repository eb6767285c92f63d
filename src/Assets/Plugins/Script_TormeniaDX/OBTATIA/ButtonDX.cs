using System;
using UnityEngine;
using System.Collections;
namespace OBTATIA
{
	public class ButtonDX : MonoBehaviour
	{
		public enum HorizontalAnchor
		{
			Center,Left=1,Right=-1
		}
		public enum VerticalAnchor
		{
			Center,Up=-1,Down=1
		}
		public enum TriggerOn
		{
			Down=0,Click=1
		}
		public enum ARGTYPE
		{
			Integer,String
		}
		public PRIDALIN.PRIDALINAnimationCurve ButtonAnimationCurve;
		public GameObject ChildX;
		public float AniamtionLength = 0.2f;
		public float ScaleRatio = 1.2f;
		public bool DoRepositionAccordingToScreen;
		public bool DoScalingAccordingToScreen;   
		public VerticalAnchor verticalAnchor;
		public HorizontalAnchor horizontalAnchor;
		[HideInInspector]
		public HorizontalAnchor _horizontalAnchor;
		[HideInInspector]
		public VerticalAnchor _verticalAnchor;
		[HideInInspector]
		public Vector3 IdealScale = Vector3.one; 
		[HideInInspector]
		public Vector3 IdealPosition = Vector3.zero;
		bool presed;
		public Local_PositionEulersScaleX Target;
		private Local_PositionEulersScaleX normalState;
		[HideInInspector]
		public bool DisableParentScaling;
		public GameObject EventObject; //not used right now
		[HideInInspector]
		public Transform trans;
		[HideInInspector]
		[SerializeField]
		public MonoBehaviour reference;
		[HideInInspector]
		public string method;
		public TriggerOn triggerOn;
		
		Action<int> action1;
		Action<string> action2;
		Action action;
		[HideInInspector]
		public int actionIntArg;
		[HideInInspector]
		public string actionSourceName;
		[HideInInspector]
		public string actionStrArg = string.Empty;
		[HideInInspector]
		public ARGTYPE argType;
		
		#region editor codes
		#if UNITY_EDITOR
		void OnDrawGizmos()
		{
			if(Application.platform==RuntimePlatform.OSXEditor)
			{
				if(!ChildX)ChildX=transform.FindChild("_Child").gameObject;
				ChildX.gameObject.transform.hideFlags=HideFlags.None;
				ChildX.gameObject.transform.hideFlags=HideFlags.NotEditable;
				if(DisableParentScaling)return ;
				try
				{
					Texture2D tex = ((Texture2D) ChildX.GetComponent<Renderer>().sharedMaterial.mainTexture);
					float xScale = (float)tex.width / (float)tex.height;
					IdealScale = new Vector3(xScale, 1, 1);
				}
				catch {}
				if(!Application.isPlaying)
				{
					ChildX.transform.localEulerAngles = Vector3.zero;
					ChildX.transform.localPosition = IdealPosition;
					ChildX.transform.localScale = IdealScale;
				}
				
				if(_horizontalAnchor != horizontalAnchor)
				{
					_horizontalAnchor = horizontalAnchor;
					Vector3 pos = ChildX.transform.localPosition;
					pos.x = (int)_horizontalAnchor * IdealScale.x * 0.5f;
					IdealPosition = pos;
					ChildX.transform.localPosition = pos;
					BoxCollider col = GetComponent<BoxCollider>();
					col.center = new Vector3((int)_horizontalAnchor * IdealScale.x * 0.5f, (int)_verticalAnchor * 0.5f,0);
					col.size = new Vector3(IdealScale.x,IdealScale.y,0.01f);
					Target.LocalPosition = col.center;
				}
			
				
				// for vertical anchor
				if(_verticalAnchor != verticalAnchor)
				{
					_verticalAnchor = verticalAnchor;
					Vector3 pos = ChildX.transform.localPosition;
					pos.y = (int)_verticalAnchor * 0.5f;
					IdealPosition = pos;
					ChildX.transform.localPosition = pos;
					BoxCollider col = GetComponent<BoxCollider>();
					col.center = new Vector3((int)_horizontalAnchor * IdealScale.x * 0.5f, (int)_verticalAnchor * 0.5f,0);
					col.size = new Vector3(IdealScale.x,IdealScale.y,0.01f);
					Target.LocalPosition = col.center;
				}
			}	
		}
		#endif
		#endregion
		void Start()
		{
			if(DoScalingAccordingToScreen)
			{
				float ration = UIX.aspectRatio / UIX.idealAspectRatio;
				if(ration < 1)
				{
					transform.localScale = transform.localScale * ration;
				}
			}	
			if(DoRepositionAccordingToScreen)
			{
				
				transform.Translate(Vector3.right * 5 * (int)horizontalAnchor *(UIX.idealAspectRatio-UIX.aspectRatio));
			}
			normalState = new Local_PositionEulersScaleX();
			normalState.LocalPosition = ChildX.transform.localPosition;
			normalState.LocalEulers = ChildX.transform.localEulerAngles;
			normalState.LocalScale = ChildX.transform.localScale;
		}
		public void Awake()
		{
			trans = transform;
		}

		public void OnMouseDown()
		{
			if(PRIDALIN.InputX.enabled)
			{
				wasDown = true;
				StartCoroutine(DoScale(ChildX.transform,IdealScale * ScaleRatio,AniamtionLength)) ;
				if(triggerOn != TriggerOn.Down )return;
				FireEvent();
				
			}
		}
		bool wasDown;
		// This method is to be called if mouse goes down but exit without releasing mouse button ie. main button
		void OnMouseExit()
		{
			
			if(wasDown)
			{
				wasDown = false;
				StopAllCoroutines();
				StartCoroutine(DoScale(ChildX.transform,IdealScale,AniamtionLength)) ;
			}
		}
		public void OnMouseUp()
		{
			if(wasDown)
			{
				
				wasDown = false;
				StartCoroutine(DoScale(ChildX.transform,IdealScale,AniamtionLength)) ;
			}
		}
		// only required for Click Trigger On
		public void OnMouseUpAsButton()
		{
			if(PRIDALIN.InputX.enabled)
			{
				if(triggerOn!=TriggerOn.Click)return;
				FireEvent();
				StartCoroutine(DoScale(ChildX.transform,IdealScale,AniamtionLength)) ;
			}
		}
		public void FireEvent()
		{
			if(action != null)action.Invoke();
			else if(action1 != null)action1.Invoke(actionIntArg);
			else if(action2 != null)action2.Invoke(actionStrArg);
			else
			{
				if(argType ==ARGTYPE.Integer)
					reference.SendMessage(method,actionIntArg);
				else if(argType ==ARGTYPE.String)
					reference.SendMessage(method,actionStrArg);
			}
		}
		public void SetAction(Action a)
		{
			action = a;
		}
		public void SetAction(Action<int> a)
		{
			action1 = a;
		}
		public void SetAction(Action<string> a)
		{
			action2 = a;
		}
		
		IEnumerator DoScale(Transform tx,Vector3 Target,float length)
		{
			float timer = 0;
			float InversSpeed = 1/length;
			Vector3 initialScale = tx.localScale;
			while(timer < 1)
			{
				timer += Time.deltaTime * InversSpeed;
				tx.localScale = Vector3.Lerp(initialScale,Target,timer);
				yield return 0;
			}
		}
		
	}
	[System.Serializable]
	public class Local_PositionEulersScaleX
	{
		public Vector3 LocalScale;
		public Vector3 LocalEulers;
		public Vector3 LocalPosition;
	}
}
