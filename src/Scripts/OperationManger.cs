/*
 * Runs a timed round where the player picks the arithmetic sign that links two shown numbers to a
 * shown answer. StartGame resets the scores and buttons. StartAction moves the help screen away,
 * grows and recolours the sign buttons, shows the first equation and starts a one-second countdown
 * from 60. Each button press goes to CheckSign: a right pick scores and replaces the equation, a
 * wrong pick only scores and flickers the button. The scores are kept locally and passed to the
 * completion screen at time-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class OperationManger : MonoBehaviour
{

	int a,b,c,temp;
	/// <summary>
	/// Index into signs of the sign used by the current equation; CheckSign compares button indices
	/// against it.
	/// </summary>
	public static int indexOfSign;
	string currentSign;
	int correctScore,incorrectScore;
	/// <summary>
	/// CheckSign compares a button index directly with an index into this array, so buttons must be
	/// in the same order: plus, minus, times, divide.
	/// </summary>
	string[] signs = new string[]{"+","-","*","/"};

	bool once = false;

	public BoxCollider playCollider;

	//timer
	public int gameTime;
	public Transform endTimer, startTimer;
	private Vector3 endScaleOfTimer, startScaleOfTimer;
	public TextMesh timerDigit;


	public GameObject playArea;
	public Transform helpScreen;
	public Transform helpScreenTarget;
	Vector3 helpStartPos;
	
	public PRIDALINAnimationCurve animCurve;

	public Transform[] buttons;

	public GameObject equation;
	public TextMesh digit1,digit2,answer;

	Vector3 endScaleOfButton;

	public GameObject scoreBoard,blackBg;
	public TextMesh correctScoreMesh,incorrectScoreMesh;

	public Transform equationStartPos;
	public Transform equationEndPos;

	public AudioClip SFX_Incorrect,SFX_Correct,SFX_PlayButton,SFX_PopUp ;

	// Use this for initialization
	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		equation.SetActive(false);
		endScaleOfTimer = endTimer.localScale ;
		startScaleOfTimer = startTimer.localScale ;
		helpStartPos = helpScreen.localPosition;
		endScaleOfButton = new Vector3(1.5f,1.5f,1.5f);

		for(int i=0;i<buttons.Length;i++)
			buttons[i].localScale = Vector3.zero;

	}


	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel(Application.loadedLevel-1);
	}


	public void StartGame()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PlayButton);
		SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);

		once = false;
		playCollider.enabled = false;
		gameTime = 60;
		playArea.SetActive(true);
		correctScore = incorrectScore = 0;
		correctScoreMesh.text ="0";
		incorrectScoreMesh.text ="0";
		for(int i=0;i<buttons.Length;i++)
			buttons[i].localScale = Vector3.zero;


		StartCoroutine(StartAction());
	}

	/// <summary>
	/// The help screen slides away for 0.5 s before the buttons grow. Button alpha is reset to 1 so
	/// no flicker from a previous round stays visible.
	/// </summary>
	IEnumerator StartAction()
	{

		Animation2D.DoAnimate(helpScreen,helpScreenTarget.localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.5f,Vector3.one);
		yield return new WaitForSeconds(0.5f);
		blackBg.SetActive(false);
		scoreBoard.SetActive(true);
		for(int i=0;i<buttons.Length;i++)
		{
			Animation2D.DoAnimate(buttons[i],endScaleOfButton,Animation2D.AnimationMode.LocalScale,false,0,animCurve,0.5f,Vector3.one);
			Color tempColor = Color.white;
			tempColor.a =1;
			buttons[i].GetChild(0).GetComponent<Renderer>().material.color = tempColor;

		}
		yield return new WaitForSeconds(0.5f);
		GenerateEquation();
		timerDigit.text = "00:"+gameTime;
		playCollider.enabled = true;
		InvokeRepeating("UpdateTimer",1,1);
	}

	/// <summary>
	/// Same countdown as the other games: zero-padded below 10, one pulse start, and end-of-round
	/// handling at 0, which also hides the equation.
	/// </summary>
	void UpdateTimer() 
	{
		gameTime-- ;
		if(gameTime >= 10)
			timerDigit.text = "00:"+gameTime ;
		else
			timerDigit.text = "00:0"+gameTime ;

		if(gameTime < 10 && !once)
		{
			once =true ; 
			Animation2D.DoAnimate(startTimer,endScaleOfTimer,Animation2D.AnimationMode.LocalScale,true,0,animCurve,0.3f,Vector3.one);
		}
		if(gameTime == 0)
		{
			CancelInvoke("UpdateTimer");
			Animation2D.StopAndRemoveAllAnimations(startTimer);
			startTimer.localScale = startScaleOfTimer;
			once = false ;
			equation.SetActive(false);
			scoreBoard.SetActive(false);
			SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);
			TimeUp_Over.Instance.ShowComplateScreen(correctScore,incorrectScore,"operations");
			playArea.SetActive(false);
		}
	}


	public void ReplayGame()
	{
		SoundManager._Instance.ButtonClickSound();
		blackBg.SetActive(true);
		TimeUp_Over.Instance.HideComplateScreen();
		Animation2D.DoAnimate(helpScreen,helpStartPos,Animation2D.AnimationMode.LocalPosition,false,0,new PRIDALINAnimationCurve(),0.3f,Vector3.one);
	}

	public void Action_btnNextLevel()
	{
		SoundManager._Instance.ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	


	/// <summary>
	/// A correct pick flashes the button green and generates a new equation straight away. A wrong
	/// pick leaves the equation in place, so the player retries the same one.
	/// </summary>
	public void CheckSign(int index)
	{
		if(index == indexOfSign)
		{
			correctScore ++;
			SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Correct);
			correctScoreMesh.text = correctScore.ToString();
			StartCoroutine(HighlightAnswer(buttons[index].GetChild(0)));
			GenerateEquation();
		}
		else
		{
			incorrectScore ++ ;
			SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Incorrect);
			incorrectScoreMesh.text = incorrectScore.ToString();
			VibrateDevice.DoVibrate();
			StartCoroutine(FlickImage(buttons[index].GetChild(0)));
		}
	}

	/// <summary>
	/// Alternates alpha between 0.3 and 1 on successive frames, three times in all, and always ends
	/// fully opaque.
	/// </summary>
	IEnumerator FlickImage(Transform trans)
	{
		Color tempColor = trans.GetComponent<Renderer>().material.color;

		float amt =0;
		while(amt< 3)
		{
			tempColor.a = 0.3f;
			trans.GetComponent<Renderer>().material.color = tempColor;
			yield return null;
			amt++;
			tempColor.a = 1 ;
			trans.GetComponent<Renderer>().material.color = tempColor;
			yield return null;
		}
		amt= 0 ;
	}
	IEnumerator HighlightAnswer(Transform trans)
	{
		trans.GetComponent<Renderer>().material.color = Color.green;
		yield return new WaitForSeconds(0.1f);
		trans.GetComponent<Renderer>().material.color = Color.white;
	}

	void GenerateEquation()
	{
		// Both operands start in 1 to 19. The adjustments below then change the values for each
		// sign.
		a = UnityEngine.Random.Range(1,20);
		b = UnityEngine.Random.Range(1,20);

		indexOfSign = UnityEngine.Random.Range(0,signs.Length);

		//get the value of sign
		currentSign = signs[indexOfSign];

		//ADJUST VALUE OF EQUATION -----------------------VALIDATION
		if(currentSign == "-" && a == 2*b)
		{
				// With a equal to 2b the answer equals b; adding 2 makes it differ, for example
				// 8-4 becomes 10-4=6.
				a = a +2;
		}
		// 2+2 and 2*2 both give 4, so either sign would fit; b becomes 5 to give one answer.
		if(currentSign == "+" && a == 2 && b == 2)
		{
				b = 5 ;
		}
		if(currentSign == "*")
		{
				if(a == 2 && b == 2)
				{
					b = 5 ;
				}
				// Times 1 would return a unchanged, so b is redrawn from 3 to 10.
				if(b == 1)
				{
					b = UnityEngine.Random.Range(3,11);
				}
		}
		if(currentSign == "/")
		{
			// If either operand is 1, the pair becomes (2a, 2); for example a=1, b=5 becomes 2 and
			// 2. Otherwise the larger value is moved to a.
			if(b == 1 || a == 1)
			{
				a = a*2;
				b = 2;
			}
			else
			{
			  if(a<b)
			  {
				temp = a ;
				a =b ;
				b = temp;
			  }
			}

			// Rounds a down to a multiple of b so the division is exact. For example 7 and 3 give
			// 6; then 6 equals 2*3, so a becomes 18 and the answer is 6.
			int rem = a%b;
			a = a -rem;
			if(a == 2*b)
				a = a*3;
		}


		//GET THE ANSWER
		switch (currentSign) 
		{
		case "+":
			c = a + b;
			break;
		case "-":
			c = a - b;
			break;
		case "*":
			c = a * b;
			break;
		case "/":
			c = a / b;
			break;
		}

		digit1.text = ""+a;
		digit2.text = ""+b;
		answer.text = ""+c;
		// The equation is reset to its start point before each slide-in, so every new equation
		// animates in from the same place.
		equation.transform.localPosition = equationStartPos.localPosition;
		equation.SetActive(true);
		Animation2D.DoAnimate(equation.transform,equationEndPos.localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.2f,Vector3.one);

	}
}
