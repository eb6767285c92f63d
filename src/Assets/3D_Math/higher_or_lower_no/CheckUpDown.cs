/*
 * Runs a timed higher-or-lower game driven by vertical swipes on this object. A number from 1 to
 * 49, different from the last one, slides into view. Swiping up is correct when it is higher than
 * the previous number, and swiping down when it is lower. OnMouseDown and OnMouseUp record the
 * swipe ends and arm canCalculate; Update then judges the swipe once. A correct swipe moves the
 * number away, rotates the transform and mesh lists and deals the next number; a wrong one counts
 * a miss and blinks the number. A 60 second countdown, started after the help screen slides away,
 * ends the round and shows the scores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class CheckUpDown : MonoBehaviour {
	Vector3 swipeStartPos;
	Vector3 swipeEndPos;
	int randomNo;
	int tempNo;
	/// <summary>
	/// Armed by OnMouseUp and cleared by Update after judging, so each swipe is scored once.
	/// </summary>
	bool canCalculate;

	BoxCollider mainCollider;

	public TextMesh correctScore;
	public TextMesh incorrectScore;
	public TextMesh tempMesh;
	public AudioClip correctSound;
	public AudioClip incorrecSound;

	public AudioClip playbtn;
	public AudioClip Popup;

	public Transform startNoPos;
	public Transform endNoPos;
	public Transform upNoPos;
	public Transform downNoPos;
	public Transform noTrans;
	public Transform tempTrans;

	/// <summary>
	/// Used as a rotating queue together with noMeshes: index 0 is the number on screen, so the two
	/// lists must stay the same length and order.
	/// </summary>
	public List<Transform> noTransforms;
	public List<TextMesh> noMeshes;

	int scoreOfCorrect;
	int ScoreOfIncorrect;

	public BoxCollider playCollider;
	public GameObject playArea;

	public Transform helpScreen;
	public Transform helpScreenTarget;
	public PRIDALINAnimationCurve animCurve;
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
	
	void Start () {
		levelManager.LastLevelLoaded = Application.loadedLevel;
		mainCollider = transform.GetComponent<BoxCollider>();
		mainCollider.enabled = false;

		endScaleOfTimer = endTimer.localScale;
		startScaleOfTimer = startTimer.localScale;

		helpStartPos = helpScreen.localPosition;
	}

	public void StartGame(){
		once = false;
		playCollider.enabled = false;
		gameTime = 60;
		playArea.SetActive(true);
		scoreOfCorrect = ScoreOfIncorrect = 0;
		correctScore.text = scoreOfCorrect.ToString();
		incorrectScore.text = ScoreOfIncorrect.ToString();
		swipeStartPos = swipeEndPos = Vector3.zero;
		// tempNo 0 is below every dealt number, so the first swipe is correct only if it goes up.
		tempNo = 0;
		noTransforms[0].localPosition = startNoPos.localPosition;
		noMeshes[0].text = "0";
		SoundManager._Instance.PlayingFxSoundsWithForce(playbtn);
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
		StartCoroutine(StartAction());
	}

	IEnumerator StartAction(){
		Animation2D.DoAnimate (helpScreen, helpScreenTarget.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, animCurve, 0.5f, Vector3.one);
		SoundManager._Instance.Extra_AudioSource.Play ();
		yield return new WaitForSeconds(0.5f);
		blackBg.SetActive(false);
		scoreBoard.SetActive(true);
		// Waiting on DoMove keeps the first number from being dealt until the starting tile has
		// reached endNoPos.
		yield return StartCoroutine(DoMove(noTransforms[0],endNoPos.localPosition));
		yield return new WaitForSeconds(0.2f);
		GenerateRandomNo();
		timerDigit.text = "00:" + gameTime.ToString();
		playCollider.enabled = true;
		InvokeRepeating("UpdateTimer",1,1);

	}

	void UpdateTimer(){
		gameTime--;
		
		if(gameTime>=10){
			timerDigit.text = "00:" + gameTime.ToString();
		}else{
			timerDigit.text = "00:0" + gameTime.ToString();
		}
		
		if(gameTime<10 && !once){
			once = true;
			Animation2D.DoAnimate(startTimer,endScaleOfTimer,Animation2D.AnimationMode.LocalScale,true,0,animCurve, 0.3f,Vector3.one);
		}
		
		if(gameTime == 0){
			CancelInvoke("UpdateTimer");
			Animation2D.StopAndRemoveAllAnimations(startTimer);
			startTimer.localScale = startScaleOfTimer;
			once = false;
			scoreBoard.SetActive(false);
			SoundManager._Instance.PlayExtraForceWithForce(Popup);
			TimeUp_Over.Instance.ShowComplateScreen(scoreOfCorrect, ScoreOfIncorrect,"high or low");
			playArea.SetActive(false);
		}
	}

	public void ReplayGame(){
		SoundManager._Instance.ButtonClickSound ();
		blackBg.SetActive(true);
		SoundManager._Instance.Extra_AudioSource.Play();
		TimeUp_Over.Instance.HideComplateScreen ();
		Animation2D.DoAnimate (helpScreen, helpStartPos, Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve (), 0.3f, Vector3.one);
	}
	
	public void Action_NextLeve ()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
		SoundManager._Instance.ButtonClickSound ();
	}

	void EnableCollider(){
		mainCollider.enabled = true;
	}

	void GenerateRandomNo(){
		noTransforms[0].localPosition = startNoPos.localPosition;
		while(true){
			// Random.Range with int bounds excludes 50, so values run from 1 to 49. A repeat of
			// tempNo is redrawn, which rules out a tie with the previous number.
			randomNo = Random.Range(1, 50);
			if(randomNo == tempNo){
				continue;
			}
			noMeshes[0].text = randomNo.ToString();
			StartCoroutine(DoMove(noTransforms[0],endNoPos.localPosition));
			break;
		}
	}

	void Update () {
		if(InputX.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(Application.loadedLevel - 1);
		}
		// Screen y grows upward, so a start above the end is a downward swipe. For example, with
		// previous 30 and new 12, a downward swipe scores and makes 12 the number to beat.
		if(swipeStartPos.y>swipeEndPos.y && canCalculate && randomNo<tempNo){
			canCalculate = false;
			tempNo = randomNo;
			StartCoroutine(DoMove(noTransforms[0],downNoPos.localPosition));
			tempTrans = noTransforms[0];
			// Moving the front element to the back makes the next pooled tile and its mesh index 0
			// for GenerateRandomNo.
			noTransforms.RemoveAt(0);
			noTransforms.Add(tempTrans);

			tempMesh = noMeshes[0];
			noMeshes.RemoveAt(0);
			noMeshes.Add(tempMesh);
			scoreOfCorrect++;
			SoundManager._Instance.PlayingFxSoundsWithForce(correctSound);
			correctScore.text = scoreOfCorrect.ToString();
			Invoke("GenerateRandomNo",0.1f);
		}
		else if(swipeStartPos.y>swipeEndPos.y && canCalculate && randomNo>tempNo){			 
			ScoreOfIncorrect++;
			SoundManager._Instance.PlayingFxSoundsWithForce(incorrecSound);
			StartCoroutine(FlickImage(noTransforms[0].GetChild(0)));
			VibrateDevice.DoVibrate();
			incorrectScore.text = ScoreOfIncorrect.ToString();
			canCalculate = false;
		}
		else if(swipeStartPos.y<swipeEndPos.y && canCalculate && randomNo>tempNo){
			canCalculate = false;
			tempNo = randomNo;
			StartCoroutine(DoMove(noTransforms[0],upNoPos.localPosition));
			tempTrans = noTransforms[0];
			noTransforms.RemoveAt(0);
			noTransforms.Add(tempTrans);
			
			tempMesh = noMeshes[0];
			noMeshes.RemoveAt(0);
			noMeshes.Add(tempMesh);
			scoreOfCorrect++;
			SoundManager._Instance.PlayingFxSoundsWithForce(correctSound);
			correctScore.text = scoreOfCorrect.ToString();
			Invoke("GenerateRandomNo",0.1f);
		}
		else if(swipeStartPos.y<swipeEndPos.y  && canCalculate && randomNo<tempNo){	
			ScoreOfIncorrect++;
			SoundManager._Instance.PlayingFxSoundsWithForce(incorrecSound);
			StartCoroutine(FlickImage(noTransforms[0].GetChild(0)));
			incorrectScore.text = ScoreOfIncorrect.ToString();
			canCalculate = false;
		}
	}

	/// <summary>
	/// Clearing canCalculate on press stops a swipe from being judged against the previous end
	/// point while the finger is still down.
	/// </summary>
	void OnMouseDown(){
		canCalculate = false;
		swipeStartPos = InputX.mousePosition;
	}

	void OnMouseUp(){
		swipeEndPos = InputX.mousePosition;
		canCalculate = true;
	}

	/// <summary>
	/// Disables the swipe collider while moving. Each frame it lerps from the current position by a
	/// growing fraction and reaches the target once timer hits 1, after about 0.3 s. It then
	/// re-enables the collider.
	/// </summary>
	IEnumerator DoMove(Transform trans, Vector3 swipeEndPos){
		mainCollider.enabled = false;
		float timer = 0;
		while (timer < 1){
			timer += Time.deltaTime / 0.3f;
			trans.localPosition = Vector3.Lerp(trans.localPosition, swipeEndPos, timer);
			yield return null;
		}
		mainCollider.enabled = true;
	}

	/// <summary>
	/// Blinks the number three times, alternating alpha 0.3 and 1 one frame apart.
	/// </summary>
	IEnumerator FlickImage(Transform trans){
		Color c = trans.GetComponent<Renderer>().material.color;
		float timer = 0;
		while(timer<3){
			c.a = 0.3f;
			trans.GetComponent<Renderer>().material.color = c;
			yield return null;
			timer++;
			c.a = 1f;
			trans.GetComponent<Renderer>().material.color = c;
			yield return null;
		}
		timer = 0;
	}

	IEnumerator HighlightAnswer(Transform trans){
		trans.GetComponent<Renderer>().material.color = Color.green;
		yield return new WaitForSeconds(0.1f);
		trans.GetComponent<Renderer>().material.color = Color.white;
	}
}
