/*
 * Slides four setting buttons between their saved starting positions and target positions,
 * switching direction on each Action_btnSetting call, and forwards sound and level buttons to
 * SoundManager and scene loads. Awake publishes the static instance; Start records the starting
 * local positions that the closing animation returns to.
 */
using UnityEngine;
using PRIDALIN;

public class SettingManager : MonoBehaviour 
{

	public static SettingManager instance;
	public Transform[] btnPosition ;

	public Vector3[] initialPos;
	public Transform[] Buttons;
	public PRIDALINAnimationCurve curve;
	public Material levelBtnMat;
	
	
	private bool _isSettingPanelOpen =false;
	private Transform _SettingTrans;
	
	// Use this for initialization
	void Start () 
	{
		_SettingTrans = transform;
      	// Buttons 1 through 4 map to initialPos 0 through 3, so Buttons needs at least five
      	// entries and initialPos at least four; Buttons[0] is never moved.
      	for(int i =0;i<4;i++)
		{
			initialPos[i] = Buttons[i+1].transform.localPosition;
		}
		
	 }
	
	void Awake()
	{
		instance=this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	public void SettingPanelOnOff()
	{
				// Invoke with zero delay defers ScaleInScaleOut instead of calling it inline.
				Invoke("ScaleInScaleOut" , 0);
				
	
		
		
	}
	
	
	void ScaleInScaleOut(){
		levelBtnMat.SetFloat("_Effect" , 0.2f);
	}
	
	public void Action_btnSetting()
	{
		
		Debug.Log("Setting Patent");
		
		// Opening sends Buttons[1] through [4] to btnPosition[0] through [3]; closing sends them
		// back to the positions saved in Start.
		if(!_isSettingPanelOpen)
		{
			PRIDALIN.Animation2D.DoAnimate(Buttons[1],btnPosition[0].localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
          				
			PRIDALIN.Animation2D.DoAnimate(Buttons[2] , btnPosition[1].localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
			
			PRIDALIN.Animation2D.DoAnimate(Buttons[3],btnPosition[2].localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
			
			PRIDALIN.Animation2D.DoAnimate(Buttons[4],btnPosition[3].localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
			
			_isSettingPanelOpen=true;
		}
		else
		{
			PRIDALIN.Animation2D.DoAnimate(Buttons[1],initialPos[0], PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
		
			PRIDALIN.Animation2D.DoAnimate(Buttons[2],initialPos[1], PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));

			PRIDALIN.Animation2D.DoAnimate(Buttons[3],initialPos[2], PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));

			PRIDALIN.Animation2D.DoAnimate(Buttons[4],initialPos[3], PRIDALIN.Animation2D.AnimationMode.LocalPosition,false,0,curve,0.5f,new Vector3(1,0,0));
			
			_isSettingPanelOpen=false;
		}
	}
	
	
	public void Action_btnBGSound(){
		SoundManager._Instance.Action_SoundBG();
	}

  
    public void Action_btnMainSound()
    {
		SoundManager._Instance.Action_SoundMain();
	}

    public void Action_btnLevel()
    {
		Application.LoadLevel(2);
    }

    public void Action_btnNextLevel()
    {
		// Resets the material's _Effect, which ScaleInScaleOut sets to 0.2, before leaving; the
		// next scene is the current build index plus one.
		levelBtnMat.SetFloat("_Effect" , 0f);
		Application.LoadLevel(Application.loadedLevel+1);
    }

    public void Action_btnPrvLevel()
    {
		levelBtnMat.SetFloat("_Effect" , 0f);
		Application.LoadLevel(Application.loadedLevel-1);
    }
}
