/*
 * Handles a tap on an answer tile in the equation game. After a short scale bounce it reads the
 * number on the tile, compares it with GenerateEquation.finalAns, and updates the matching tally
 * and its score text. A correct pick makes GenerateEquation build a new equation and flashes the
 * tile's first child green. A wrong pick vibrates the device and blinks that child. The scores are
 * static, so all tiles add to one pair of counters, and each tile's Start sets both back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class VerifyAnswer : MonoBehaviour 
{
    public static int correctScore;
    public static int incorrectScore;
    public PRIDALINAnimationCurve animCurve;

	void Start () 
    {
        VerifyAnswer.correctScore = VerifyAnswer.incorrectScore = 0;
	}
	
	void Update () 
    {
	
	}

    void OnMouseDown()
    {
        SoundManager._Instance.ButtonClickSound();
        
        // Scales the tile up to 1.2 over 0.2 seconds; the callback below waits the same 0.2
        // seconds, then snaps the scale back to one before checking.
        Animation2D.DoAnimate(transform, new Vector3(1.2f, 1.2f, 1.2f), Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.20f, Vector3.one);
        CallBackDelay.Instance.WaitAndCall(0.20f, () =>
        {
            transform.localScale = Vector3.one;
            string ans1 = gameObject.GetComponentInChildren<TextMesh>().text;
            // int.Parse throws if the child TextMesh text is not a whole number, and then no score
            // changes.
            int ans2 = int.Parse(ans1);
            if (ans2 == GenerateEquation.finalAns)
            {
                // The integer overload of Random.Range excludes its upper bound, so the new length
                // is 0 or 1.
                GenerateEquation.lengthOfEquation = UnityEngine.Random.Range(0, 2);
                GenerateEquation.instance.GenerateNoAndSign(GenerateEquation.lengthOfEquation);
                VerifyAnswer.correctScore++;
                SoundManager._Instance.PlayingFxSoundsWithForce(GenerateEquation.instance.SFX_Correct);
           		    StartCoroutine (HighlightAnswer (this.transform.GetChild (0)));
                GenerateEquation.instance.correctScoreMesh.text = VerifyAnswer.correctScore.ToString();
            }
            else
            {
                VerifyAnswer.incorrectScore++;
                GenerateEquation.instance.incorrectScoreMesh.text = VerifyAnswer.incorrectScore.ToString();
                SoundManager._Instance.PlayingFxSoundsWithForce(GenerateEquation.instance.SFX_Incorrect);
                VibrateDevice.DoVibrate();
				StartCoroutine (FlickImage (this.transform.GetChild (0)));
            }
        });
    }
    /// <summary>
    /// Does the same check as the OnMouseDown callback but plays no sound and shows no highlight or
    /// blink; it logs the outcome instead.
    /// </summary>
    void CheckAnswer()
    {
        transform.localScale = Vector3.one;
        string ans1 = gameObject.GetComponentInChildren<TextMesh>().text;

        int ans2 = int.Parse(ans1);

        if(ans2 == GenerateEquation.finalAns)
        {
            GenerateEquation.lengthOfEquation = UnityEngine.Random.Range(0,2);
            GenerateEquation.instance.GenerateNoAndSign(GenerateEquation.lengthOfEquation);
            VerifyAnswer.correctScore ++;
            Debug.Log("Correct");
            GenerateEquation.instance.correctScoreMesh.text = VerifyAnswer.correctScore.ToString();
        }
        else
        {
            VerifyAnswer.incorrectScore++;
            Debug.Log("Incorrect");
            GenerateEquation.instance.incorrectScoreMesh.text = VerifyAnswer.incorrectScore.ToString();
            VibrateDevice.DoVibrate();
        }
    }

    /// <summary>
    /// Each pass shows alpha 0.3 for one frame, then 1 for one frame, and adds one to timer. The
    /// tile therefore blinks three times over six frames and ends fully opaque.
    /// </summary>
    IEnumerator FlickImage(Transform trans)
	{
		// c is a struct copy, so changing it takes effect only when it is written back to the
		// material.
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

	/// <summary>
	/// Shows green for 0.1 seconds, then sets white rather than the colour the tile had before.
	/// </summary>
	IEnumerator HighlightAnswer(Transform trans)
	{
		trans.GetComponent<Renderer> ().material.color = Color.green;
		yield return new WaitForSeconds (0.10f);
		trans.GetComponent<Renderer> ().material.color = Color.white;
	}
}
