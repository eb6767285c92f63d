/*
 * Handles a tap on one rock-paper-scissors answer button whose GameObject name is its choice. The
 * button pulses, then its name is scored against RPSManger's current image under one of two rules
 * picked by RPSManger.index. The scores are static, so all buttons share one tally, and each
 * instance's Start resets it to zero. A correct tap plays the right sound, flashes the button's
 * first child green and asks RPSManger for a new symbol. A wrong tap vibrates, plays the wrong
 * sound and flickers that child, leaving the same image up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class checkPossiblity : MonoBehaviour
{
    public PRIDALINAnimationCurve animCurve;

    /// <summary>
    /// Shared by every button; each instance's Start sets both to zero.
    /// </summary>
    public static int correctScore;
    public static int incorrectScore;

    Vector3 endScaleOfButton;

	void Start ()
    {
        checkPossiblity.correctScore= checkPossiblity.incorrectScore = 0;
        // Pulse target, ten percent larger than normal.
        endScaleOfButton = new Vector3(1.1f, 1.1f, 1.1f);
    }
	
    /// <summary>
    /// Unity calls this on a click over this object's collider. The button grows to 1.1 over 0.2 s;
    /// after the same 0.2 s it snaps back to scale one and the answer is checked, so scoring waits
    /// for the pulse.
    /// </summary>
    void OnMouseDown()
    {
        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.OtherButton);

        Animation2D.DoAnimate(transform, endScaleOfButton, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.20f, Vector3.one);
        CallBackDelay.Instance.WaitAndCall(0.20f, () =>
        {
            transform.localScale = Vector3.one;
            VerifyOption ();
        });
    }

    void VerifyOption()
    {
        // The name must match the lowercase strings below exactly.
        string currentAnswer = transform.name;
        // Index 0: the correct choice beats the image (rock beats scissor, scissor beats paper,
        // paper beats rock). An image name outside the three cases scores nothing.
        if (RPSManger.index == 0)
        {
            switch (RPSManger.currentImage)
            {
                case "scissor":
                    if (currentAnswer == "rock")
                    {
                        correctScore++;
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                        RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                        StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                        // Only a correct answer draws a new symbol; a wrong one leaves the same
                        // image to try again.
                        RPSManger.instance.GenrateRandomSymbol ();
                    }
                    else
                    {
                        incorrectScore++;
                        VibrateDevice.DoVibrate ();
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                        RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                        StartCoroutine (FlickImage (this.transform.GetChild (0)));
                    }
                    break;
                case "paper":
                    if (currentAnswer == "scissor")
                    {
                        correctScore++;
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                        RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                        StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                        RPSManger.instance.GenrateRandomSymbol ();
                    }
                    else
                    {
                        VibrateDevice.DoVibrate ();
                        incorrectScore++;
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                        RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                        StartCoroutine (FlickImage (this.transform.GetChild (0)));
                    }
                    break;
                case "rock":
                    if (currentAnswer == "paper")
                    {
                        correctScore++;
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                        RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                        StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                        RPSManger.instance.GenrateRandomSymbol ();
                    }
                    else
                    {
                        VibrateDevice.DoVibrate ();
                        incorrectScore++;
                        RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                        SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                        StartCoroutine (FlickImage (this.transform.GetChild (0)));
                    }
                    break;
            }
        } else 
        {
            // Reverse rule: the correct choice is the one the image beats, so scissor wants paper,
            // paper wants rock and rock wants scissor.
            switch (RPSManger.currentImage) 
            {
            case "scissor":
                if (currentAnswer == "paper") 
                {
                    correctScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                    RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                    StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                    RPSManger.instance.GenrateRandomSymbol ();
                } else 
                {
                    VibrateDevice.DoVibrate ();
                    incorrectScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                    RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                    StartCoroutine (FlickImage (this.transform.GetChild (0)));
                }    
                break;
            case "paper":
                if (currentAnswer == "rock") 
                {
                    correctScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                    RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                    StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                    RPSManger.instance.GenrateRandomSymbol ();
                } else 
                {
                    VibrateDevice.DoVibrate ();
                    incorrectScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                    RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                    StartCoroutine (FlickImage (this.transform.GetChild (0)));
                }    
                break;
            case "rock":
                if (currentAnswer == "scissor") 
                {
                    correctScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.RightSound);
                    RPSManger.instance.correctScoreMesh.text = correctScore.ToString ();
                    StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                    RPSManger.instance.GenrateRandomSymbol ();
                } else 
                {
                    VibrateDevice.DoVibrate ();
                    incorrectScore++;
                    SoundManager._Instance.PlayingFxSoundsWithForce(RPSManger.instance.WrongSound);
                    RPSManger.instance.incorrectScoreMesh.text = incorrectScore.ToString ();
                    StartCoroutine (FlickImage (this.transform.GetChild (0)));
                }    
                break;
            }
        }
    }

    /// <summary>
    /// Alternates alpha 0.3 and 1 on consecutive frames three times, six frames in all, and ends
    /// fully opaque. Only alpha changes; the color read at the start keeps its RGB.
    /// </summary>
    IEnumerator FlickImage(Transform trans)
    {
        Color c = trans.GetComponent<Renderer> ().material.color;
        float timer = 0;
        while(timer < 3)
        {
            c.a = 0.3f;
            trans.GetComponent<Renderer> ().material.color = c;
            yield return null;
            timer += 1;
            c.a = 1f;
            trans.GetComponent<Renderer> ().material.color = c;
            yield return null;
        }
        timer = 0;
    }

    IEnumerator HighlightAnswer(Transform trans)
    {
        trans.GetComponent<Renderer> ().material.color = Color.green;
        // Green lasts 0.1 s, then the color is set to white rather than to its earlier value.
        yield return new WaitForSeconds (0.10f);
        trans.GetComponent<Renderer> ().material.color = Color.white;
    }
}
