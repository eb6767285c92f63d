/*
 * Runs a timed swipe game. A rotated arrow circle appears, and the player must drag in the
 * direction it points, either horizontally or vertically, before the clock reaches zero.
 * Action_Play starts the per-second Timer and the first GenRndNo call. GenRndNo picks a direction,
 * texture and rotation, and sets isLeft or isUp to tell Update which axis to read. Update records
 * the press position, and on release GetDist compares the two positions against rnd1 to set
 * isCorrect. When Timer reaches zero it sets isGameActive, which ends swipe handling until
 * Action_Replay and Action_Play reset everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class FlickerMaster : MonoBehaviour
{
    /// <summary>
    /// Curve passed to every Animation2D call here: the timer pulse, the circle growing and
    /// shrinking, and the help screen slide.
    /// </summary>
    public PRIDALINAnimationCurve animcurve;
    /// <summary>
    /// GenRndNo uses only t1[0] and t1[1], chosen by j.
    /// </summary>
    public UnityEngine.Texture2D[] t1;
    public GameObject circle = null;
    public GameObject helpscr = null;
    public GameObject blackquad = null;
    public GameObject scoreboard = null;
    public GameObject setting = null;
    public AudioClip dragArrow;
    public AudioClip incorrectSound;
    public AudioClip playbtn;
	public AudioClip Popup;
    public int completeTime;
    public int correctAns;
    public int incorrectAns;
    /// <summary>
    /// True while the arrow is horizontal (rnd1 0 or 2), so Update compares x positions; it is
    /// cleared after a correct swipe.
    /// </summary>
    bool isLeft;
    /// <summary>
    /// True while the arrow is vertical (rnd1 1 or 3), so Update compares y positions.
    /// </summary>
    bool isUp;
    bool isCorrect;
    /// <summary>
    /// Lets the timer pulse start only once per run, on the first tick below 10; Action_Replay
    /// clears it.
    /// </summary>
    bool isTimeLess6;
    /// <summary>
    /// Only GenRndNo sets this, so no swipe counts until the first arrow after Play exists; Play
    /// and Replay clear it.
    /// </summary>
    public bool isButtonEnabled;
    /// <summary>
    /// Set by the level buttons to stop swipe scoring; GenRndNo clears it.
    /// </summary>
    public bool isSetting;
    
    /// <summary>
    /// False while swipes are read; Timer sets it at zero, and it stays set until Replay and Play
    /// clear it.
    /// </summary>
    public bool isGameActive;    
    
    public TextMesh timerVal;
    public TextMesh timerLbl;
    public TextMesh corscoretxt;
    public TextMesh incorscoretxt;

    /// <summary>
    /// Press position (x, y) and release position (x1, y1).
    /// </summary>
    float x, y, x1, y1;
    int rnd1;
    int j;
    /// <summary>
    /// Seconds left; set to completeTime in Start and Action_Replay, counted down by Timer.
    /// </summary>
    int timer;
    int checkincor;
    /// <summary>
    /// Saved before any pulse so Action_Play can restore the timer text to its normal size.
    /// </summary>
    Vector3 timerscale;

    public static FlickerMaster instance = null;
    // Use this for initialization
    void Start()
    {
		levelManager.LastLevelLoaded = Application.loadedLevel;
        instance = this;
        isGameActive = false;
        isSetting = false;
        setting.SetActive(false);
        correctAns = 0;
        incorrectAns = 0;
        timer = completeTime;
        timerscale = timerVal.transform.localScale;
        // The circle stays hidden at zero scale until ScaleIn grows it for the first arrow.
        circle.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        // Escape loads the scene one build index lower, whatever the game state.
        if (PRIDALIN.InputX.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(Application.loadedLevel-1);
		}
        if (isGameActive == false)
        {
            // Both axes are stored on press because the release branch chosen later depends on
            // isLeft or isUp.
            if (PRIDALIN.InputX.GetMouseButtonDown(0) && isButtonEnabled == true)               
            {                
                x = PRIDALIN.InputX.mousePosition.x;
                y = PRIDALIN.InputX.mousePosition.y;                
            }
            else if (PRIDALIN.InputX.GetMouseButtonUp(0) && isLeft == true && isButtonEnabled == true && isSetting == false)            
            {                
                x1 = PRIDALIN.InputX.mousePosition.x;                
                GetDist(x, x1);
                if (isCorrect == true)                
                {
                    SoundManager._Instance.PlayingFxSoundsWithForce(dragArrow);                    
                    correctAns++;
                    
                    corscoretxt.text = correctAns + string.Empty;
                    ScaleOut();
                    // Clearing isLeft stops another release from scoring during the 0.1 s before
                    // GenRndNo sets the next direction.
                    isLeft = false;
                    // The delay matches the 0.1 s shrink in ScaleOut, so the new arrow grows after
                    // the old one is gone.
                    Invoke("GenRndNo", 0.1f);
                }                
                else                
                {                   
                    SoundManager._Instance.PlayingFxSoundsWithForce(incorrectSound);
					VibrateDevice.DoVibrate();
                    // On a miss, isLeft and rnd1 stay unchanged, so the same arrow stays up for
                    // another try; each miss adds one to incorrectAns.
                    StartCoroutine("Incorrect");
                    incorrectAns++;
                    incorscoretxt.text = incorrectAns + string.Empty;
                }
            }            
            else if (PRIDALIN.InputX.GetMouseButtonUp(0) && isUp == true && isButtonEnabled == true && isSetting == false)            
            {                
                y1 = PRIDALIN.InputX.mousePosition.y;                
                // Same scoring as the horizontal case: rnd1 1 needs y to grow by more than 20, and
                // rnd1 3 needs it to shrink by more than 20.
                GetDist(y, y1);
                if (isCorrect == true)                
                {
                    SoundManager._Instance.PlayingFxSoundsWithForce(dragArrow);                    
                    correctAns++;
                    
                    corscoretxt.text = correctAns + string.Empty;
                    ScaleOut();
                    isUp = false;
                    Invoke("GenRndNo", 0.1f);
                }                
                else                
                {
					SoundManager._Instance.PlayingFxSoundsWithForce(incorrectSound);
					VibrateDevice.DoVibrate();
                    StartCoroutine("Incorrect");
                    incorrectAns++;
                    incorscoretxt.text = incorrectAns + string.Empty;
                }
            }            
        }        
    }

  /// <summary>
  /// dist is start minus end, so a drag toward larger coordinates is negative, and a move of 20 or
  /// less either way is always wrong. Example: pressing at x 100 and releasing at 150 gives -50,
  /// correct only for rnd1 0. Releasing at 60 gives 40, correct only for rnd1 2. Releasing at 110
  /// gives -10, which is wrong.
  /// </summary>
  public  void GetDist( float d1, float d2 )    
    {        
        float dist = 0;        
        dist = d1 - d2;
        if (j == 0)        
        {            
            if (dist < -20f && rnd1 == 0)                
                isCorrect = true;            
            else if (dist > 20f && rnd1 == 2)                
                isCorrect = true;            
            else if (dist < -20f && rnd1 == 1)                
                isCorrect = true;            
            else if (dist > 20f && rnd1 == 3)                
                isCorrect = true;            
            else                
                isCorrect = false;            
        }        
        else if (j == 1)        
        {            
            if (dist < -20f && rnd1 == 0)               
                isCorrect = true;            
            else if (dist > 20f && rnd1 == 2)                
                isCorrect = true;            
            else if (dist < -20f && rnd1 == 1)                
                isCorrect = true;            
            else if (dist > 20f && rnd1 == 3)                
                isCorrect = true;            
            else                
                isCorrect = false;            
        }        
    }    

    /// <summary>
    /// Turns scoring back on and grows the circle to 4.8. ScaleTime turns InputX back on 0.2 s
    /// later, so after a correct swipe input stays off for about 0.3 s counting the 0.1 s Invoke
    /// delay.
    /// </summary>
    public void GenRndNo()    
    {
        isButtonEnabled = true;
        isSetting = false;        
        ScaleIn();
        StartCoroutine("ScaleTime");        
        rnd1 = UnityEngine.Random.Range(0, 4);        
        // Range(0, 4) gives 0–3, and modulo 2 turns that into 0 or 1 with equal odds.
        j = UnityEngine.Random.Range(0, 4) % 2;        
        if (j == 0)        
        {            
            circle.GetComponent<Renderer>().material.mainTexture = t1[0];            
        }        
        else        
        {            
            circle.GetComponent<Renderer>().material.mainTexture = t1[1];
        }
        // Each case sets exactly one of isLeft and isUp, so Update reads one axis per arrow.
        switch (rnd1)        
        {            
            case 0:                
                circle.transform.localEulerAngles = new Vector3(0, 0, 0);                
                isLeft = true;
                isUp = false;
                break;            
            case 1:                
                circle.transform.localEulerAngles = new Vector3(0, 0, 90);
                isUp = true;
                isLeft = false;                
                break;            
            case 2:                
                circle.transform.localEulerAngles = new Vector3(0, 0, 180);                
                isLeft = true;
                isUp = false;
                break;            
            case 3:                
                circle.transform.localEulerAngles = new Vector3(0, 0, 270);
                isLeft = false;
                isUp = true;                
                break;            
        }
    }


    #region Action

    /// <summary>
    /// Starts a run. The 1 s repeating Timer and the first arrow, delayed 0.5 s, run side by side,
    /// while DeActiveQuad shows the setting panel and hides the black quad. timer is not reset
    /// here; Start and Action_Replay set it.
    /// </summary>
    public void Action_Play()
    {
        isGameActive = false;
        SoundManager._Instance.PlayingFxSoundsWithForce(playbtn);
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
        StartCoroutine("DeActiveQuad");
        isButtonEnabled = false;
        scoreboard.SetActive(true);
        timerVal.transform.localScale = timerscale;
        correctAns = 0;
        incorrectAns = 0;
        corscoretxt.text = "0";
        incorscoretxt.text = "0";
        timerVal.text = "00:" + timer;
		InvokeRepeating("Timer",1,1);
        // Slides the help screen to y = 10; Action_Replay slides it back to 0.
        Animation2D.DoAnimate(helpscr.transform, new Vector3(helpscr.transform.position.x, 10, helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);        
        Invoke("GenRndNo", 0.5f);
    }

    /// <summary>
    /// Returns to the pre-play screen and resets the counters, timer and pulse guard so the next
    /// Action_Play starts a clean run.
    /// </summary>
    public void Action_Replay()    
    {
        isGameActive = false;
        SoundManager._Instance.ButtonClickSound();        
        StartCoroutine("ActiveQuad");
        isButtonEnabled = false;
        scoreboard.SetActive(false);
        Animation2D.DoAnimate(helpscr.transform, new Vector3(helpscr.transform.position.x, 0, helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);        
        TimeUp_Over.Instance.HideComplateScreen();        
        isTimeLess6 = false;
        circle.transform.localScale = Vector3.zero;
        timer = completeTime;        
        correctAns = 0;
        incorrectAns = 0;
        corscoretxt.text = "0";
        incorscoretxt.text = "0";
    }    

    public void Action_btnLevel()
    {
        isSetting = true;
        print("Level");
        SoundManager._Instance.ButtonClickSound();        
        // Loads build index 2, a fixed scene rather than one relative to this one.
        Application.LoadLevel(2);        
    }

    public void Action_btnNextLevel()
    {
        print("NextLevel");
        isSetting = true;
        SoundManager._Instance.ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void Action_btnPrvLevel()    
    {
        isSetting = true;
        SoundManager._Instance.ButtonClickSound();        
        Application.LoadLevel(Application.loadedLevel - 1);        
    }

	/// <summary>
	/// Called once a second. Values of 10 and up show as "00:" plus the number; below 10 a zero is
	/// inserted, so 7 shows "00:07". The first tick below 10 starts a scale animation to 1.2 times
	/// the saved size. At zero it ends swipe input, stops the pulse, cancels its own repeat and
	/// shows the complete screen with both counts.
	/// </summary>
	public void Timer(){
		timer--;
		
		if(timer>=10){
		timerVal.text = "00:" + timer;}
		else{
			if(timer<10 && !isTimeLess6){
			isTimeLess6=true;
			Animation2D.DoAnimate(timerVal.transform, timerscale * 1.2f, Animation2D.AnimationMode.LocalScale, true, 0f, animcurve, 0.3f, Vector3.one);

			}

			timerVal.text = "00:0" + timer;}

		if (timer == 0) {
			isGameActive=true;
			Animation2D.StopAndRemoveAllAnimations(timerVal.transform);
			CancelInvoke("Timer");
			TimeUp_Over.Instance.ShowComplateScreen (correctAns, incorrectAns,"Flick master".TranslateIfAvailable ());
		}

		}
	
    #endregion
	
    #region Enumerator

    /// <summary>
    /// Six hide/show cycles of 0.02 s each blink the circle for about 0.24 s.
    /// </summary>
    IEnumerator Incorrect() 
    {
        for (int j = 0; j < 6; j++)
        {
            yield return new WaitForSeconds(0.02f);
            circle.SetActive(false);
            yield return new WaitForSeconds(0.02f);
            circle.SetActive(true);
        }
    }

    IEnumerator DeActiveQuad()    
    {
        setting.SetActive(true);
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
        yield return new WaitForSeconds(0.5f);
        blackquad.SetActive(false);        
    }

    /// <summary>
    /// Hides the setting panel now and brings back the black quad after 0.5 s, the reverse of
    /// DeActiveQuad.
    /// </summary>
    IEnumerator ActiveQuad()   
    {
        setting.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
        blackquad.SetActive(true);        
    }

    IEnumerator ScaleTime()
    {
        yield return new WaitForSeconds(0.2f);
        InputX.enabled = true;
    }

    #endregion

    #region ScalingMethod

    public void ScaleIn()    
    {        
        Animation2D.DoAnimate(circle.transform, new Vector3(4.8f, 4.8f, 4.8f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.1f, Vector3.one);        
    }

    /// <summary>
    /// Turns InputX off while the circle shrinks; ScaleTime turns it back on after the next arrow
    /// appears.
    /// </summary>
    public void ScaleOut()    
    {        
        InputX.enabled = false;
        Animation2D.DoAnimate(circle.transform, new Vector3(0f, 0f, 0f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.1f, Vector3.one);        
    }

    #endregion
}
