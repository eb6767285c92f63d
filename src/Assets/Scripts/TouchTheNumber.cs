/*
 * Runs a timed counting game. Each round GenrateQuads pops in quads labelled 1..length one by one,
 * all red or all blue at random, and QuadClicked accepts taps only in RandomNos order. Blue rounds
 * are tapped counting up, while in red rounds the order is reversed so they are tapped counting
 * down. A finished round starts the next one at once, and every eighth round adds a quad.
 * TimerUpdate counts down once per second and calls EndLevel at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;
using DG.Tweening;

public class TouchTheNumber : MonoBehaviour
{

	public List<GameObject> Quads;
	public int[] RandomNos;
	public int DifficultyLevel;
	public int Round;
	public int length;
	public int Counter;

	public Material Blue;
	public Material Grey;
	public Material Red;
	public Color yellow;
	public bool ISUNFOLLOW;

	public int WrongAns;
	public int RightAns;
	public TextMesh WrongAnsText;
	public TextMesh RightAnsText;

	public AudioClip correctAns;
	public AudioClip incorrectAns;
	public AudioClip playbtn;
	public AudioClip Popup;

	public GameObject TimesUPScreen;
	public GameObject GameCompleteScreen;

	public GameObject setting;
	public Transform TimeUpText;

	// timer
	public TextMesh TimerText;
	[HideInInspector] Vector3 TimetextScale;
	public int TimerVal;
	public int GameTime;
	// timer

	public GameObject HowToPlay;
	public GameObject PlayArea;

	public TextMesh followHelptext;
	public TextMesh UnfollowHelptext;

	public TextMesh GameNamefollow;
	public TextMesh GameNameUnfollow;
	public GameObject GameTexture;

	public Texture2D FollowTex;
	public Texture2D UnFollowTex;

	public GameObject TransparentBg;

	public GameObject ScoreBoard;

    /// <summary>
    /// Running label values used while labelling: noAscen counts up as quads appear, and noDescen
    /// counts down in red rounds.
    /// </summary>
    public int noAscen;
    public int noDescen;


    void Start ()
	{
		levelManager.LastLevelLoaded= Application.loadedLevel;
        setting.SetActive(false);
		TimetextScale = TimerText.transform.localScale;

		for (int i = 0; i < Quads.Count; i++) {
			Quads [i].transform.localScale = Vector3.zero;
		}

	}


	void Update ()
	{
		if (InputX.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}



	/// <summary>
	/// Makes the timer pulse start once below 10; EndLevel resets it.
	/// </summary>
	private bool timertextAnimating = false;



	/// <summary>
	/// Prints two digits, so 7 shows as "00:07". At zero it cancels itself and starts EndLevel.
	/// </summary>
	void TimerUpdate ()
	{
		TimerVal--;
		if (TimerVal >= 10) {
			TimerText.text = "00:" + TimerVal;
		} else {

			if (!timertextAnimating) {

				Animation2D.DoAnimate (TimerText.transform,
					TimetextScale * 1.2f, Animation2D.AnimationMode.LocalScale, 
					true, 0, new PRIDALINAnimationCurve (), 0.5f);
				timertextAnimating = true;
			}

			TimerText.text = "00:0" + TimerVal;
		}

		if (TimerVal == 0) {
			InputX.enabled = false;
			CancelInvoke ("TimerUpdate");
			StartCoroutine ("EndLevel");
			StopCoroutine ("GenrateQuads");

		}


	}



	IEnumerator GenrateQuads ()
	{
		// Shrinks the previous round's quads using the old length and RandomNos before new values
		// are drawn.
		for (int i = 0; i < length; i++) {
			Quads [RandomNos [i]].transform.localScale = Vector3.zero;
		}
		InputX.enabled = false;

		yield return new WaitForSeconds (0.1f);
		length = 3 + DifficultyLevel;

		RandomNos = Unique.UniqeRandomArray (length, 1, 10);

		Round++;
		for (int i = 0; i < RandomNos.Length; i++) {
			Debug.Log(RandomNos[i]);
		}

		// Eight rounds raise DifficultyLevel, which lengthens only the following rounds, since
		// length is already set.
		if (Round == 8) {
			DifficultyLevel++;
			Round = 0;
		}

        // Random.Range(0, 5) yields 0..4, so no is 1 only for 1 and 3, which makes a red round two
        // times in five.
        int no = Random.Range (0, 5) % 2;

        if (no == 1) {
			ISUNFOLLOW = true;
		} else {
			ISUNFOLLOW = false;
		}

        noAscen = 1;
		Counter = 0;

		// Both shared materials are set back to full opacity before they are assigned.
		Color Rc = Red.color;
		Color Yc = Blue.color;
		Rc.a = 1;
		Yc.a = 1;
		Red.color = Rc;
		Blue.color = Yc;

		// Quads appear 0.2 s apart, labelled 1, 2, 3 and so on in RandomNos order, and input stays
		// off until all are shown.
		for (int i = 0; i < length; i++) {
			if (ISUNFOLLOW) {
				Quads [RandomNos [i]].GetComponent<Renderer>().material = Red;
                
			} else {
                Quads [RandomNos [i]].GetComponent<Renderer>().material = Blue;

			}
            Quads [RandomNos [i]].GetComponentInChildren<TextMesh> ().text = noAscen + "";


            noAscen++;
			Quads [RandomNos [i]].transform.DOScale (Vector3.one, 0.2f);
			yield return new WaitForSeconds (0.2f);
		}

		InputX.enabled = true;

		// Reversing RandomNos makes the tap order run from the highest label down, and relabelling
		// gives each quad the same value. For example, with {4,8,1}, quad 4 shows 1, quad 8 shows
		// 2 and quad 1 shows 3. After reversal the taps go 1, 8, 4, reading 3, 2, 1.
		if (ISUNFOLLOW) {
            noDescen = RandomNos.Length;
            System.Array.Reverse(RandomNos);
        for (int i = 0; i < RandomNos.Length; i++) {
                Debug.Log (RandomNos [i]);
                Quads [RandomNos [i]].GetComponentInChildren<TextMesh> ().text = noDescen + "";
                noDescen--;
        }
		}

	}


	/// <summary>
	/// A match with RandomNos[Counter] shrinks the quad and advances Counter, and after the last
	/// match the next round starts. Other taps count as wrong and leave Counter unchanged.
	/// </summary>
	public void QuadClicked (int index)
	{
		if (index == RandomNos [Counter]) {
			Quads [index].transform.DOScale (Vector3.zero, 0.3f);
			Counter++;
			RightAns++;
			SoundManager._Instance.PlayingFxSoundsWithForce(correctAns);
			RightAnsText.text = RightAns + "";
			if (Counter >= length) {
				Debug.Log ("Complate");
				StartCoroutine ("GenrateQuads");
			}
		} else {
            VibrateDevice.DoVibrate();
            WrongAns++;
            SoundManager._Instance.PlayingFxSoundsWithForce(incorrectAns);
            WrongAnsText.text = WrongAns + "";
		}
	}

	/// <summary>
	/// Blinks the quad six times by toggling the alpha of its material and label every 0.02 s.
	/// </summary>
	IEnumerator IncorrectEffect (int index)
	{
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.02f);
			Quads [index].GetComponent<Renderer>().material.color -= new Color (0, 0, 0, 1);
			Quads [index].GetComponentInChildren<TextMesh> ().color -= new Color (0, 0, 0, 1);
			yield return new WaitForSeconds (0.02f);
			Quads [index].GetComponent<Renderer>().material.color += new Color (0, 0, 0, 1);
			Quads [index].GetComponentInChildren<TextMesh> ().color += new Color (0, 0, 0, 1);

		}
	}





	/// <summary>
	/// The panel slides out over 0.3 s, the background turns off at 0.35 s, and TimerUpdate first
	/// runs a second later.
	/// </summary>
	public void StartGame ()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce (playbtn);
		SoundManager._Instance.PlayVocalForceWithForce (Popup);

		TimerVal = GameTime;
		TimerText.text = "00:" + TimerVal;
		ScoreBoard.SetActive (true);
		TimerText.GetComponent <Renderer>().enabled = true;
		Animation2D.DoAnimate (HowToPlay.transform, 
			new Vector3 (0, 10f, -0.24f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve (), 0.3f);
		ActiveDeactiveAfter (TransparentBg, 0.35f, false);
		InvokeRepeating ("TimerUpdate", 1, 1);
		PlayArea.SetActive (true);
		setting.SetActive (true);
		StartCoroutine ("GenrateQuads");
	}

	/// <summary>
	/// Clears labels, scores and difficulty and brings the how-to-play panel back to y 0 without
	/// starting a round.
	/// </summary>
	public void RetryGame ()
	{
		SoundManager._Instance.ButtonClickSound ();
        noAscen = noDescen = 0;
		Round = WrongAns = DifficultyLevel = RightAns = 0;
		RightAnsText.text = RightAns + "";
		WrongAnsText.text = WrongAns + "";
		TimeUp_Over.Instance.HideComplateScreen ();
		TransparentBg.SetActive (true);

		Animation2D.DoAnimate (HowToPlay.transform, 
			new Vector3 (0, 0, -0.24f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve (), 0.3f);

	}

	public void NextGame ()
	{
		SoundManager._Instance.ButtonClickSound ();
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	public void LevelScreen ()
	{
        
    }

	/// <summary>
	/// Undoes the timer pulse, hides the score board and quads, and shows the result screen. The
	/// zero-second wait resumes no earlier than the next frame, and only then is the play area
	/// hidden.
	/// </summary>
	IEnumerator EndLevel ()
	{
        noAscen = noDescen = 0;
        Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		TimerText.transform.localScale = TimetextScale;
		timertextAnimating = false;
		TimerText.GetComponent <Renderer>().enabled = false;
		ScoreBoard.SetActive (false);

		for (int i = 0; i < length; i++) {
			Quads [RandomNos [i]].transform.localScale = Vector3.zero;
		}
		StopCoroutine ("GenrateQuads");
		setting.SetActive (false);
		string title = "Touch The Number";

		TimeUp_Over.Instance.ShowComplateScreen (RightAns, WrongAns, title.TranslateIfAvailable());

        yield return new WaitForSeconds (0f);

		PlayArea.SetActive (false);
	}

	void ActiveDeactiveAfter (GameObject g, float t, bool b)
	{
		StartCoroutine (ActDactAfterWait (g, t, b));
	}

	/// <summary>
	/// Sets g active to b after t seconds.
	/// </summary>
	IEnumerator ActDactAfterWait (GameObject g, float t, bool b)
	{
		yield return new WaitForSeconds (t);
		g.SetActive (b);
	}
}
