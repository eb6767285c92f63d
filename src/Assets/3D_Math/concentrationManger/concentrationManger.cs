/*
 * Drives a timed memory game of face-down shape pairs. StartGame resets scores and state, then
 * StartAction slides the help screen away, picks three distinct shapes, lays each on two random
 * buttons and starts a once-per-second countdown from 60. Tapping the memorize object flips every
 * button to 180 degrees and enables the colliders. Per-button checks live in CheckShape, whose
 * static scores this class resets and reports. Reset deals a new board without touching the timer,
 * and when the countdown reaches 0 the play area is hidden and the completion screen shows the
 * scores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class concentrationManger : MonoBehaviour {
	/// <summary>
	/// Set in Awake, before any Start runs, so the live manager can be reached through the class.
	/// </summary>
	public static concentrationManger instance;

	public Transform[] buttons;
	public PRIDALINAnimationCurve animCurve;
	/// <summary>
	/// Indexed in step with buttons: SetPositionOfShapes writes the texture for button temp into
	/// shapeMat[temp].
	/// </summary>
	public Material[] shapeMat;
	public Texture2D[] shapes;

	List<int> randomShapeIndex;
	List<int> usedPosition;

	public List<int> selectedShapes;
	public List<Transform> selectedObjects;
	int random;
	int temp;

	public static int counter;
	public static int counterForMatchingShapes;

	/// <summary>
	/// StartGame clears this flag and a tap on the memorize object sets it.
	/// </summary>
	public static bool isClose;

	private Vector3 endScaleOfMemorize;
	private Vector3 endEulerAngle;

	public GameObject memorizedButton;
	public BoxCollider[] allColliders;

	public BoxCollider playCollider;
	public GameObject playArea;

	public AudioClip SFX_PlayButton;
	public AudioClip SFX_Correct;
	public AudioClip SFX_Incorrect;
	public AudioClip SFX_PopUp;

	public TextMesh correctScore;
	public TextMesh incorrectScore;

	public Transform helpScreen;
	public Transform helpScreenTarget;
	private Vector3 helpStartPos;

	public int gameTime;
	public Transform endTimer;
	public Transform startTimer;
	private Vector3 endScaleOfTimer;
	private Vector3 startScaleOfTimer;
	public TextMesh timerDigit;
	bool once;

	public GameObject scoreBoard;
	public GameObject blackBg;

	public BoxCollider memorizeButtonCollider;
	public MeshRenderer memorizeText;
	public MeshRenderer memorizeBack;

	void Awake(){
		instance = this;
	}


	void Start () {
		levelManager.LastLevelLoaded = Application.loadedLevel;
		randomShapeIndex = new List<int>();
		usedPosition = new List<int>();

		selectedShapes = new List<int>();
		selectedObjects = new List<Transform>();

		endScaleOfMemorize = new Vector3(1.1f,1.1f,1.1f);
		endEulerAngle = new Vector3(0,180,0);

		setMemorizedButtonOnOff (false);

		endScaleOfTimer = endTimer.localScale;
		startScaleOfTimer = startTimer.localScale;

		helpStartPos = helpScreen.localPosition;
	}

	void Update(){
		if(InputX.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(Application.loadedLevel - 1);
		}
	}

	public void StartGame(){
		SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PlayButton);
		SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);

		randomShapeIndex.Clear();
		usedPosition.Clear();
		
		selectedShapes.Clear();
		selectedObjects.Clear();

		CheckShape.correctScore = CheckShape.incorrectScore = 0;
		once = false;
		isClose = false;
		playCollider.enabled = false;
		// The countdown always restarts at 60 seconds, whatever value the inspector held.
		gameTime = 60;

		for(int i =0;i<buttons.Length;i++){
			buttons[i].localEulerAngles = Vector3.zero;
		}
		correctScore.text = "0";
		incorrectScore.text = "0";
		
		counter = counterForMatchingShapes = 0;

		StartCoroutine(StartAction());
	}

	public void Reset(){
		randomShapeIndex.Clear();
		usedPosition.Clear();
		
		selectedShapes.Clear();
		selectedObjects.Clear();
		
		for(int i =0;i<buttons.Length;i++){
			buttons[i].localEulerAngles = Vector3.zero;
		}

		counter = counterForMatchingShapes = 0;
		GenrateRandomIndexForShapes();
		// SetPositionOfShapes runs 0.3 s later through Invoke by name, so the string must keep
		// matching the method name.
		Invoke("SetPositionOfShapes",0.3f);
	}

	IEnumerator StartAction(){
		Animation2D.DoAnimate (helpScreen, helpScreenTarget.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, animCurve, 0.5f, Vector3.one);
		yield return new WaitForSeconds(0.5f);
		blackBg.SetActive(false);
		scoreBoard.SetActive(true);
		playArea.SetActive(true);
		setMemorizedButtonOnOff (true);
		GenrateRandomIndexForShapes();
		SetPositionOfShapes();
		yield return new WaitForSeconds(0.2f);
		timerDigit.text = "00:" + gameTime.ToString();
		playCollider.enabled = true;
		// UpdateTimer first fires 1 s after the board appears, then every second until it cancels
		// itself at 0.
		InvokeRepeating("UpdateTimer",1,1);
	}

	void UpdateTimer(){
		gameTime--;
		
		if(gameTime>=10){
			timerDigit.text = "00:" + gameTime.ToString();
		}else{
			// Below 10 a leading zero keeps two digits, so 9 shows as 00:09.
			timerDigit.text = "00:0" + gameTime.ToString();
		}
		
		// once keeps the timer animation from restarting on every tick under 10; it is cleared
		// again at 0.
		if(gameTime<10 && !once){
			once = true;
			Animation2D.DoAnimate(startTimer,endScaleOfTimer,Animation2D.AnimationMode.LocalScale,true,0,animCurve, 0.3f,Vector3.one);
		}
		
		if(gameTime == 0){
			CancelInvoke("UpdateTimer");
			Animation2D.StopAndRemoveAllAnimations(startTimer);
			startTimer.localScale = startScaleOfTimer;
			once = false;
			SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PopUp);
			scoreBoard.SetActive(false);
			playArea.SetActive(false);
			setMemorizedButtonOnOff(false);
			TimeUp_Over.Instance.ShowComplateScreen(CheckShape.correctScore, CheckShape.incorrectScore,"concerntration");
		}
	}

	public void ReplayGame(){
		SoundManager._Instance.ButtonClickSound ();
		blackBg.SetActive(true);
		TimeUp_Over.Instance.HideComplateScreen ();
		Animation2D.DoAnimate (helpScreen, helpStartPos, Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve (), 0.3f, Vector3.one);
	}

	public void Action_btnNextLevel ()
	{
		SoundManager._Instance.ButtonClickSound ();
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	/// <summary>
	/// Taps on this object's own collider (the memorize button) start the flip once the 0.2 s press
	/// pulse has played.
	/// </summary>
	void OnMouseDown(){
		SoundManager._Instance.ButtonClickSound ();
		Animation2D.DoAnimate (transform, endScaleOfMemorize, Animation2D.AnimationMode.LocalScale, false, 0f, animCurve, 0.2f, Vector3.one);
		isClose = true;
		Invoke("AnimationOfButtons",0.2f);
	}

	void AnimationOfButtons(){
		transform.localScale = Vector3.one;
		for(int i =0;i<buttons.Length;i++){
			Animation2D.DoAnimate (buttons[i], endEulerAngle, Animation2D.AnimationMode.LocalEulerAngles, false, 0f, animCurve, 0.3f, Vector3.one);
		}
		setMemorizedButtonOnOff (false);
		EnableDisableColliders (true);
	}

	void GenrateRandomIndexForShapes(){
		// Each pick loops until it draws an index not already chosen, so shapes needs at least
		// three entries or this never ends.
		for(int i = 0;i<3;i++){
			while(true){
				random = Random.Range(0, shapes.Length);
				if(randomShapeIndex.Contains(random)){
					continue;
				}
				else{
					randomShapeIndex.Add (random);
					break;
				}
			}
		}
	}

	void SetPositionOfShapes(){
		foreach(int i in randomShapeIndex){
			// Each chosen shape goes on two distinct free buttons, six in all, so buttons must
			// hold at least six entries; a full usedPosition would loop forever.
			for(int j =0;j<2;j++){
				while (true){
					temp = Random.Range(0, buttons.Length);
					if(usedPosition.Contains(temp)){
						continue;
					}
					else{
						usedPosition.Add (temp);
						shapeMat[temp].mainTexture = shapes[i];
						// The button is renamed to the texture name, which gives both buttons of a
						// pair the same name.
						buttons[temp].name = shapes[i].name;
						break;
					}
				}
			}
		}

		for(int i =0;i<buttons.Length;i++){
			// The flat 0.01 depth and isOpen false put every button back in its unrevealed state
			// for the new board.
			buttons[i].localScale = new Vector3(1,1,0.01f);
			buttons[i].GetComponent<CheckShape>().isOpen = false;
		}
		EnableDisableColliders (true);
		instance.setMemorizedButtonOnOff (true);
	}

	public void EnableDisableColliders(bool value){
		for (int i = 0; i < allColliders.Length; i++) {
			allColliders[i].enabled = value;		
		}
	}

	public void setMemorizedButtonOnOff(bool value){
		memorizeButtonCollider.enabled = value;
		memorizeText.enabled = value;
		memorizeBack.enabled = value;
	}
}
