/*
 * Handles a click on an answer option in the addition game by comparing the option's text with the
 * total held by the TouchTheNumAddition instance. A right answer hides and detaches every hint
 * box, resets the layout state, updates the right count and calls GenQuads for a new round. A
 * wrong answer updates the wrong count, fills the hint boxes with RandAsLenSort values, spreads
 * them under WrongHintAns and recentres that parent in a coroutine. xpos and j are static, so all
 * option instances share them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;
public class TouchTheNoAddClickOption : MonoBehaviour 
{
	Camera cam;
	int rightAns = 0;
	int wrongAns = 0;
	static float xpos = -.5f;
	int length;
	static int j;
	static bool isWrong = false;
	Vector3 temp;
	Vector3 temp1;
	void Start()
	{
		cam = TouchTheNumAddition.instance.cam;
	}
	
	void OnMouseDown()
	{
		temp = cam.WorldToViewportPoint(TouchTheNumAddition.instance.HintBox[0].transform.localPosition) ;
		temp1 = cam.ViewportToWorldPoint(temp) ;
		length = TouchTheNumAddition.instance.length;
		if (gameObject.transform.GetChild(0).GetComponentInChildren<TextMesh> ().text.Equals(TouchTheNumAddition.instance.total.ToString())) {
			for (var i = 0; i < length; i++) {
				TouchTheNumAddition.instance.HintBox[i].SetActive (false);
				TouchTheNumAddition.instance.HintBox [i].transform.parent = null;
				TouchTheNumAddition.instance.HintBox [i].transform.localPosition = new Vector3 (0, 2.74f, -0.3f);
			}
			// Only a right answer resets j, so the next round's first wrong answer lays the boxes
			// out again.
			j = 0;
			xpos = -0.5f;
			TouchTheNumAddition.instance.RightAns++;
			SoundManager._Instance.PlayingFxSoundsWithForce(TouchTheNumAddition.instance.correctAns);
			TouchTheNumAddition.instance.RightAnsText.text = TouchTheNumAddition.instance.RightAns+"";
			TouchTheNumAddition.instance.GenQuads ();
		} else {
			xpos = -0.5f;
			TouchTheNumAddition.instance.WrongAns++;		

			VibrateDevice.DoVibrate ();
			SoundManager._Instance.PlayingFxSoundsWithForce(TouchTheNumAddition.instance.incorrectAns);
			TouchTheNumAddition.instance.WrongAnsText.text = TouchTheNumAddition.instance.WrongAns +"";
			for (var i = 0; i < length; i++) {
				TouchTheNumAddition.instance.HintBox[i].SetActive (true);
				TouchTheNumAddition.instance.HintBox[i].transform.GetChild(0).GetComponent<TextMesh>().text =TouchTheNumAddition.instance.RandAsLenSort[i] +"";
				// The boxes are shifted only while j is below length, which is on the first wrong
				// answer of a round; with length 3 they move by -0.5, 0 and 0.5.
				if (j < length) {
					TouchTheNumAddition.instance.HintBox [i].transform.localPosition += new Vector3 (xpos, 0, 0);
					xpos += 0.5f;
				}
				TouchTheNumAddition.instance.HintBox [i].transform.parent = TouchTheNumAddition.instance.WrongHintAns.transform;
				
				j++;
			}
			StartCoroutine (Center ());
		}
	}
	/// <summary>
	/// Centres WrongHintAns on its children after a short delay, then sets it back to a fixed local
	/// position.
	/// </summary>
	IEnumerator Center(){
		yield return new WaitForSeconds (0.02f);
		TransformExtension.CenterOnChildren (TouchTheNumAddition.instance.WrongHintAns.transform);
		yield return new WaitForSeconds (0.02f);
		TouchTheNumAddition.instance.WrongHintAns.transform.localPosition = new Vector3 (0, 2.5f, 0);
	}
	
	IEnumerator Incorrect()
	{
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.02f);
			GetComponent<BoxCollider> ().enabled = false;
			GetComponent<Renderer> ().material.color -= new Color (0, 0, 0, 1);
			transform.GetChild (0).GetComponent<TextMesh> ().color -= new Color (0, 0, 0, 1);
			yield return new WaitForSeconds (0.02f);
			
			GetComponent<Renderer> ().material.color += new Color (0, 0, 0, 1);
			transform.GetChild (0).GetComponent<TextMesh> ().color += new Color (0, 0, 0, 1);
		}
		GetComponent<BoxCollider> ().enabled = true;
	}

}
