/*
 * Runs one card of a memory-matching game: a click flips the card open or closed, and the
 * coroutine records the choice in concentrationManger's shared lists and counters. When two cards
 * are open, it compares their indexes. A match shrinks both cards and raises the correct score,
 * and a mismatch flips them back and raises the incorrect score. Clicks are accepted only while
 * concentrationManger.isClose is true, and three matches end the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class CheckShape : MonoBehaviour {
	int indexOfSelectedShape;
	public PRIDALINAnimationCurve animCurve;
	Vector3 endEuler;
	public bool isOpen;

	/// <summary>
	/// Static, so every card adds to the same two scores; each card's Start sets them back to zero.
	/// </summary>
	public static int correctScore, incorrectScore;
	int count;
	// Use this for initialization
	void Start () {
		endEuler = new Vector3 (0, 180, 0);
		correctScore = incorrectScore = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown()
	{
		if (concentrationManger.isClose) {
			
			SoundManager._Instance.ButtonClickSound ();
			// The card's index comes from its object name, so a pair is two cards with the same
			// numeric name.
			indexOfSelectedShape = int.Parse (transform.name);
			StartCoroutine (CheckShapes ());
		}
	}

	IEnumerator CheckShapes()
	{
		if (!isOpen) {
			// Opening turns the card to zero rotation; closing turns it back to endEuler, 180
			// degrees about Y.
			Animation2D.DoAnimate (this.transform, Vector3.zero, Animation2D.AnimationMode.LocalEulerAngles, false, 0, animCurve, 0.2f, Vector4.one);
			concentrationManger.counter++;
			concentrationManger.instance.selectedShapes.Add (indexOfSelectedShape);
			concentrationManger.instance.selectedObjects.Add (this.transform);
			isOpen = true;
		} else {
			Animation2D.DoAnimate (this.transform, endEuler, Animation2D.AnimationMode.LocalEulerAngles, false, 0, animCurve, 0.2f, Vector4.one);
			isOpen = false;
			concentrationManger.counter--;
			concentrationManger.instance.selectedShapes.Remove (indexOfSelectedShape);
			concentrationManger.instance.selectedObjects.Remove (this.transform);
		}
		// Colliders are turned off so no third card can be clicked while the pair is judged after
		// the 0.2 second flip.
		if (concentrationManger.counter == 2) {
			concentrationManger.instance.EnableDisableColliders (false);
			print (concentrationManger.counter);
			yield return new WaitForSeconds (0.2f);

			count = concentrationManger.instance.selectedShapes.Count;
			// Compares the last two recorded indexes: for example, selectedShapes [4, 4] is a
			// match and [4, 1] is not.
			if (concentrationManger.instance.selectedShapes [count - 1] == concentrationManger.instance.selectedShapes [count - 2]) {
				foreach (Transform t in concentrationManger.instance.selectedObjects) {
					Animation2D.DoAnimate (t, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.1f, Vector3.one);
				}
				yield return new WaitForSeconds (0.1f);
				concentrationManger.instance.selectedShapes.Clear ();	
				concentrationManger.instance.selectedObjects.Clear ();	
				correctScore++;
				SoundManager._Instance.PlayingFxSoundsWithForce (concentrationManger.instance.SFX_Correct);
				concentrationManger.instance.correctScore.text = correctScore.ToString ();
				concentrationManger.counterForMatchingShapes++;
				concentrationManger.instance.EnableDisableColliders (true);
			} else {
				concentrationManger.instance.EnableDisableColliders (false);
				foreach (Transform t1 in concentrationManger.instance.selectedObjects) {
					Animation2D.DoAnimate (t1, endEuler, Animation2D.AnimationMode.LocalEulerAngles, false, 0, animCurve, 0.1f, Vector4.one);
					// Each card's isOpen is cleared so its next click opens it again.
					t1.GetComponent<CheckShape> ().isOpen = false;
				}
				yield return new WaitForSeconds (0.1f);

				concentrationManger.instance.selectedShapes.Clear ();
				concentrationManger.instance.selectedObjects.Clear ();

				concentrationManger.instance.EnableDisableColliders (true);
				incorrectScore++;

				SoundManager._Instance.PlayingFxSoundsWithForce (concentrationManger.instance.SFX_Incorrect);
				VibrateDevice.DoVibrate ();
				concentrationManger.instance.incorrectScore.text = incorrectScore.ToString ();
			}

			// The open-card count is reset after both a match and a miss.
			concentrationManger.counter = 0;
			// The third match disables input, clears isClose so clicks are ignored, and asks the
			// manager to reset.
			if (concentrationManger.counterForMatchingShapes == 3) {
				concentrationManger.instance.EnableDisableColliders (false);
				concentrationManger.isClose = false;
				concentrationManger.instance.Reset ();
				concentrationManger.instance.setMemorizedButtonOnOff (false);
			}
		}
	}
}
