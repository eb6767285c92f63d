/*
 * Runs a timed addition game. StartGame starts TimerUpdate once per second and starts the
 * GenrateQuads coroutine, which shows numbered quads and fills the answer options around their
 * sum. QuadClicked accepts taps only in RandomNos order, which is ascending label order. After the
 * last tap the answer options appear, and GenQuads begins the next round. Round and
 * DifficultyLevel carry over between rounds and set the quad count until EndLevel runs at zero
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;
using DG.Tweening;

public class TouchTheNumAddition : MonoBehaviour
{

	public Camera cam;
	public List<GameObject> Quads;
	public GameObject[] HintBox;
	public GameObject[] AnsOptionChild;
	/// <summary>
	/// Each value from Unique.UniqeRandomArray serves both as an index into Quads and as an addend
	/// of total.
	/// </summary>
	public int[] RandomNos;
	/// <summary>
	/// Holds the same values as RandomNos, sorted ascending; slot i is the label shown on quad
	/// RandomNos[i].
	/// </summary>
	public int[] RandAsLenSort;
	public int DifficultyLevel;
	public int Round;
	public int length;
	/// <summary>
	/// Index into RandomNos of the quad that must be tapped next; reset to 0 each round.
	/// </summary>
	public int Counter;
	public int total;

	public Material Blue;
	public Material Grey;
	public Material Red;
	public Color yellow;
	public bool ISUNFOLLOW;

	public int WrongAns;
	public int RightAns;
	public TextMesh WrongAnsText;
	public TextMesh RightAnsText;

	public TextMesh[] Answertxt;


	public GameObject TimesUPScreen;
	public GameObject GameCompleteScreen;

	public GameObject AnsOption;
	public GameObject WrongHintAns;
	public GameObject setting;

	public GameObject nextbtn;
	public AudioClip correctAns;
	public AudioClip incorrectAns;
	public AudioClip playbtn;
	public Transform TimeUpText;
	// timer
	public TextMesh TimerText;
	/// <summary>
	/// Captured in Start so EndLevel can undo the timer's pulse scaling.
	/// </summary>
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
	/// <summary>
	/// Static handle to this component, assigned in Start.
	/// </summary>
	public static TouchTheNumAddition instance;

	public GameObject TransparentBg;

	public GameObject ScoreBoard;




	/// <summary>
	/// Every quad starts at scale zero and every hint box starts hidden until a round lays them
	/// out.
	/// </summary>
	void Start ()
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		instance = this;
		nextbtn.SetActive (false);
		setting.SetActive (false);
		AnsOption.SetActive (false);
		total = 0;

		TimetextScale = TimerText.transform.localScale;

		for (int i = 0; i < Quads.Count; i++) {
			Quads [i].transform.localScale = Vector3.zero;
		}

		for (int i = 0; i < HintBox.Length; i++) {
			HintBox [i].SetActive (false);
		}

	}


	/// <summary>
	/// Escape loads the scene whose build index is one lower.
	/// </summary>
	void Update ()
	{
		if (InputX.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}






	/// <summary>
	/// Makes the pulse animation start only once when the timer drops below 10; EndLevel clears it.
	/// </summary>
	private bool timertextAnimating = false;



	/// <summary>
	/// Values of 10 or more print as "00:" plus the value, and lower values get a padding zero, so
	/// 7 becomes "00:07".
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

		// At zero, input and the answer options are shut off, the repeating call is cancelled, and
		// EndLevel performs the teardown.
		if (TimerVal == 0) {

			InputX.enabled = false;
			AnsOption.SetActive (false);
			CancelInvoke ("TimerUpdate");
			StartCoroutine ("EndLevel");
			StopCoroutine ("GenrateQuads");
            AnsOption.SetActive(false);

        }


	}



	IEnumerator GenrateQuads ()
	{
		InputX.enabled = false;



		yield return new WaitForSeconds (0.1f);
		length = 3 + DifficultyLevel;

		RandAsLenSort = new int[length];
		RandomNos = Unique.UniqeRandomArray (length, 1, 10);

		// On the eighth round DifficultyLevel rises and Round returns to 0. Because length was
		// already set above, the extra quad appears only from the following round.
		Round++;

		if (Round == 8) {
			DifficultyLevel++;
			Round = 0;
		}





		total = 0;
		Counter = 0;
		for (int i = 0; i < length; i++) {
			RandAsLenSort [i] = RandomNos [i];
			total += RandAsLenSort [i];
		}

		GenAnswer (total);


	


		// Only RandAsLenSort is sorted, so the k-th quad in RandomNos gets the k-th smallest
		// value. For example, with RandomNos {7,2,5}, quad 7 shows 2, quad 2 shows 5 and quad 5
		// shows 7, so the required tap order 7, 2, 5 reads 2, 5, 7, and total is 14.
		System.Array.Sort (RandAsLenSort);
		for (int i = 0; i < length; i++) {
			Quads [RandomNos [i]].GetComponent<Renderer>().material = Blue;
			Quads [RandomNos [i]].GetComponentInChildren<TextMesh> ().text = RandAsLenSort [i] + "";
			Quads [RandomNos [i]].GetComponent<BoxCollider> ().enabled = true;
			Quads [RandomNos [i]].transform.DOScale (Vector3.one, 0.2f);
		}

		 



		InputX.enabled = true;

	}

	/// <summary>
	/// A match with RandomNos[Counter] shrinks the quad, disables its collider and advances
	/// Counter. Any other tap counts as wrong and leaves Counter unchanged.
	/// </summary>
	public void QuadClicked (int index)
	{
		if (index == RandomNos [Counter]) {
			Quads [index].transform.DOScale (Vector3.zero, 0.3f);
			Quads [index].GetComponent<BoxCollider> ().enabled = false;
			Counter++;
			RightAns++;
			SoundManager._Instance.PlayingFxSoundsWithForce(correctAns);
			RightAnsText.text = RightAns + "";
			if (Counter >= length) {
				Debug.Log ("Complate");
				AnsOption.SetActive(true);
			}
		} else {
			VibrateDevice.DoVibrate();
            SoundManager._Instance.PlayingFxSoundsWithForce(incorrectAns);
            WrongAns++;
			WrongAnsText.text = WrongAns + "";
		}
	}

	/// <summary>
	/// Blinks a quad six times by dropping and then restoring the alpha of its material and label,
	/// 0.02 s for each half, with the collider off during each blink.
	/// </summary>
	IEnumerator IncorrectEffect (int index)
	{
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.02f);
			Quads [index].GetComponent<BoxCollider> ().enabled = false;
			Quads [index].GetComponent<Renderer>().material.color -= new Color (0, 0, 0, 1);
            Quads [index].GetComponentInChildren<TextMesh> ().color -= new Color (0, 0, 0, 1);
			yield return new WaitForSeconds (0.02f);
			Quads [index].GetComponent<Renderer>().material.color += new Color (0, 0, 0, 1);
            Quads [index].GetComponentInChildren<TextMesh> ().color += new Color (0, 0, 0, 1);

        }
        Quads [index].GetComponent<BoxCollider> ().enabled = true;
	}

	/// <summary>
	/// The how-to-play panel slides to y 10 over 0.3 s, and the transparent background turns off at
	/// 0.35 s, just after the slide. TimerUpdate first runs one second later.
	/// </summary>
	public void StartGame ()
	{

		SoundManager._Instance.PlayingFxSoundsWithForce(playbtn);
		SoundManager._Instance.Extra_AudioSource.Play();
		setting.SetActive (true);
		TimerVal = GameTime;
		TimerText.text = "00:" + TimerVal;
		ScoreBoard.SetActive (true);
		TimerText.GetComponent <Renderer>().enabled = true;
		Animation2D.DoAnimate (HowToPlay.transform, 
			new Vector3 (0, 10f, -0.24f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve (), 0.3f);
		ActiveDeactiveAfter (TransparentBg, 0.35f, false);
		InvokeRepeating ("TimerUpdate", 1, 1);
		PlayArea.SetActive (true);
		StartCoroutine ("GenrateQuads");
	}

	/// <summary>
	/// Zeroes the scores and difficulty and slides the how-to-play panel back to y 0; this method
	/// does not start a round itself.
	/// </summary>
	public void RetryGame ()
	{
		SoundManager._Instance.ButtonClickSound ();
		Round = WrongAns = DifficultyLevel = RightAns = 0;
        RightAnsText.text = RightAns + "";
		WrongAnsText.text = WrongAns + "";
		TimeUp_Over.Instance.HideComplateScreen ();
		TransparentBg.SetActive (true);
		for (int i = 0; i < HintBox.Length; i++) {
			HintBox [i].SetActive (false);
		}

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
	/// Hides the quads, resets the timer's scale and pulse flag, and shows the result screen with
	/// both counts; the play area and settings go off a second later.
	/// </summary>
	IEnumerator EndLevel ()
	{

		StopCoroutine ("GenrateQuads");
		AnsOption.SetActive (false);

		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		TimerText.transform.localScale = TimetextScale;
		timertextAnimating = false;
		TimerText.GetComponent <Renderer>().enabled = false;
		ScoreBoard.SetActive (false);

		for (int i = 0; i < Quads.Count; i++) {
			Quads [i].transform.localScale = Vector3.zero;
		}
		for (int i = 0; i < length; i++) {
			Quads [RandomNos [i]].transform.localScale = Vector3.zero;
		}
		string title = "Touch The Number +";
		TimeUp_Over.Instance.ShowComplateScreen (RightAns, WrongAns, title.TranslateIfAvailable());
		    



		yield return new WaitForSeconds (1f);

		PlayArea.SetActive (false);
		setting.SetActive (false);
	}

	void ActiveDeactiveAfter (GameObject g, float t, bool b)
	{
		StartCoroutine (ActDactAfterWait (g, t, b));
	}

	/// <summary>
	/// Waits t seconds, then sets g active to b.
	/// </summary>
	IEnumerator ActDactAfterWait (GameObject g, float t, bool b)
	{
		yield return new WaitForSeconds (t);
		g.SetActive (b);
	}


	public void GenQuads ()
	{
		
		AnsOption.SetActive (false);
		StartCoroutine ("GenrateQuads");
	}
	/// <summary>
	/// Each slot gets a decoy from 1 to finalAns + 9, since Random.Range's integer upper bound is
	/// exclusive, and a draw equal to total is redrawn. finalAns then overwrites one random slot.
	/// For example, finalAns 14 gives decoys 1..23, and decoys may repeat one another.
	/// </summary>
	public void GenAnswer (int finalAns)
	{
		for (int i = finalAns, j = 0; j < Answertxt.Length; j++) {
			int a = Random.Range (1, i + 10);
			if (a == total) {
				j--;
			} else {
				Answertxt [j].text = a + "";
			}
		}
		Answertxt [Random.Range (0, Answertxt.Length)].text = finalAns + "";


	}
}
