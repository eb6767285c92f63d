/*
 * Runs a timed addition drill in which the player taps number buttons until their values add up to
 * a target shown on a ring of quads. Start gives each quad a random value from 5 to 9 and starts
 * the first rotation. Each rotation moves every quad one slot forward and marks one quad as the
 * target, whose text becomes BoardDigit. NoClick adds up to three taps, scores the group right or
 * wrong, rotates the ring and restores the tapped buttons. StartGame starts a once-per-second
 * countdown that ends in EndLevel, and Retry resets the scores and any unfinished group.
 */
using UnityEngine;
using PRIDALIN;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a quad with the position it will tween to on the next rotation; isLast marks the quad
/// whose value becomes the target.
/// </summary>
[System.Serializable]
public class ObjectAndTarget
{
	public Transform transform;
	public Vector3 targetPoint;
	public bool isLast;
}

public class AddiAddictive : MonoBehaviour
{
	public List<AddiAddiButton> Gob;
    public List<TextMesh> Digits;
	public List<Transform> Pos;

	public GameObject[] quads;
	public ObjectAndTarget[] objTargets;
	public Vector3 SmallScale;
	public Vector3 BigScale;
	
	
	/// <summary>
	/// Values tapped in the current group, one slot per tap, so a group holds at most three taps.
	/// </summary>
	public int[] lastNos;
	/// <summary>
	/// Index in objTargets of the quad that currently carries the isLast flag.
	/// </summary>
	public int LastItemIndex;
	
	/// <summary>
	/// Target sum, overwritten from the flagged quad's text on every rotation.
	/// </summary>
	public int BoardDigit = 1;				
	
	public GameObject HowToPlay;			
	public GameObject StartButton;			
	public GameObject RetryButton;			

	public TextMesh TimerText;				
	[HideInInspector] private Vector3 TimetextScale;

	public int TimerVal;					
	public int GameTime;					

	public GameObject TimesUPScreen;		
	public GameObject GameCompleteScreen;	
	public Transform TimeUpText;			
	public int RightAns;					
	public int WrongAns;					
	public GameObject PlayArea;				
	public GameObject ScoreBoard;			
	public TextMesh WrongAnsText;			
	public TextMesh RightAnsText;			
	public GameObject TransparentBg;		
	bool timertextanimation = false;
	public AudioClip RightSound;
    public AudioClip WrongSound;
    public AudioClip PlayButton;
    public AudioClip OtherButton;
    public AudioClip Popup;

	int sum;
	/// <summary>
	/// Index of the next tap within the group; it only moves past 0 while the running sum is still
	/// below the target.
	/// </summary>
	int ClickCounter = 0;

	
	IEnumerator Start()
	{
		//set last level value 
		levelManager.LastLevelLoaded = Application.loadedLevel;
		
		TimetextScale = TimerText.transform.localScale;
		
		// objTargets is rebuilt here so that it matches quads one to one, whatever the Inspector
		// held.
		objTargets = new ObjectAndTarget[quads.Length];

		for (int i = 0; i < objTargets.Length; i++)
		{
			objTargets[i] = new ObjectAndTarget();
			
			objTargets[i].transform = quads[i].transform;
			quads[i].GetComponent<TextMesh>().text = Random.Range(5, 10).ToString();

		}
		
		LastItemIndex  = objTargets.Length-1;
		
		objTargets[LastItemIndex].isLast = true;
		
		// The first rotation parses the flagged quad, so the initial target exists only after this
		// one-second wait.
		yield return new WaitForSeconds(1);
		
		StartCoroutine(MovePositions());
	
		lastNos = new int[3];
		
	
		TimerVal  = GameTime;
		TimerText.text = "00:" + TimerVal;
		
		
		
	}
	
	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
		{
			// Escape loads the scene whose build index is one below the current one.
			Application.LoadLevel(Application.loadedLevel-1);
		}
	}

	/// <summary>
	/// Example with target 7: tapping 3 leaves the sum at 3, which is below 7, so ClickCounter
	/// becomes 1; tapping 4 makes the sum 7, which scores right and restores button 3 after 1 s and
	/// button 4 after 2 s.
	/// </summary>
	public void NoClick(int no)
	{
        SoundManager._Instance.PlayingFxSoundsWithForce(OtherButton);
        
		
		sum = sum + no;
		lastNos[ClickCounter] = no;
		
		if(BoardDigit == sum)
		{
			// The rotation and its parse of the new target run up to their first yield during this
			// call, so BoardDigit already holds the next target when the sum is reset below.
			StartCoroutine(MovePositions());
			if(ClickCounter >=1)
			{	
				for(int i = 0; i <= ClickCounter; i++)
				{
					StartCoroutine(ZeroToOne(  lastNos[i],(i+1)*1  ));
				}
			}
			else
			{
				StartCoroutine(ZeroToOne( no   ));
			}
			
			ClickCounter = 0;
			sum = 0;
			
			for(int i = 0; i < lastNos.Length; i++)
			{
				lastNos[i] = 0;
			}
			
			//RIghtsound
			SoundManager._Instance.PlayExtraForceWithForce(RightSound);
          
            RightAns = RightAns+1;
			RightAnsText.text = RightAns.ToString();
		}
		else
		{
			// A group fails when it overshoots the target or when its third tap still misses it,
			// for example 2, 2, 2 against 9.
			if(sum > BoardDigit || ClickCounter == 2)
			{
				Handheld.Vibrate();
				VibrateDevice.DoVibrate();
                //wrongsound
                SoundManager._Instance.PlayExtraForceWithForce(WrongSound);
                WrongAns = WrongAns+1;
				WrongAnsText.text = WrongAns.ToString();
				StartCoroutine(MovePositions());
				for(int i = 0; i <= ClickCounter; i++)
				{
					StartCoroutine(ZeroToOne(  lastNos[i],i+1));
				}
				ClickCounter = 0;
				sum = 0;
				
				for(int i = 0; i < lastNos.Length; i++)
				{
					lastNos[i] = 0;
				}
			}
			else
			{
				
				ClickCounter++;
			}
		}
		

	}
	
	/// <summary>
	/// Button values map to list slots one lower, so value 1 restores Gob[0].
	/// </summary>
	IEnumerator ZeroToOne(int no,float wait = 1)
	{
		yield return new WaitForSeconds(wait);
		Gob[no-1].ZeroToOne();
	}
	void TimerUpdate()
	{
		// Numbers below 10 get a leading zero, so 9 is shown as "00:09"; the pulse on the timer
		// text starts once and the flag stops it from restarting.
		TimerVal--;
		if(TimerVal >= 10)
		{
			TimerText.text = "00:"+TimerVal;
		}
		else
		{
			TimerText.text = "00:0"+TimerVal;
			if(!timertextanimation)
			{
				Animation2D.DoAnimate(TimerText.transform, TimetextScale*1.2f, Animation2D.AnimationMode.LocalScale, true, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
				timertextanimation = true;
			}
			
		}
		
		if(TimerVal == 0)
		{
			// Input is disabled and the repeating call is cancelled before the results appear, so
			// no tap can score after time runs out.
			InputX.enabled = false;
			CancelInvoke("TimerUpdate");
			StartCoroutine("EndLevel");
		}

	}
	
	/// <summary>
	/// The totals go to the completion screen before the score texts are reset to "0"; the play
	/// area is hidden one second later.
	/// </summary>
	IEnumerator EndLevel()
	{
        SoundManager._Instance.PlayingFxSoundsWithForce(Popup);
        Animation2D.StopAndRemoveAllAnimations(TimerText.transform);
		Animation2D.StopAndRemoveAllAnimations(TimerText.transform);
		timertextanimation = false;
		TimerText.transform.localScale = TimetextScale;
		TimerText.GetComponent<Renderer>().enabled = false;
		ScoreBoard.SetActive(false);
		WrongAnsText. text = "0";
		RightAnsText. text = "0";
		
		TimeUp_Over.Instance.ShowComplateScreen(RightAns,WrongAns,PRIDALINLocalizationExtended.TranslateIfAvailable("Addition addiction"));
		
		yield return new WaitForSeconds(1);
		PlayArea.SetActive(false);
	}
	
	public void StartGame()
	{
		
		PlayArea.SetActive(true);
		TimerVal = GameTime;
        SoundManager._Instance.PlayExtraForceWithForce(PlayButton);
        SoundManager._Instance.PlayingFxSoundsWithForce(Popup);
		TimerText.text = "00:" + TimerVal;
		
		ScoreBoard.SetActive(true);
		
		TimerText.GetComponent<Renderer>().enabled = true;
		// The instructions slide away over 0.3 s, and the background is switched off 0.35 s in,
		// just after the slide ends.
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,10,-0.24f),Animation2D.AnimationMode.LocalPosition,false,0,new PRIDALINAnimationCurve(),0.3f,Vector3.one);
		ActiveDeactiveAfter(TransparentBg, 0.35f, false);
		
		InvokeRepeating("TimerUpdate",1,1);

	}
	
	public void Retry()
	{

        SoundManager._Instance.PlayExtraForceWithForce(OtherButton);
        RightAns = WrongAns = 0;
		// Buttons tapped in an unfinished group are restored at once; ClickCounter equals the
		// number of those taps.
		for(int i = 0; i < ClickCounter; i++)
		{
			Gob[lastNos[i]-1].ZeroToOne();
		}
		ClickCounter = 0;
		sum = 0;
		
		for(int i = 0; i < lastNos.Length; i++)
		{
			lastNos[i] = 0;
		}
		
		TimeUp_Over.Instance.HideComplateScreen();
		TransparentBg.SetActive(true);
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,0,-0.24f),Animation2D.AnimationMode.LocalPosition,false,0,new PRIDALINAnimationCurve(),0.3f,Vector3.one);
		
	}
    public void Action_Next()
    {
        SoundManager._Instance.PlayExtraForceWithForce(OtherButton);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Action_Menu()
    {
        SoundManager._Instance.PlayExtraForceWithForce(OtherButton);
        Application.LoadLevel(2);
    }
	void MenuLate()
	{

	}

	
	

	
	/// <summary>
	/// Each quad tweens to the current position of the next quad, and the last one goes to the
	/// position of the first, so the ring shifts by one slot. Input stays off for 0.3 s, which
	/// covers the frame wait and the 0.1 s tweens.
	/// </summary>
	IEnumerator MovePositions()
	{
		InputX.enabled = false;

		int length = quads.Length;
		for (int i = 0; i < length; i++)
		{
			var targetPos = Vector3.zero;
			
			if (i == length - 1)
			{
				targetPos = quads[0].transform.position;
			}
			else
			{
				targetPos = quads[i + 1].transform.position;
			}
			objTargets[i].targetPoint = targetPos;
		}

		
		for (int i = 0; i < objTargets.Length; i++)
		{
			StartCoroutine(LerpTransform(objTargets[i].transform, objTargets[i].targetPoint, 0.1f,objTargets[i].isLast));

		}
		
		// The flag steps back one index on each call and wraps from 0 to the end; with four quads
		// the flagged index goes 3, 2, 1, 0, 3.
		objTargets[LastItemIndex].isLast = false;
		
		LastItemIndex--;
		
		if(LastItemIndex == -1)
		{
			LastItemIndex = quads.Length -1;
		}
		
		objTargets[LastItemIndex].isLast = true;
		
		yield return new WaitForSeconds(.3f);
		InputX.enabled = true;
		
	}


	void ActiveDeactiveAfter(GameObject g,float t,bool b)
	{
		StartCoroutine(ActDactAfterWait(g,t,b));
	}
	
	IEnumerator ActDactAfterWait(GameObject g,float t,bool b)
	{
		yield return new WaitForSeconds(t);
		g.SetActive(b);
	}
	
	/// <summary>
	/// The flagged quad sets BoardDigit before the first yield and then grows to BigScale while it
	/// moves; every other quad snaps to SmallScale.
	/// </summary>
	IEnumerator LerpTransform(Transform t, Vector3 target, float time,bool islast)
	{
		
		if(islast)
		{	
			BoardDigit = int.Parse(t.GetComponent<TextMesh>().text);
		}
		
		if(!islast)
		{
			yield return new WaitForEndOfFrame();
			t.DOMove(target, time);
			
			t.localScale = SmallScale;
		}
		else
		{
		
			yield return new WaitForEndOfFrame();
			t.DOScale(BigScale, time);
			t.DOMove(target, time);
		}
	}
}
