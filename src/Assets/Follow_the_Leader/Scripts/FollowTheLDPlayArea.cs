/*
 * Runs a memory tapping game. GenrateQuads reveals a few quads from Quads one by one, and
 * QuadClicked then checks the player's taps against that order. When ISUNFOLLOW is set, the
 * expected order is reversed. StartGame shows the play area, starts a once-per-second TimerUpdate
 * and runs the first round, and each finished or failed round starts the next through
 * GenrateQuads. RandomNos, Counter and length are shared between that coroutine and the click
 * handler. When TimerVal reaches zero, EndLevel hides the round and shows the result screen;
 * RetryGame then resets the scores and brings back the how-to-play panel, so StartGame must run
 * again before play resumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PRIDALIN;
public class FollowTheLDPlayArea : MonoBehaviour 
{
	public List<GameObject> Quads;
	/// <summary>
	/// Indices into Quads for the current round, in the order the player must tap them; at the end
	/// of GenrateQuads they are reversed in unfollow mode.
	/// </summary>
	public int[] RandomNos;
	public int DifficultyLevel;
	public int Round;
	/// <summary>
	/// Number of quads in the current round, always 3 + DifficultyLevel at the time the round was
	/// generated.
	/// </summary>
	public int length;
	/// <summary>
	/// Position in RandomNos of the next tap that QuadClicked expects.
	/// </summary>
	public int Counter;
	public Material Blue;
	public Material Grey;
	public Material Red;
	public bool ISUNFOLLOW;

	public int WrongAns;
	public int RightAns;
	public TextMesh WrongAnsText;
	public TextMesh RightAnsText;
	public GameObject TimesUPScreen;
	public GameObject GameCompleteScreen;
	public Transform TimeUpText;

	public TextMesh TimerText;
	[HideInInspector]
	Vector3 TimetextScale;
	public int TimerVal;
	public int GameTime;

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
	public AudioClip RightSound;
	public AudioClip WrongSound;
	public AudioClip PlayButton;
	public AudioClip OtherButton;
	public AudioClip Popup;
	/// <summary>
	/// Set once the under-ten-seconds pulse starts, so TimerUpdate does not restart it on every
	/// tick; EndLevel clears it.
	/// </summary>
	private bool timertextAnimating;

	// Use this for initialization
	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		TimetextScale = TimerText.transform.localScale;

		for (var i = 0; i < Quads.Count; i++) {
			// Quads start at zero scale, so they stay hidden until a round scales them up.
			Quads[i].transform.localScale = Vector3.zero;
		}
		// Only the title, help text and picture of the active mode are made visible.
		if (ISUNFOLLOW) {
			GameNameUnfollow.GetComponent<Renderer>().enabled = true;
			GameNameUnfollow.transform.GetChild (0).GetComponent<Renderer>().enabled = true;
			UnfollowHelptext.GetComponent<Renderer>().enabled = true;
			GameTexture.GetComponent<Renderer>().material.mainTexture = UnFollowTex;
		} else {
			GameNamefollow.GetComponent<Renderer>().enabled = true;
			GameNamefollow.transform.GetChild (0).GetComponent<Renderer>().enabled = true;
			followHelptext.GetComponent<Renderer>().enabled = true;
			GameTexture.GetComponent<Renderer>().material.mainTexture = FollowTex;
		}
	}

	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape)){
			// Escape returns to the scene one build index earlier.
			Application.LoadLevel(Application.loadedLevel - 1);
		}
	}

	void TimerUpdate()
	{
		TimerVal--;
		// TimerUpdate is called every second by InvokeRepeating from StartGame. Values under ten
		// get a leading zero: 10 shows as "00:10" and 9 as "00:09".
		if(TimerVal >= 10)
		{
			TimerText.text = "00:"+TimerVal;
		}
		else
		{
			TimerText.text = "00:0"+ TimerVal;
			if(!timertextAnimating)
			{
				Animation2D.DoAnimate(TimerText.transform, TimetextScale*1.2f,  Animation2D.AnimationMode.LocalScale, true, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
				timertextAnimating = true;
			}
		}

		// At zero, input is switched off and the repeating call is cancelled before EndLevel runs,
		// so no later taps count.
		if(TimerVal == 0)
		{
			InputX.enabled = false;
			CancelInvoke("TimerUpdate");
			StartCoroutine ("EndLevel");
		}
	}

	IEnumerator GenrateQuads()
	{
		// Input stays off while the quads are being revealed.
		InputX.enabled = false;
		yield return new WaitForSeconds (.1f);
		// With DifficultyLevel 0, the first ten rounds use 3 quads. The tenth call pushes Round to
		// 10, which raises DifficultyLevel to 1 and resets Round, so the eleventh round uses 4.
		length = 3+DifficultyLevel;
		RandomNos = Unique.UniqeRandomArray (length,1,10);
		Round++;
		if (Round == 10) {
			DifficultyLevel++;
			Round = 0;
		}
		Counter = 0;
		// Alpha 0.7 is written to the shared Red and Blue materials, so every quad using them
		// looks translucent while the sequence plays.
		Color Rc = Red.color;
		Rc.a = .7f;
		Red.color = Rc;
		Color Yc = Blue.color;
		Yc.a = .7f;
		Blue.color = Yc;
		for (var i = 0; i < length; i++) {
			if (ISUNFOLLOW) {
				Quads [RandomNos[i]].GetComponent<Renderer>().material = Red;
			} else {
				Quads [RandomNos[i]].GetComponent<Renderer>().material = Blue;
			}
			Quads [RandomNos[i]].transform.DOScale (Vector3.one,.15f);
			yield return new WaitForSeconds(.3f);
		}
		// Restoring full opacity marks the end of the reveal, just before input is turned back on.
		Rc.a = 1;
		Red.color = Rc;
		Yc.a = 1;
		Blue.color = Yc;
		for (var i = 0; i < length; i++) {
			if (ISUNFOLLOW) {
				Quads [RandomNos[i]].GetComponent<Renderer>().material = Red;
			} else {
				Quads [RandomNos[i]].GetComponent<Renderer>().material = Blue;
			}
		}
		InputX.enabled = true;
		if (ISUNFOLLOW) {
			// Reversing after the reveal makes unfollow mode expect the taps in the opposite order
			// to how they appeared.
			System.Array.Reverse (RandomNos);
		}
	}


	public void QuadClicked(int index)
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		// A tap on the expected quad hides it and advances Counter. Once Counter reaches length,
		// the round counts as right and a new one starts.
		if (index == RandomNos[Counter]) 
		{
			Quads [index].transform.DOScale (Vector3.zero, .2f);
			Counter++;
			if (Counter >= length) 
			{
				Debug.Log("Complate");
				StartCoroutine ("GenrateQuads");
				SoundManager._Instance.PlayingFxSoundsWithForce (RightSound);
				RightAns++;
				RightAnsText.text = RightAns.ToString();
			}
		} 
		else
		{
			// Any wrong tap ends the round at once: every quad of the round is hidden, the round
			// counts as wrong, and a new sequence is generated.
			for (var i = 0; i < length; i++)
			{
				Quads [RandomNos[i]].transform.localScale = Vector3.zero;
			}
			VibrateDevice.DoVibrate ();
			SoundManager._Instance.PlayingFxSoundsWithForce (WrongSound);
			WrongAns++;
			WrongAnsText.text = WrongAns.ToString();
		StartCoroutine ("GenrateQuads");
		}
	}
	public void StartGame()
	{
		SoundManager._Instance.PlayExtraForceWithForce (PlayButton);
		TimerVal = GameTime;
		TimerText.text = "00:" + TimerVal;
		ScoreBoard.SetActive (true);
		TimerText.GetComponent<Renderer>().enabled = true;
		SoundManager._Instance.PlayingFxSoundsWithForce(Popup);
		// Moves the how-to-play panel to y = 10; RetryGame moves it back to y = 0.
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,10,-0.24f ), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 0.3f, Vector3.one);
		// The 0.35 s delay lets the 0.3 s slide finish before the background is turned off.
		ActiveDeactiveAfter (TransparentBg, 0.35f, false);
		// The first tick comes one second after start, then one every second.
		InvokeRepeating ("TimerUpdate", 1, 1);
		PlayArea.SetActive (true);
		StartCoroutine ("GenrateQuads");
	}
	public void RetryGame()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		// TimerVal is not reset here; StartGame sets it from GameTime when play begins again.
		DifficultyLevel = 0;
		RightAns = 0;
		WrongAns = 0;
		RightAnsText.text = RightAns.ToString();
		WrongAnsText.text = WrongAns.ToString();
		Round = 0;
		TimeUp_Over.Instance.HideComplateScreen ();
		TransparentBg.SetActive (true);
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,0,-0.24f ), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 0.3f, Vector3.one);
	}
	public void NextGame()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void LevelScreen()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		Application.LoadLevel (2);
	}
	IEnumerator EndLevel()
	{
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		timertextAnimating = false;
		TimerText.transform.localScale = TimetextScale;
		ScoreBoard.SetActive (false);
		// Stopping by name works because GenrateQuads is started by name everywhere in this class.
		StopCoroutine ("GenrateQuads");
		for (var i = 0; i < length; i++)
		{
			Quads [RandomNos[i]].transform.localScale = Vector3.zero;
		}
		string name =(!ISUNFOLLOW)?"Follow the leader" :"Unfollow the leader";
		TimeUp_Over.Instance.ShowComplateScreen (RightAns, WrongAns, name.TranslateIfAvailable());
		yield return new WaitForSeconds (1);
		// The play area is hidden one second after the result screen is shown.
		PlayArea.SetActive (false);
	}

	/// <summary>
	/// Sets g's active state to b after t seconds, without blocking the caller.
	/// </summary>
	void ActiveDeactiveAfter(GameObject g,float t, bool b)
	{
		StartCoroutine (ActDactAfterWait (g, t, b));
	}
	IEnumerator ActDactAfterWait(GameObject g,float t, bool b)
	{
		yield return new WaitForSeconds (t);
		g.SetActive (b);
	}
}
