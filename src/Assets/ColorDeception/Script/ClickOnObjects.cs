/*
 * Judges a tap on a ColorDeception tile from the tapped object's name and the instance's j. It
 * updates the static scores and their labels, then either flashes the tile or schedules the next
 * round. ColorDeception reads these static scores when its timer ends.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class ClickOnObjects : MonoBehaviour 
{
	public static int correctscore;
	public static int incorrectscore;

	void OnMouseDown () 
	{
		string colorName = gameObject.name;
		
		if (ColorDeception.instance._isThree == false) {

			// With two tiles, j 0 makes "Quad" the wrong tap and j 1 makes "Quad 1" wrong; any
			// other name scores.
			if (((colorName.Equals ("Quad") && ColorDeception.instance.j == 0) 
			     || (colorName.Equals ("Quad 1") && ColorDeception.instance.j == 1) 
			     || (colorName.Equals ("Quad 2") && ColorDeception.instance.j == 2))) {
				
				Debug.Log("J"+ColorDeception.instance.j);

				incorrectscore++;
				SoundManager._Instance.PlayingFxSoundsWithForce (ColorDeception.instance.wrongSound);
				ColorDeception.instance.incorscoretxt.text = incorrectscore + "";
				
				VibrateDevice.DoVibrate();
				
				StartCoroutine ("Incorrect");
				
			} else {
				// This is checked before the increment, so the eleventh correct tap switches to
				// three tiles and grows _down.
				if(correctscore == 10)
				{
					ColorDeception.instance._isThree = true;
					Animation2D.DoAnimate(ColorDeception.instance._down.transform, new Vector3(1.91f,1.91f,1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, ColorDeception.instance.animcurve, 0.5f, Vector3.one);
				}
				correctscore++;
				
				SoundManager._Instance.PlayingFxSoundsWithForce (ColorDeception.instance.correctSound);
				ColorDeception.instance.corscoretxt.text = correctscore + "";
				
				StartCoroutine ("RandomNoGenTimeDiff");
				ColorDeception.instance.ScaleOut ();
			}
		} else {

			// With three tiles only one name scores for each j: "Quad 2" for 0 and 2, and "Quad"
			// for 1. Every pairing listed here counts as wrong.
			if (((colorName.Equals ("Quad") && ColorDeception.instance.j == 0) 
			     || (colorName.Equals ("Quad 1") && ColorDeception.instance.j == 0)  || (colorName.Equals ("Quad 1") && ColorDeception.instance.j == 1)
			     || (colorName.Equals ("Quad 2") && ColorDeception.instance.j == 1) || (colorName.Equals ("Quad 1") && ColorDeception.instance.j == 2) || (colorName.Equals ("Quad") && ColorDeception.instance.j == 2))) {
				
				incorrectscore++;
				SoundManager._Instance.PlayingFxSoundsWithForce (ColorDeception.instance.wrongSound);
				ColorDeception.instance.incorscoretxt.text = incorrectscore + "";
				
				VibrateDevice.DoVibrate();
				
				StartCoroutine ("Incorrect");
				
			} else {
				if(correctscore == 10)
				{
					ColorDeception.instance._isThree = true;
					Animation2D.DoAnimate(ColorDeception.instance._down.transform, new Vector3(1.91f,1.91f,1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, ColorDeception.instance.animcurve, 0.5f, Vector3.one);
				}
				correctscore++;
				
				SoundManager._Instance.PlayingFxSoundsWithForce (ColorDeception.instance.correctSound);
				ColorDeception.instance.corscoretxt.text = correctscore + "";

				StartCoroutine ("RandomNoGenTimeDiff");
				ColorDeception.instance.ScaleOut ();
			}
		}


	}
	
	IEnumerator RandomNoGenTimeDiff()
	{
		// Waits 0.5 s, while ScaleOut has the tiles shrunk, then fills the next round in the mode
		// _isThree now selects.
		yield return new WaitForSeconds (0.5f);
		
		if (ColorDeception.instance._isThree == false) {
			ColorDeception.instance.RandomNoGen ();
		} else {
			ColorDeception.instance.RandomNoGenX ();	
		}

	}

	IEnumerator Incorrect()
	{
		int par=0;
		// Six blinks: alpha drops by 1 and is restored 0.02 s later, about 0.24 s in all.
		while(par < 6)
		{	
			yield return new WaitForSeconds (0.02f);
			gameObject.GetComponent<Renderer>().material.color -=new Color(0f,0f,0f,1f);
			yield return new WaitForSeconds(0.02f);
			gameObject.GetComponent<Renderer>().material.color +=new Color(0f,0f,0f,1f);
			par++;
		}
		
	}
}
