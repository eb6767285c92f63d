/*
 * Runs a timed addition round on a 5x5 grid of quads, each showing the digit 1 or 2, against a
 * queue of target numbers from 3 to 7. Start maps the quads into the grid row by row, StartGame
 * resets the scores and text, and the StartAction coroutine plays the intro, deals the digits and
 * targets, then starts a one-second UpdateTimer tick. On each mouse release, Update compares the
 * static additionAnswer with the front target and scores it. A match rerolls the cells in used and
 * rotates the target queue through ChangePosition, a miss flickers them, and either way the
 * selection is cleared. When the timer reaches zero, the round ends and the completion screen is
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class SwipeOnDigit : MonoBehaviour {
	public GameObject[] quads;
	public GameObject[,] grid;
	int columns;
	int rows;
	int index;
	bool _isGameOver;
	public static int currentI, currentJ;
	public static int key;
	/// <summary>
	/// Static handle to the live component, assigned in Awake.
	/// </summary>
	public static SwipeOnDigit instance;
	/// <summary>
	/// Each value is a {row, column} pair, which Update uses to index grid.
	/// </summary>
	public Dictionary<int,int[]> used;
	Material[] quadMaterial;

	public TextMesh[] digitMeshes;
	public static int additionAnswer;
	/// <summary>
	/// Kept in the same order as randomNoTextMesh, so index 0 is always the current target.
	/// </summary>
	public List<int> randomNo;
	public List<TextMesh> randomNoTextMesh;
	int correctScore, incorrectScore;

	//start positions
	public Transform endTextMesh;
	public PRIDALINAnimationCurve animCurve;

	public BoxCollider playCollider;
	public GameObject playArea;
	public Transform helpScreen,helpScreenTarget;
	Vector3 helpStartPos;
	public int gameTime;

	public Transform endTimer;
	public Transform startTimer;
	Vector3 endScaleOfTimer, startScaleOfTimer;
	public TextMesh timerDigit;
	bool once;

	public GameObject nos;
	Vector3 endQuadScale;
	public GameObject scoreBoard;
	public GameObject blackBg;

	public TextMesh correctScoreMesh;
	public TextMesh incorrectScoreMesh;


	public AudioClip SFX_Correct;
	public AudioClip SFX_Incorrect;

	public AudioClip SFX_ButtonPlay;
	public AudioClip SFX_PopUp;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		levelManager.LastLevelLoaded = Application.loadedLevel;
		endScaleOfTimer = endTimer.localScale;
		startScaleOfTimer = startTimer.localScale;
		helpStartPos = helpScreen.localPosition;
		randomNo = new List<int> ();
		index = -1;
		key = -1;
		columns = 5;
		rows = 5;
		// Needs at least rows*columns = 25 quads, or the fill loop below runs past the end of the
		// array.
		grid = new GameObject[rows, columns];
		used = new Dictionary<int,int[]> ();

		quadMaterial = new Material[quads.Length];

		for (int i = 0; i < quads.Length; i++) {
			quadMaterial [i] = quads [i].GetComponent<Renderer> ().material;
		}
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {
				index++;
				// Fills row by row, so for example quads[7] lands at grid[1,2].
				grid [i, j] = quads [index];			
			}
		}
	}

	public void StartGame()
	{
		SoundManager._Instance.PlayingFxSoundsWithForce (SFX_ButtonPlay);
		SoundManager._Instance.PlayingFxSoundsWithForce (SFX_PopUp);
		_isGameOver = false;
		once = false;
		// Stays disabled during the intro and is enabled again at the end of StartAction.
		playCollider.enabled = false;
		gameTime = 60;
		playArea.SetActive (true);
		correctScore = incorrectScore = 0;
		correctScoreMesh.text = correctScore.ToString ();
		incorrectScoreMesh.text = incorrectScore.ToString ();
		key = -1;
		additionAnswer = 0;
		for (int i = 0; i < digitMeshes.Length; i++) {
			digitMeshes [i].text = string.Empty;
		}
		for (int i = 0; i < quads.Length; i++) {
			quads [i].transform.localScale = Vector3.zero;
		}

		randomNo.Clear ();
		nos.SetActive (false);

		StartCoroutine (StartAction ());
	}

	IEnumerator StartAction()				//playBtn
	{
		// The help screen slides out over 0.5s, and the wait below matches that length.
		Animation2D.DoAnimate(helpScreen, helpScreenTarget.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.5f, Vector3.one);
		yield return new WaitForSeconds (0.5f);
		blackBg.SetActive (false);
		scoreBoard.SetActive (true);


		for (int i = 0; i < quads.Length; i++) {
			Animation2D.DoAnimate(quads[i].transform, Vector3.one, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.5f, Vector3.one);
		}

		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < digitMeshes.Length; i++) {
			// The integer Random.Range excludes its upper bound, so each cell gets 1 or 2.
			digitMeshes [i].text = Random.Range (1, 3).ToString ();
		}

		for (int i = 0; i < randomNoTextMesh.Count; i++) {
			// Targets range from 3 to 7 because the upper bound is exclusive.
			randomNo.Add (Random.Range (3, 8));
			randomNoTextMesh [i].text = randomNo [i].ToString ();
		}

		yield return new WaitForSeconds (0.2f);
		
		nos.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		// gameTime is 60 at this point, so the label reads "00:60".
		timerDigit.text = "00:"+gameTime.ToString ();
		playCollider.enabled = true;
		// The first tick comes one second after the board is ready.
		InvokeRepeating ("UpdateTimer", 1.0f, 1.0f);
	}

	void UpdateTimer()
	{
		gameTime--;
		// Pads single digits, so 9 is shown as "00:09".
		if (gameTime >= 10) {
			timerDigit.text = "00:"+gameTime.ToString ();
		} else {
			timerDigit.text = "00:0"+gameTime.ToString ();
		}
		// once keeps the timer pulse animation from being restarted on every tick of the last ten
		// seconds.
		if (gameTime < 10 && !once) {
			once = true;
			Animation2D.DoAnimate (startTimer, endScaleOfTimer, Animation2D.AnimationMode.LocalScale, true, 0, animCurve, 0.3f, Vector3.one);
		}
		if (gameTime == 0) {
			
			// Stops the ticking and restores the timer scale before the completion screen opens.
			CancelInvoke ("UpdateTimer");
			Animation2D.StopAndRemoveAllAnimations (startTimer);
			startTimer.localScale = startScaleOfTimer;
			once = false;
			SoundManager._Instance.PlayingFxSoundsWithForce (SFX_PopUp);
			_isGameOver = true;
			scoreBoard.SetActive (false);
			TimeUp_Over.Instance.ShowComplateScreen (correctScore, incorrectScore, "addition link");
			playArea.SetActive (false);
		}
	}


	public void ReplayGame()
	{
		SoundManager._Instance.ButtonClickSound ();
		playArea.SetActive (false);
		TimeUp_Over.Instance.HideComplateScreen ();
		blackBg.SetActive (true);
		Animation2D.DoAnimate(helpScreen, helpStartPos, Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.3f, Vector3.one);
	}

	public void Action_btnNextLevel()
	{
		SoundManager._Instance.ButtonClickSound ();
		// Loads the next scene by build index, and Escape in Update loads the previous one.
		Application.LoadLevel(Application.loadedLevel+1);
	}

	// Update is called once per frame
	void Update () {
		if (InputX.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
		// The Count check guards randomNo[0] during the intro, before StartAction has dealt any
		// targets.
		if (InputX.GetMouseButtonUp (0) && !_isGameOver && randomNo.Count > 0) {
			
			for (int i = 0; i < quadMaterial.Length; i++) {
				quadMaterial [i].color = Color.white;
			}

			// For example, selected cells 2, 2 and 1 give an additionAnswer of 5, which scores if
			// the front target is 5.
			if (additionAnswer == randomNo [0]) {
				correctScore++;
				correctScoreMesh.text = correctScore.ToString ();
				int temp = randomNo [0];
				// Remove takes the first occurrence, and since temp is randomNo[0], this drops the
				// front target; ChangePosition later appends a new one.
				randomNo.Remove (temp);
				SoundManager._Instance.PlayingFxSoundsWithForce (SFX_Correct);
				StartCoroutine (ChangePosition ());

				// Each used cell gets a new digit and pops to 1.2 scale, and ResetScale snaps it
				// back after the same 0.2s.
				foreach (int[] arr in used.Values) {
					grid [arr [0], arr [1]].GetComponentInChildren<TextMesh> ().text = Random.Range (1, 3).ToString ();
					Animation2D.DoAnimate (grid [arr [0], arr [1]].transform, new Vector3(1.2f,1.2f,1.2f), Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.2f, Vector3.one);
					StartCoroutine (ResetScale (grid [arr [0], arr [1]].transform));
				}
			} else {
				incorrectScore++;
				VibrateDevice.DoVibrate ();
				SoundManager._Instance.PlayingFxSoundsWithForce (SFX_Incorrect);
				incorrectScoreMesh.text = incorrectScore.ToString ();
				foreach (int[] arr in used.Values) {
					StartCoroutine (FlickImage(grid[arr[0], arr[1]].transform));
				}
			}
			// Clears the selection state so the next swipe starts from zero.
			additionAnswer = 0;
			used.Clear ();
			key = -1;
		}
	}

	IEnumerator ResetScale(Transform tran)
	{
		yield return new WaitForSeconds (0.2f);
		tran.localScale = Vector3.one;
	}
	/// <summary>
	/// Each loop pass spends two frames, at alpha 0.1 and then 1, and timer counts passes, so three
	/// blinks run and the cell ends fully opaque.
	/// </summary>
	IEnumerator FlickImage(Transform trans)
	{
		Color c = trans.GetComponent<Renderer> ().material.color;
		float timer = 0.0f;
		print ("flick");
		while (timer < 3)
		{
			c.a = 0.1f;
			trans.GetComponent<Renderer> ().material.color = c;
			yield return null;
			timer++;
			c.a = 1f;
			trans.GetComponent<Renderer> ().material.color = c;
			yield return null;
		}
		timer = 0;
	}

	/// <summary>
	/// Rotates the target meshes: the front shrinks away, the others slide into their predecessors'
	/// positions, and the front mesh moves to the last slot with a new number.
	/// </summary>
	IEnumerator ChangePosition()
	{
		// The last slot's position and scale are saved first because that mesh is about to move.
		Vector3 tempPos = randomNoTextMesh [randomNoTextMesh.Count - 1].transform.localPosition;
		Vector3 tempScale = randomNoTextMesh [randomNoTextMesh.Count - 1].transform.localScale;

		Animation2D.DoAnimate (randomNoTextMesh [0].transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.1f, Vector3.one);

		yield return new WaitForSeconds (0.2f);
		// Going from last to first means each mesh reads its predecessor's position before that
		// predecessor's own animation is started.
		for (int i = randomNoTextMesh.Count-1; i > -1; i--) {
			if (i == 0) {
				Animation2D.DoAnimate (randomNoTextMesh [i].transform, tempPos, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.2f, Vector3.one);
				Animation2D.DoAnimate (randomNoTextMesh [i].transform, tempScale, Animation2D.AnimationMode.LocalScale, false, 0.2f, animCurve, 0.2f, Vector3.one);
			} else {
				Animation2D.DoAnimate (randomNoTextMesh [i].transform, randomNoTextMesh [i - 1].transform.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0.1f, animCurve, 0.2f, Vector3.one);
			}
		}
		yield return new WaitForSeconds (0.2f);
		// After this rotation the list order again matches the on-screen order.
		TextMesh temp = randomNoTextMesh [0];
		randomNoTextMesh.Remove (temp);

		// The new front mesh is moved to the endTextMesh position and scale.
		Animation2D.DoAnimate (randomNoTextMesh [0].transform, endTextMesh.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.2f, Vector3.one);
		Animation2D.DoAnimate (randomNoTextMesh [0].transform, endTextMesh.localScale, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.2f, Vector3.one);
		randomNoTextMesh.Add (temp);

		int newRandom = Random.Range (3, 8);
		randomNoTextMesh [randomNoTextMesh.Count - 1].text = newRandom.ToString ();
		// Appending to both lists keeps randomNo aligned with randomNoTextMesh.
		randomNo.Add (newRandom);
	}
	
	/// <summary>
	/// Matches cells by name rather than by reference and returns the first hit as {row, column}.
	/// With no match it returns {-1, -1}, and currentI and currentJ are left at -1 too.
	/// </summary>
	public int[] GetIndexOf(GameObject g)
	{
		for(int i=0;i<rows;i++)
		{
			for(int j=0;j<columns;j++)
			{
				if(grid[i,j].name==g.name)
				{
					currentI = i;
					currentJ = j;
					return new int[]{currentI, currentJ};
				}
				else
				{
					currentI = -1;
					currentJ = -1;
				}
			}
		}
		return new int[]{currentI, currentJ};
	} 
}
