/*
 * Runs a 60-second session of the path game and judges each grid cell the player drags into.
 * ButtonPlay slides the help screen away, and half a second later Late starts LevelDesign and a
 * once-per-second UpdateTimer. When the timer reaches zero it stops, the score screen opens, and
 * the board is reset and hidden. CheckIntraction reads the grid value of the entered cell:
 * negative values fire the matching bomb, 2 scores the middle star, and reaching 3 or 1 from a
 * cell with a different value completes the round through LevelDesign.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PRIDALIN;

public class PathToSeftyManager : MonoBehaviour {
	public Transform HelpScreen;
	public List<GameObject> PathList=new List<GameObject>();
	public GameObject TransprentQuad;
	public GameObject ScoreBoard;
	public GameObject Grid;
	public GameObject btnMemorized;
	public GameObject startTimer;
	public GameObject SettingParent;
	public PRIDALINAnimationCurve animCurve;
	public Texture2D TextureBlue;
	public Texture2D TextureYellow;

	private int gameTime=60;

	/// <summary>
	/// CheckIntraction treats DownX/DownY as the cell the drag started on and EnterX/EnterY as the
	/// cell it checks; it clears _isDown when a bomb is hit or the round ends.
	/// </summary>
	public static bool _isDown;
	public GameObject PrvGameObject;
	public static int DownX;
	public static int DownY;
	public static int EnterX;
	public static int EnterY;

	public static PathToSeftyManager Instance=null ;
	void Awake(){
		Instance=this;
	}

	public TextMesh timerDigit;
	Vector3 OriginTimerScale;	
	// Use this for initialization
	void Start () {
		levelManager.LastLevelLoaded=Application.loadedLevel;
		OriginTimerScale=startTimer.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(InputX.GetKeyUp(KeyCode.Escape))
		{
			// Escape returns to the scene one build index lower.
			Application.LoadLevel(Application.loadedLevel-1);
		}
	}
	
	//Timer
	public AudioClip SFX_PlayButton;
	public AudioClip SFX_PopUp;
	void UpdateTimer(){
		gameTime--;
		// Seconds below 10 get a leading zero, so 9 shows as 00:09 while 10 shows as 00:10.
		if(gameTime>=10){
			timerDigit.text="00:"+gameTime;
		}
		else{
			timerDigit.text="00:0"+gameTime;
		}

		// At ten seconds left the timer starts a scale pulse, which is stopped and its scale
		// restored when the count reaches zero.
		if(gameTime==10){
			 Animation2D.DoAnimate(startTimer.transform,new Vector3(0.7f,0.7f,0.7f),Animation2D.AnimationMode.LocalScale,true,0.0f,animCurve,0.3f,Vector3.one);
		}
		if( gameTime == 0 ){
			SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);
			CancelInvoke("UpdateTimer");
			Animation2D.StopAndRemoveAllAnimations(startTimer.transform);
			startTimer.transform.localScale=OriginTimerScale;
			TimeUp_Over.Instance.ShowComplateScreen(LevelDesign.correct,LevelDesign.inCorrect,"Path To Safety");
			Grid.SetActive(false);
			LevelDesign.Instance.Reset();
			LevelDesign.Instance.txtCorrect.text="0";
			LevelDesign.Instance.txtIncorrect.text="0";
			HelpScreen.position=new Vector3(0,0,-0.24f);
			ScoreBoard.SetActive(false);
			Grid.SetActive(false);
			btnMemorized.SetActive(false);
			SettingParent.SetActive(false);
		}
	}

	public void ButtonPlay(){
		SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PlayButton);
		SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);
		HelpScreen.DOLocalMoveY(11,0.5f,true);
		ScoreBoard.SetActive(true);
		Grid.SetActive(true);
		SettingParent.SetActive(true);
		// Late is delayed by the same 0.5 seconds as the help screen move.
		Invoke("Late",0.5f);
	}

	void Late(){
		TransprentQuad.SetActive(false);
		gameTime=60;
		LevelDesign.Instance.GameStart();
		timerDigit.text="00:"+gameTime;
		InvokeRepeating("UpdateTimer",1,1);				
		btnMemorized.SetActive(true);
	}

	public void RetryGameLevelScreen(){
		SoundManager._Instance.ButtonClickSound();
		TimeUp_Over.Instance.HideComplateScreen();
	}
	public void ButtonNext(){
		SoundManager._Instance.ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void CheckIntraction(){
		if(GridManager.Instance.Data[EnterX].value[EnterY]==-1){
			Debug.Log("Bomb Fire");
			_isDown=false;
			// Grid value -1 is bomb 2, -2 is bomb 1 and -3 is bomb 0, matching the i-3 encoding
			// used when bombs are placed.
			StartCoroutine(LevelDesign.Instance.BombFire(2));
		}
		else if(GridManager.Instance.Data[EnterX].value[EnterY]==-2){
			Debug.Log("Bomb Fire");
			_isDown=false;
			StartCoroutine(LevelDesign.Instance.BombFire(1));
		}
		else if(GridManager.Instance.Data[EnterX].value[EnterY]==-3){
			Debug.Log("Bomb Fire");
			_isDown=false;
			StartCoroutine(LevelDesign.Instance.BombFire(0));
		}
		else if(GridManager.Instance.Data[EnterX].value[EnterY]==2){
			Debug.Log("StarMiddle");
			LevelDesign.Instance.CountAndDisplayCorrectPoint();
			// The star is removed together with the end marker when the drag started on the exit
			// (value 3), and with the start marker otherwise, so the path can be drawn in either
			// direction.
			if(GridManager.Instance.Data[DownX].value[DownY]==3)
				GridManager.Instance.RemoveMiddleStarPoint(LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].mX,LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].mY,LevelDesign.Instance.SEObject.EndObject,3);
			else
				GridManager.Instance.RemoveMiddleStarPoint(LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].mX,LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].mY,LevelDesign.Instance.SEObject.StartObject,1);
			
		}
		else if(GridManager.Instance.Data[EnterX].value[EnterY]==3 && GridManager.Instance.Data[DownX].value[DownY]!=3){
			_isDown=false;
			Animation2D.DoAnimate(LevelDesign.Instance.SEObject.EndObject.transform,new Vector3(0,0,-359.0f),Animation2D.AnimationMode.LocalEulerAngles,false,0.0f,animCurve,0.7f,Vector3.one);
			StartCoroutine(LevelDesign.Instance.LevelComplite());
		}
		else if(GridManager.Instance.Data[EnterX].value[EnterY]==1 && GridManager.Instance.Data[DownX].value[DownY]!=1){
			_isDown=false;
			Animation2D.DoAnimate(LevelDesign.Instance.SEObject.StartObject.transform,new Vector3(0,0,-359.0f),Animation2D.AnimationMode.LocalEulerAngles,false,0.0f,animCurve,0.7f,Vector3.one);
			StartCoroutine(LevelDesign.Instance.LevelComplite());
		}
	}

	

}
