/*
 * Handles a tap on one tile of a pair-matching round. The tile disables its own collider, plays a
 * 0.2 s scale pulse, then adds itself to MatchingManager's shared selection and counts whether its
 * label equals the round's common digit or letter. Every second tap judges the pair. Two matches
 * add a correct point, flash both tiles green and build a new round in a randomly chosen digit or
 * letter mode. Otherwise an incorrect point is added, all colliders are re-enabled and both tiles
 * flicker.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class CheckNoPair : MonoBehaviour {
	/// <summary>
	/// These are shared by every tile, and each tile's Start sets both back to 0.
	/// </summary>
	public static int correctScore;
	public static int incorrectScore;
	private BoxCollider thisCollider;
	public PRIDALINAnimationCurve animCurve;
	private Vector3 buttonStartScale;
	private Vector3 buttonEndScale;

	private Material thisMat;

	void Start () {
		thisMat = GetComponent<Renderer>().material;
		correctScore = incorrectScore = 0;
		thisCollider = GetComponent<BoxCollider>();

		buttonStartScale = new Vector3(1.8f,1.8f,1.8f);
		buttonEndScale = new Vector3(2f, 2f, 2f);
	}

	void Update () {
		
	}

	void OnMouseDown(){
		// Disabling the collider first keeps the same tile from being counted twice in one pair;
		// after a wrong pair, EnableAllCollider turns it back on.
		thisCollider.enabled = false;
		SoundManager._Instance.ButtonClickSound ();
		Animation2D.DoAnimate (transform, buttonEndScale, Animation2D.AnimationMode.LocalScale, false, 0f, animCurve, 0.2f, Vector3.one);
		// The callback waits for the 0.2 s pulse to finish, snaps the scale back to 1.8 and only
		// then judges the tap.
		CallBackDelay.Instance.WaitAndCall (0.2f, () => {
			transform.localScale = buttonStartScale;
			CheckScore();
		});
	}

	void CheckScore(){
		print(transform.localScale);
		MatchingManager.counter++;
		thisMat.color = Color.blue;
		MatchingManager.instance.selectedObject.Add(transform);
		if(MatchingManager.randomForDigitOrAlphabet == 0){
			string no = gameObject.GetComponentInChildren<TextMesh>().text;
			// int.Parse throws on a label that is not a whole number, so digit mode needs numeric
			// tile text.
			int j = int.Parse(no);
			if(j == MatchingManager.commonDigit){
				MatchingManager.counterForCorrectPair++;
			}
		}else{
			string k = gameObject.GetComponentInChildren<TextMesh>().text;
			if(k == MatchingManager.commonAlphabet){
				MatchingManager.counterForCorrectPair++;
			}
		}
		// counterForCorrectPair counts matches among the two picks, so 2 means both labels equal
		// the common value. For example, picks 7 and 7 with commonDigit 7 score, while 7 and 4 do
		// not.
		if(MatchingManager.counter == 2){
			MatchingManager.counter = 0;
			MatchingManager.instance.ResetColor();
			if(MatchingManager.counterForCorrectPair == 2){
				correctScore++;
				SoundManager._Instance.PlayingFxSoundsWithForce(MatchingManager.instance.SFX_Correct);
				MatchingManager.instance.correctScoreMesh.text = correctScore.ToString();
				StartCoroutine (HighlightAnswer(MatchingManager.instance.selectedObject[0]));
				StartCoroutine(HighlightAnswer(MatchingManager.instance.selectedObject[1]));
				MatchingManager.instance.selectedObject.Clear();
				// Random.Range with int bounds excludes the upper bound, so the next mode is 0
				// (digits) or 1 (letters).
				MatchingManager.randomForDigitOrAlphabet = Random.Range(0, 2);
				if(MatchingManager.randomForDigitOrAlphabet == 0){
					MatchingManager.instance.GenratePairAndOtherDigit();
				}else{
					MatchingManager.instance.GenreatePairAndAlphabets();
				}
				MatchingManager.counterForCorrectPair = 0;
			}else{
				incorrectScore++;
				SoundManager._Instance.PlayingFxSoundsWithForce(MatchingManager.instance.SFX_Incorrect);
				VibrateDevice.DoVibrate();
				MatchingManager.instance.incorrectScoreMesh.text = incorrectScore.ToString();
				MatchingManager.counterForCorrectPair = 0;
				MatchingManager.instance.EnableAllCollider();
				StartCoroutine(FlickImage(MatchingManager.instance.selectedObject[0]));
				StartCoroutine(FlickImage(MatchingManager.instance.selectedObject[1]));
				MatchingManager.instance.selectedObject.Clear();
			}
		}
		
	}

	/// <summary>
	/// Runs three cycles, each dimming alpha to 0.3 for one frame and restoring it on the next, so
	/// the tile blinks over six frames.
	/// </summary>
	IEnumerator FlickImage(Transform trans){
		Color c = trans.GetComponent<Renderer>().material.color;
		float timer = 0;
		while(timer<3){
			c.a = 0.3f;
			trans.GetComponent<Renderer>().material.color = c;
			yield return null;
			timer++;
			c.a = 1f;
			trans.GetComponent<Renderer>().material.color = c;
			yield return null;
		}
		timer = 0;
	}

	IEnumerator HighlightAnswer(Transform trans){
		trans.GetComponent<Renderer>().material.color = Color.green;
		yield return new WaitForSeconds(0.1f);
		trans.GetComponent<Renderer>().material.color = Color.white;
	}
}
