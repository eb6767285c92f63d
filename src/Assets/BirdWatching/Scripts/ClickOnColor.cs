/*
 * Scores clicks in a color-matching round: a clicked object whose name matches BirdWatching's
 * target color counts as correct and triggers a new round after a short delay, otherwise it counts
 * a miss and blinks. Static counters are shared by every instance.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ClickOnColor : MonoBehaviour 
{
	public static int correct;
	public static int incorrect;

	public static int maxno;

	void Start () 
	{
		maxno = 10;	 
	}
	void OnMouseDown () 
	{

		string s = gameObject.name;
		if(s.Equals(BirdWatching.instance.c[BirdWatching.instance.maxcolor].ToString())){
			correct++;
			SoundManager._Instance.PlayingFxSoundsWithForce(BirdWatching.instance.rightSound);
			BirdWatching.instance.corscoretxt.text = correct+"";
			BirdWatching.instance.ScaleOut();
			// Past maxno correct answers (the eleventh onward), rounds use three colors instead of
			// two.
			if(correct>maxno)
			{
				StartCoroutine("GenThreeAfterScale");
			}
			else
			{
				StartCoroutine ("GenTwoAfterScale");
			}
		}
		else
		{
			incorrect++;
			SoundManager._Instance.PlayingFxSoundsWithForce(BirdWatching.instance.wrongSound);
			BirdWatching.instance.incorscoretxt.text = incorrect+"";
			VibrateDevice.DoVibrate();
			
			StartCoroutine("Incorrect");
		}



	}

	IEnumerator GenTwoAfterScale ()
	{
		// Waits 0.3 s after ScaleOut before new colors are generated.
		yield return new WaitForSeconds(0.3f);
		BirdWatching.instance.GenTwoRndColor();
	}

	IEnumerator GenThreeAfterScale ()
	{
		yield return new WaitForSeconds(0.3f);
		BirdWatching.instance.GenThreeRndColor();
	}

	
	IEnumerator Incorrect()
	{
		int par=0;
		while(par < 6)
		{	
			yield return new WaitForSeconds (0.02f);
			// Alpha drops by 1 and is restored; six cycles of 0.04 s give a blink of about 0.24 s.
			gameObject.GetComponent<Renderer>().material.color -=new Color(0f,0f,0f,1f);
			yield return new WaitForSeconds(0.02f);
			gameObject.GetComponent<Renderer>().material.color +=new Color(0f,0f,0f,1f);
			par++;
		}

	}
}
