/*
 * Runs a timed round that shows a random image on a white or red background. StartGame zeroes the
 * scores held in checkPossiblity's static fields and hides the buttons and image. StartAction
 * reveals them, picks the first symbol and starts the one-second countdown from 60.
 * GenrateRandomSymbol publishes the chosen image name and colour index through static fields and,
 * after every second correct answer, swaps the first button with one of the other two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class RPSManger : MonoBehaviour
{
public static RPSManger instance;
/// <summary>
/// Name of the texture now shown, set on each draw; being static, it can be read without a
/// reference to this component.
/// </summary>
public static string currentImage;
public Texture2D[] images;
public Renderer generatedImageRandere,backRenderer;
/// <summary>
/// Index into backgroundColor of the current background: 0 is white and 1 is red.
/// </summary>
public static int index=0;
Material imageMat,backMat;
Color[] backgroundColor = new Color[]{Color.white,Color.red};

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
	public GameObject scoreBoard,blackBg;
	public TextMesh correctScoreMesh,incorrectScoreMesh;

	public Transform imageStartScale;
	public Transform imageEndScale;
	public Transform randomImage;

	public Transform[] buttons;


	public AudioClip RightSound,WrongSound,PlayButton,OtherButton,Popup;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		imageMat = generatedImageRandere.material;
		backMat = backRenderer.material;
		endScaleOfTimer = endTimer.localScale ;
		startScaleOfTimer = startTimer.localScale ;
		helpStartPos = helpScreen.localPosition;
	}


	public void StartGame()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce(PlayButton);
		SoundManager._Instance.PlayingFxSoundsWithForce(Popup);

		once = false;
		playCollider.enabled = false;
		gameTime = 60;
		checkPossiblity.correctScore = checkPossiblity.incorrectScore =0 ;
		for(int i=0;i<buttons.Length;i++)
		{
			buttons[i].localScale = Vector3.zero;
			Color tempColor = Color.white;
			tempColor.a =1;
			buttons[i].GetChild(0).GetComponent<Renderer>().material.color = tempColor;

		}
		randomImage.localScale = Vector3.zero;
		correctScoreMesh.text ="0";
		incorrectScoreMesh.text="0";
		StartCoroutine(StartAction());
	}

	/// <summary>
	/// The image grows after the buttons begin scaling; GenrateRandomSymbol then restarts it from
	/// imageStartScale with its own shorter animation.
	/// </summary>
	IEnumerator StartAction()
	{
		Animation2D.DoAnimate(helpScreen,helpScreenTarget.localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.5f,Vector3.one);
		yield return new WaitForSeconds(0.5f);
		blackBg.SetActive(false);
		playArea.SetActive(true);
		scoreBoard.SetActive(true);
		for(int i=0;i<buttons.Length;i++)
		{
				Animation2D.DoAnimate(buttons[i],Vector3.one,Animation2D.AnimationMode.LocalScale,false,0,animCurve,0.5f,Vector3.one);


		}
		yield return new WaitForSeconds(0.2f);
		Animation2D.DoAnimate(randomImage,imageEndScale.localScale,Animation2D.AnimationMode.LocalScale,false,0,animCurve,0.5f,Vector3.one);
		GenrateRandomSymbol();
		timerDigit.text = "00:"+gameTime;
		playCollider.enabled = true;
		InvokeRepeating("UpdateTimer",1,1);
	}


	/// <summary>
	/// Same countdown as the other games; at 0 it shows the result screen with checkPossiblity's
	/// scores.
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
			scoreBoard.SetActive(false);
			SoundManager._Instance.PlayingFxSoundsWithForce(Popup);
			TimeUp_Over.Instance.ShowComplateScreen(checkPossiblity.correctScore,checkPossiblity.incorrectScore,"reverse rps");
			playArea.SetActive(false);
		}
	}

	public void Action_Menu()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce(OtherButton);
		// Loads the fixed scene index 2, unlike Action_Next, which moves relative to the current
		// scene.
		Application.LoadLevel(2);
	}

	public void Action_Next()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce(OtherButton);
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void ReplayGame()
	{
		blackBg.SetActive(true);
		TimeUp_Over.Instance.HideComplateScreen();
		Animation2D.DoAnimate(helpScreen,helpStartPos,Animation2D.AnimationMode.LocalPosition,false,0,new PRIDALINAnimationCurve(),0.3f,Vector3.one);
	}
	


	/// <summary>
	/// Each call shrinks the image to its start scale and regrows it, so every new symbol visibly
	/// pops in.
	/// </summary>
	public void GenrateRandomSymbol()
	{
		randomImage.localScale =	imageStartScale.localScale;
		Animation2D.DoAnimate(randomImage,imageEndScale.localScale,Animation2D.AnimationMode.LocalScale,false,0,animCurve,0.2f,Vector3.one);
		imageMat.mainTexture= images[UnityEngine.Random.Range(0,images.Length)];
		index = UnityEngine.Random.Range(0,backgroundColor.Length);
		backMat.color  = backgroundColor[index];
		currentImage = imageMat.mainTexture.name;
		// Fires after every even, non-zero correct score, such as 2 or 4. A score of 0 is excluded
		// so the first draw of a round never swaps.
		if(checkPossiblity.correctScore % 2 == 0 && checkPossiblity.correctScore != 0)
		{
			// Range(1,3) gives 1 or 2, so buttons[0] always trades places with one of the next two
			// buttons.
			int buttonIndex = UnityEngine.Random.Range(1,3);
			Transform temp = buttons[buttonIndex];
			Animation2D.DoAnimate(buttons[buttonIndex],buttons[0].localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.2f,Vector3.one);
			Animation2D.DoAnimate(buttons[0],temp.localPosition,Animation2D.AnimationMode.LocalPosition,false,0,animCurve,0.2f,Vector3.one);
		}

	}
	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel(Application.loadedLevel-1);
	}
}
