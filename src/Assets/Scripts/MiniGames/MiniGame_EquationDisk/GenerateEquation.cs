/*
 * Runs a 60-second arithmetic drill. StartGame hides the help screen and shows the answer buttons,
 * then StartAction picks one of two equation layouts. GenerateNoAndSign fills that layout with
 * random single digits, signs and, for the three-number layout, a bracket grouping. The correct
 * result goes to the static finalAns, and WriteRandomAnswer mixes it among random wrong values on
 * the answer meshes. UpdateTimer ticks once a second through InvokeRepeating and, at zero, clears
 * the board and shows the completion screen with the scores kept in VerifyAnswer; ReplayGame
 * zeroes those scores and slides the help screen back to where Start found it.
 */
using PRIDALIN;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateEquation : MonoBehaviour
{
    /// <summary>
    /// Static reference set in Awake; a later instance would overwrite it.
    /// </summary>
    public static GenerateEquation instance;

    public PRIDALINAnimationCurve animCurve;

    public GameObject[] equations;

    private GameObject[] digits;

    string tempSign1;

    string tempSign2;

    public TextMesh equation1Digit1;    //Number path	

    public TextMesh equation1Digit2;    //Number path	

    public TextMesh equation1Sign;     // Sign Path

    public TextMesh equation2Digit1;    //Number path	

    public TextMesh equation2Digit2;    //Number path	

    public TextMesh equation2Digit3;    //Number path	

    public TextMesh equation2Sign1;     // Sign Path

    public TextMesh equation2Sign2;     // Sign Path

    public TextMesh[] answers;

    private string[] signs = { "+", "-" };

    public GameObject[] bracePairs;

    int a, b, c;

    /// <summary>
    /// Correct result of the equation now on screen, rewritten by every GenerateNoAndSign call.
    /// </summary>
    public static int finalAns;

    /// <summary>
    /// Index into equations of the layout now shown: 0 is the two-number form, 1 the three-number
    /// form.
    /// </summary>
    public static int lengthOfEquation;

    public Transform helpScreen;
    public Transform helpScreenTarget;

    public Transform[] answerButtons;

    public Transform panel;

    public TextMesh timerDigit;

    /// <summary>
    /// Which entry of bracePairs is active; 0 groups the first two numbers, any other value groups
    /// the last two.
    /// </summary>
    int indexOfBracePair;

    /// <summary>
    /// Seconds left in the round; StartGame sets 60 and each UpdateTimer tick lowers it by one.
    /// </summary>
    public int gameTime;

    public Transform endTimer;
    public Transform startTimer;

    /// <summary>
    /// Captured in Start before any animation runs, then used as the low-time animation target and
    /// as the reset scale at round end.
    /// </summary>
    Vector3 endScaleOfTimer;
    Vector3 startScaleOfTimer;

    /// <summary>
    /// Help screen position from Start, where ReplayGame returns it.
    /// </summary>
    Vector3 helpStartPos;

    public GameObject playArea;

    public BoxCollider playCollider;

    public GameObject scoreBoard;

    public GameObject blackBg;

    public TextMesh correctScoreMesh;

    public TextMesh incorrectScoreMesh;

    public Transform equationStartPos;
    public Transform equationEndPos;

    public AudioClip SFX_Correct;
	public AudioClip SFX_Incorrect;
    public AudioClip SFX_PlayButton;
    public AudioClip SFX_PopUp;

    void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        // Records the current scene's build index in levelManager.
        levelManager.LastLevelLoaded = Application.loadedLevel;

        // Buttons begin at zero scale so StartAction can grow them in.
        for (int i = 0; i < answerButtons.Length; i++)
        {
            answerButtons[i].localScale = Vector3.zero;
        }

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].text = string.Empty;
        }

        // Read before anything animates these transforms, so they hold the scene's original scales
        // and position.
        endScaleOfTimer = endTimer.localScale;
        startScaleOfTimer = startTimer.localScale;

        helpStartPos = helpScreen.localPosition;
	}

    public void ReplayGame()
    {
        SoundManager._Instance.ButtonClickSound();
        blackBg.SetActive (true);
        // The scores are static on VerifyAnswer, so they are zeroed here before a new round can
        // count.
        VerifyAnswer.correctScore = VerifyAnswer.incorrectScore = 0;

        correctScoreMesh.text = incorrectScoreMesh.text = "0";

        TimeUp_Over.Instance.HideComplateScreen ();

        // Slides the help screen back to its starting position over 0.3 s.
        Animation2D.DoAnimate(helpScreen, helpStartPos, Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.30f, Vector3.one);

    }

    public void Action_btnNextLevel()
    {
        SoundManager._Instance.ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel + 1);
    }


    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape))
		{
			// Escape loads the scene one build index lower.
			Application.LoadLevel(Application.loadedLevel - 1);
		}
    }

    public void StartGame()
    {
        SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PlayButton);
        SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PopUp);

        // Taps stay off during the intro; StartAction turns the collider back on once an equation
        // is shown.
        playCollider.enabled = false;

        gameTime = 60;

        playArea.SetActive(true);

        for (int i = 0; i < answerButtons.Length; i++)
        {
            answerButtons[i].localScale = Vector3.zero;
        }

        // Resets the first child of each button to opaque white so no tint carries into the new
        // round.
        for (int i = 0; i < answerButtons.Length; i++)
        {
            Color tempColor = Color.white;
            tempColor.a = 1.0f;
            answerButtons[i].GetChild(0).GetComponent<Renderer>().material.color = tempColor;
        }

        // Both layouts stay hidden until GenerateNoAndSign shows the chosen one.
        equations[0].SetActive(false);

        equations[1].SetActive(false);

        correctScoreMesh.text = incorrectScoreMesh.text = "0";

        StartCoroutine(StartAction());
        
    }

    IEnumerator StartAction()
    {
        // The 0.5 s wait that follows matches this slide, so the background is hidden only once
        // the help screen has moved.
        Animation2D.DoAnimate(helpScreen, helpScreenTarget.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.50f, Vector3.one);

        yield return new WaitForSeconds(0.50f);

        blackBg.SetActive(false);

        scoreBoard.SetActive(true);

        for (int i = 0; i < answerButtons.Length; i++)
        {
            Animation2D.DoAnimate(answerButtons[i], Vector3.one, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.50f, Vector3.one);
        }
        yield return new WaitForSeconds(0.20f);

        // The int overload excludes the upper bound, so this is a valid index; GenerateNoAndSign
        // handles only 0 and 1.
        lengthOfEquation = UnityEngine.Random.Range(0, equations.Length);

        GenerateNoAndSign(lengthOfEquation);

        yield return new WaitForSeconds(0.20f);

        // First display is 00:60; zero padding for values below 10 happens in UpdateTimer.
        timerDigit.text = "00:" + gameTime;
        playCollider.enabled = true;

        // First tick comes one second after this call, then one per second until UpdateTimer
        // cancels it.
        InvokeRepeating("UpdateTimer", 1.0f, 1.0f);
    }

    /// <summary>
    /// Keeps the low-time animation from restarting on every tick below 10.
    /// </summary>
    bool once;
	void UpdateTimer()
    { 
        gameTime--;

        // Pads single digits, so 9 shows as 00:09 rather than 00:9.
        if (gameTime >= 10)
        {
            timerDigit.text = "00:" + gameTime;
        }
        else
        {
            timerDigit.text = "00:0" + gameTime;
        }

        // The first tick below 10 starts a scale animation on startTimer toward endTimer's scale.
        if (gameTime < 10 && !once)
        {
            once = true;

            Animation2D.DoAnimate(startTimer, endScaleOfTimer, Animation2D.AnimationMode.LocalScale, true, 0, animCurve, 0.30f, Vector3.one);
        }

        // At zero the timer stops, its animation is removed and its scale restored, then the play
        // objects are hidden and the result shown.
        if (gameTime == 0)
        {
            CancelInvoke("UpdateTimer");

            Animation2D.StopAndRemoveAllAnimations(startTimer);

            startTimer.localScale = startScaleOfTimer;

            // Cleared so the next round's low-time animation can start again.
            once = false;

            panel.localScale = Vector3.zero;

            equations[0].SetActive(false);

            equations[1].SetActive(false);

            scoreBoard.SetActive(false);
            SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PopUp);

            for (int i = 0; i < answers.Length; i++)
            {
                answers[i].text = string.Empty;
            }

			TimeUp_Over.Instance.ShowComplateScreen(VerifyAnswer.correctScore, VerifyAnswer.incorrectScore,"Simplicity");
            playArea.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the layout chosen by no with digits and signs, computes finalAns, writes the answer
    /// choices and slides the layout from equationStartPos to equationEndPos over 0.2 s. Any value
    /// other than 0 or 1 does nothing.
    /// </summary>
    public void GenerateNoAndSign(int no)
    {
        switch(no)
        {
            case 0:
                
                // Range excludes 9, so each digit is 1 to 8; the result spans 2 to 16 for addition
                // and -7 to 7 for subtraction.
                a = UnityEngine.Random.Range(1, 9);
                b = UnityEngine.Random.Range(1, 9);		   
		       
                equation1Digit1.text = a.ToString();
                equation1Digit2.text = b.ToString();

                equation1Sign.text = tempSign1 = signs[UnityEngine.Random.Range(0,signs.Length)];

                if(tempSign1 == "+")
                {
                    finalAns = this.CalculateAnswer(1,a,b);
                    WriteRandomAnswer(finalAns);
                }
                else
                {
                    finalAns = this.CalculateAnswer(2,a,b);
                    WriteRandomAnswer(finalAns);
                }

                // Hides the other layout before showing this one.
                equations[1].SetActive(false);
                equations[lengthOfEquation].transform.localPosition = equationStartPos.localPosition;
                equations[lengthOfEquation].SetActive(true);
                Animation2D.DoAnimate(equations[lengthOfEquation].transform, equationEndPos.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.20f, Vector3.one);
                break;

            case 1:

                a = UnityEngine.Random.Range(1, 9);
                b = UnityEngine.Random.Range(1, 9);
                c = UnityEngine.Random.Range(1, 9);

                equation2Digit1.text = a.ToString();
                equation2Digit2.text = b.ToString();
                equation2Digit3.text = c.ToString();

                // Each sign is drawn independently, giving four sign pairs.
                tempSign1 = signs[UnityEngine.Random.Range(0, signs.Length)];
                tempSign2 = signs[UnityEngine.Random.Range(0, signs.Length)];

                equation2Sign1.text = tempSign1;
                equation2Sign2.text = tempSign2;

                // Pair 0 means (a sign1 b) sign2 c, any other a sign1 (b sign2 c). For 5 - 3 - 1,
                // pair 0 gives (5-3)-1 = 1 and pair 1 gives 5-(3-1) = 3. Results span -15
                // (1-(8+8)) to 24.
                indexOfBracePair = UnityEngine.Random.Range(0,bracePairs.Length);
                bracePairs[indexOfBracePair].SetActive(true);

                if(indexOfBracePair == 0)
                {
                    // Only one pair stays visible.
                    bracePairs[1].SetActive(false);

                    if(tempSign1 == "+")
                    {
                        // The bracketed a and b are combined first, then that result with c by
                        // sign2.
                        int num = CalculateAnswer(1,a,b);

                        if (tempSign2 == "+")
                        {
                            finalAns = this.CalculateAnswer(1,num,c);
                            WriteRandomAnswer(finalAns);
                        }
                        else
                        {
                            finalAns = this.CalculateAnswer(2,num,c);
                            WriteRandomAnswer(finalAns);
                        }
                    }
                    else
                    {
                        int num = CalculateAnswer(2,a,b);
                        if (tempSign2 == "+")
                        {
                            finalAns = this.CalculateAnswer(1,num,c);
                            WriteRandomAnswer(finalAns);
                        }
                        else
                        {
                            finalAns = this.CalculateAnswer(2,num,c);
                            WriteRandomAnswer(finalAns);
                        }
                    }
                }
               
               else
                {
                    bracePairs[0].SetActive(false);

                    if(tempSign2 == "+")
                    {
                        // The bracketed b and c are combined first, then a with that result by
                        // sign1.
                        int num = CalculateAnswer(1,b,c);

                        if (tempSign1 == "+")
                        {
                            finalAns = this.CalculateAnswer(1, a, num);
                            WriteRandomAnswer(finalAns);
                        }
                        else
                        {
                            finalAns = this.CalculateAnswer(2, a, num);
                            WriteRandomAnswer(finalAns);
                        }
                    }
                    else
                    {
                        int num = CalculateAnswer(2,b,c);
                        if (tempSign1 == "+")
                        {
                            finalAns = this.CalculateAnswer(1, a, num);
                            WriteRandomAnswer(finalAns);
                        }
                        else
                        {
                            finalAns = this.CalculateAnswer(2, a, num);
                            WriteRandomAnswer(finalAns);
                        }
                    }
                }

                equations[0].SetActive(false);
                equations[lengthOfEquation].transform.localPosition = equationStartPos.localPosition;
                equations[lengthOfEquation].SetActive(true);
                Animation2D.DoAnimate(equations[lengthOfEquation].transform, equationEndPos.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.20f, Vector3.one);
                break;
        }

    }
    /// <summary>
    /// Adds when sign is 1 and subtracts for any other value.
    /// </summary>
    int CalculateAnswer(int sign,int no1,int no2)
    {
        if(sign==1)
        {
            return (no1+no2);
        }
        return (no1-no2);
    }

    int tempRandom;

    /// <summary>
    /// Fills every answer mesh with a random value from -10 to 49 other than finalAns, then
    /// overwrites one random mesh with finalAns, so exactly one mesh shows the correct value. Wrong
    /// values may repeat across meshes.
    /// </summary>
    void WriteRandomAnswer(int finalAns)
    {
        for(int i=0;i<answers.Length;i++)
        {
            while(true)
            {
                // Redraws until the value differs from finalAns; with 60 possible values a retry
                // is rare.
                tempRandom = UnityEngine.Random.Range(-10, 50);			   
			   
                if (tempRandom != finalAns)
                {
                    break;
                }
            }

            answers[i].text = tempRandom.ToString();
        }

        answers[UnityEngine.Random.Range(0, answers.Length)].text = finalAns.ToString();
    }
}
