/*
 * Runs a timed 60-second matching round. StartGame resets the scores and the option visuals. The
 * StartAction coroutine then slides the help screen away, grows the option buttons and fills them
 * with one matching pair plus distinct other values, chosen as either all digits or all letters.
 * After that, a one-second repeating UpdateTimer counts down and, at zero, passes the scores held
 * in CheckNoPair's static fields to the completion screen. Start must run before StartGame,
 * because it caches the option materials and timer scales that StartGame, ResetColor and
 * UpdateTimer use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PRIDALIN;

public class MatchingManager : MonoBehaviour
{
	public static MatchingManager instance;
	public TextMesh[] options;
	public Transform[] optionTrans;
	int reserved1,reserved2;
	/// <summary>
	/// Shared round state: commonDigit or commonAlphabet holds the pair's value, and
	/// randomForDigitOrAlphabet is 0 for a digit round and 1 for a letter round.
	/// </summary>
	public static int commonDigit,counterForCorrectPair,counter,randomForDigitOrAlphabet;
	public static string commonAlphabet;
	
	int temp;
	string tempAlphabet;
	
	string[] alphabets=new string[]{"a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z"};
	/// <summary>
	/// Values already placed on the current board; UniqueNo and UniqueAlphabet check them so no
	/// non-pair option repeats the pair or another option.
	/// </summary>
	List<int> usedNo;
	List<string> usedAlphabets;

	public BoxCollider [] allCollider;
	public BoxCollider playCollider;

	public GameObject playArea;
	public Transform helpScreen;
	public Transform helpScreenTarget;
	public PRIDALINAnimationCurve animCurve;
	Vector3 helpStartPos;

	//timer
	public int gameTime;
	public Transform endTimer, startTimer;
	private Vector3 endScaleOfTimer, startScaleOfTimer;
	public TextMesh timerDigit;
	

	bool once = false;
	Vector3 buttonEndScale;
	public List<Transform> selectedObject;

	public GameObject scoreBoard,blackBg;
	public TextMesh correctScoreMesh,incorrectScoreMesh;

	Material[] optionMaterial;


	public AudioClip SFX_Correct,SFX_Incorrect,SFX_playButton,SFX_PopUp;

	void Awake()
	{
		instance=this;
	}

	// Use this for initialization
	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		optionMaterial = new Material[optionTrans.Length];
		endScaleOfTimer = endTimer.localScale ;
		startScaleOfTimer = startTimer.localScale ;
		helpStartPos = helpScreen.localPosition;

		usedNo=new List<int>();
		usedAlphabets=new List<string>();
		selectedObject = new List<Transform>();
		buttonEndScale = new Vector3(1.8f,1.8f,1.8f);

		for(int i=0;i<optionMaterial.Length;i++)
		{
			optionMaterial[i] = optionTrans[i].GetComponent<Renderer>().material ;

		}

		for(int i=0;i<optionTrans.Length;i++)
			optionTrans[i].localScale = Vector3.zero;

		print("start");
	}

	public void StartGame()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce(SFX_playButton);
		SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);

		// The scores live in static fields of CheckNoPair, so they and their on-screen text are
		// zeroed here before each round.
		CheckNoPair.correctScore = CheckNoPair.incorrectScore = 0 ;
		correctScoreMesh.text ="0";
		incorrectScoreMesh.text ="0";

		counterForCorrectPair =0;
		counter =0;
		once = false;
		selectedObject.Clear();
		ResetTextMesh();
		playCollider.enabled = false;
		gameTime = 60;
		ResetColor();

		for(int i=0;i<optionTrans.Length;i++)
		{
			optionTrans[i].localScale = Vector3.zero;
			Color tempColor = Color.white;
			tempColor.a =1;
			optionMaterial[i].color = tempColor;

		}

		playArea.SetActive(true);
		// Integer Range excludes its upper bound, so this gives 0 or 1 with equal chance.
		randomForDigitOrAlphabet = UnityEngine.Random.Range(0,2);
		StartCoroutine(StartAction());
	}

	/// <summary>
	/// Each wait matches the animation before it, so the help screen has left and the buttons have
	/// grown before any text appears. The play collider stays off until the timer starts.
	/// </summary>
	IEnumerator StartAction()
	{
		Animation2D.DoAnimate(helpScreen,helpScreenTarget.localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.5f,Vector3.one);
		yield return new WaitForSeconds(0.5f);
		blackBg.SetActive(false);
		scoreBoard.SetActive(true);
		AnimateButtons(buttonEndScale);
		yield return new WaitForSeconds(0.5f);
		if(randomForDigitOrAlphabet==0)
		{
			GenratePairAndOtherDigit();
		}
		else
		{
			GenreatePairAndAlphabets();
		}
		yield return new WaitForSeconds(0.2f);
		timerDigit.text = "00:"+gameTime;
		playCollider.enabled = true;
		InvokeRepeating("UpdateTimer",1,1);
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
	/// Runs once a second. A count of 10 ticks to 9 and shows "00:09". The looping pulse starts
	/// only the first time the count drops below 10. At 0 the timer cancels itself, restores the
	/// timer scale and shows the result screen.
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
			SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);

			scoreBoard.SetActive(false);
			TimeUp_Over.Instance.ShowComplateScreen(CheckNoPair.correctScore,CheckNoPair.incorrectScore,"matching");
			playArea.SetActive(false);
		}
	}

	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel(Application.loadedLevel-1);

	}


	#region generate Pair 
	/// <summary>
	/// Chooses two different slots for the pair, writes the common digit into both, then gives
	/// every other slot an unused digit.
	/// </summary>
	public void GenratePairAndOtherDigit()
	{
		usedNo.Clear();
		reserved1 = UnityEngine.Random.Range(0,options.Length);
		reserved2 = reserved1;
		// Redraws until the second slot differs from the first, so options needs at least two
		// entries.
		while(reserved1 == reserved2)
			reserved2 = UnityEngine.Random.Range(0,options.Length);

		// Integer Range(0,9) yields 0 to 8, nine digits in all. The pair digit is recorded first
		// so no other option repeats it.
		commonDigit = UnityEngine.Random.Range(0,9);
		usedNo.Add(commonDigit);
		options[reserved1].text =options[reserved2].text = commonDigit.ToString();
		for(int i=0;i<options.Length;i++)
		{
			if(i != reserved1 && i != reserved2)
				options[i].text = UniqueNo().ToString();
		}

		EnableAllCollider();
	}

	public void GenreatePairAndAlphabets()
	{
		usedAlphabets.Clear();
		reserved1 = UnityEngine.Random.Range(0,options.Length);
		reserved2 = reserved1;
		while(reserved1 == reserved2)
			reserved2 = UnityEngine.Random.Range(0,options.Length);

		commonAlphabet = alphabets[UnityEngine.Random.Range(0,alphabets.Length)];
		usedAlphabets.Add(commonAlphabet);
		options[reserved1].text =options[reserved2].text = commonAlphabet;
		
		for(int i=0;i<options.Length;i++)
		{
			if(i != reserved1 && i != reserved2)
				options[i].text = UniqueAlphabet();
		}
		EnableAllCollider();
	}

	/// <summary>
	/// Draws until it gets a digit absent from usedNo, then records it. With the pair's digit
	/// taken, eight values remain for the other options.
	/// </summary>
	int UniqueNo()
	{
		temp = UnityEngine.Random.Range(0,9);
		while(true)
		{
			if(!usedNo.Contains(temp))
			{
				usedNo.Add(temp);
				break;
			}
			temp = UnityEngine.Random.Range(0,9);
		}
		return temp;
	}
	/// <summary>
	/// The same draw-until-unused loop, over all 26 letters.
	/// </summary>
	string UniqueAlphabet()
	{

		tempAlphabet =  alphabets[UnityEngine.Random.Range(0,26)];
		while(true)
		{
			if(!usedAlphabets.Contains(tempAlphabet))
			{
				usedAlphabets.Add(tempAlphabet);
				break;
			}
			 tempAlphabet =   alphabets[UnityEngine.Random.Range(0,26)];
		}
		return tempAlphabet;
	}
#endregion

	public void EnableAllCollider()
	{
		for(int i=0;i<allCollider.Length;i++)
			allCollider[i].enabled = true;
	}
	public void ResetTextMesh()
	{
		for(int i=0;i<options.Length;i++)
		{
			options[i].text = string.Empty;
		}

	}

	public void AnimateButtons(Vector3 endScale)
	{
		for(int i=0;i<optionTrans.Length;i++)
		{
			Animation2D.DoAnimate(optionTrans[i],endScale,Animation2D.AnimationMode.LocalScale,false,0,animCurve,0.5f,Vector3.one);
		}
	}

	/// <summary>
	/// Sets six materials by index, so optionTrans must have at least six entries.
	/// </summary>
	public void ResetColor()
	{
		print("white");
		optionMaterial[0].color = Color.white;
		optionMaterial[1].color = Color.white;
		optionMaterial[2].color = Color.white;
		optionMaterial[3].color = Color.white;
		optionMaterial[4].color = Color.white;
		optionMaterial[5].color = Color.white;
	}
}
