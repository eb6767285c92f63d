/*
 * Runs a timed path puzzle. Each level is read from a JSON file under Resources/LevelData and its
 * grid is drawn onto Quads for the player to memorize. Action_Memorized then hides the pieces and
 * places Light at the start point, and LightEndClicked scores the end point the player picks.
 * DrawLine redraws the grid, and DrawLineAnimation traces the level's path with LineRenderers,
 * shows a right or wrong sign, clears the board and loads the next level. GameLevelLoadSequance
 * fixes the order of level files, with levelname as the position in it, and a once-per-second
 * TimerUpdate ends play through EndLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using PRIDALIN;
public class ReflactionGame : MonoBehaviour 
{
	/// <summary>
	/// Static reference set when the component is constructed; the last one constructed replaces
	/// any earlier one.
	/// </summary>
	public static ReflactionGame Instance;
	public List<GameObject>Quads;
	public List<GameObject>LinesButton;

	public GameObject Light;
  
	/// <summary>
	/// Position in GameLevelLoadSequance of the next level to load; GenrateLevel reads it and then
	/// increments it.
	/// </summary>
	public int levelname;
	public int[]GameData;
	public Texture2D Normal;
	public Texture2D RefUpSide;
	public Texture2D RefDownSide;
	/// <summary>
	/// Start and end are 1-based numbers into Pos, copied from the loaded level.
	/// </summary>
	public int StartPoint;
	public int EndPoint;
	public ReflactionLevel RfLevel;
	/// <summary>
	/// LineRenderers indexed like RfLevel.Sequance, so there must be one for every index that holds
	/// a nonzero entry.
	/// </summary>
	public List<LineRenderer> Lr;
	public List<Transform> Pos;

	public  int DifficultyLevel;
	public  int Round;
	public  int length;
	public  int WrongAns;
	public  int RightAns;
	public GameObject TimesUPScreen;
	public GameObject GameCompleteScreen;
	public Transform TimeUpText;
	public TextMesh TimerText;
	public TextMesh RightAnsText;
	public TextMesh WrongAnsText;
	[HideInInspector]
	Vector3 TimetextScale;
	public int TimerVal;
	public int GameTime;
	public GameObject HowToPlay;
	public GameObject PlayArea;

	public GameObject Diceparent;
	public GameObject LightButtonparent;
	public GameObject MemorizedButton;
	public GameObject RightWrongSgin;
	public Texture2D Tx_Right;
	public Texture2D Tx_Wrong;
	public GameObject ScoreBoard;
	public GameObject TranparentBg;
	public int[] GameLevelLoadSequance;
	public AudioClip RightSound;
	public AudioClip WrongSound;
	public AudioClip PlayButton;
	public AudioClip OtherButton;
	public AudioClip Popup;
	public GameObject SettingButton;
	private bool timertextanimation;
	public LineRenderer TemPLine;
	/// <summary>
	/// Result of the last LightEndClicked, which DrawLineAnimation shows once the path is traced.
	/// </summary>
	private bool IsRight;
	ReflactionGame()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		TimetextScale = TimerText.transform.localScale;
		GenrateLevelSeries ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape returns to the scene one build index earlier.
		if(InputX.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(Application.loadedLevel - 1);
		}
	}

	void GenrateLevelSeries()
	{
		// Builds the 25-slot level order from five draws over adjacent ranges (1 to 6, 6 to 11, up
		// to 21 to 26). The blocks are copied in order, so slots 0–4 hold the first draw, 5–9 the
		// second, and so on. StartGame rebuilds the order, so each game gets a new draw.
		GameLevelLoadSequance = new int[25];

		int[] Part1 =  Unique.UniqeRandomArray(5,1,6);

		int[] Part2 =  Unique.UniqeRandomArray(5,6,11);

		int[] Part3 =  Unique.UniqeRandomArray(5,11,16);

		int[] Part4 =  Unique.UniqeRandomArray(5,16,21);

		int[] Part5 =  Unique.UniqeRandomArray(5,21,26);

		int Count = 0;
		for (int i = 0; i < 5; i++) 
		{
			GameLevelLoadSequance[Count] = Part1[i];
			Count++;
		}
		for (int i = 0; i < 5; i++) 
		{
			GameLevelLoadSequance[Count] = Part2[i];
			Count++;
		}
		for (int i = 0; i < 5; i++) 
		{
			GameLevelLoadSequance[Count] = Part3[i];
			Count++;
		}
		for (int i = 0; i < 5; i++) 
		{
			GameLevelLoadSequance[Count] = Part4[i];
			Count++;
		}
		for (int i = 0; i < 5; i++) 
		{
			GameLevelLoadSequance[Count] = Part5[i];
			Count++;
		}
	}
	void TimerUpdate()
	{
		TimerVal--;
		if(TimerVal >= 10)
		{
			TimerText.text = "00:" + TimerVal;
		}
		else
		{
			TimerText.text = "00:0" + TimerVal;

			if(!timertextanimation)
			{
				Animation2D.DoAnimate(TimerText.transform, TimetextScale*1.2f,  Animation2D.AnimationMode.LocalScale, true, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
				timertextanimation = true;
			}
		}

		if(TimerVal == 0)
		{
			InputX.enabled = false;
			CancelInvoke("TimerUpdate");
			StartCoroutine ("EndLevel");
		}
	}
	public void StartGame()
	{
		SoundManager._Instance.PlayExtraForceWithForce (PlayButton);
		SoundManager._Instance.PlayingFxSoundsWithForce (Popup);
		// Play restarts at slot 0 of the rebuilt series; GenrateLevel at the end of this method
		// loads that first entry.
		levelname = 0;
		GenrateLevelSeries ();
		Diceparent.SetActive (true);
		TimerVal = GameTime;
		ScoreBoard.SetActive (true);
		TimerText.text = "00:" + TimerVal;
		TimerText.GetComponent<Renderer>().enabled = true;
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,10, -0.24f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 0.3f, Vector3.one);
		ActiveDeactiveAfter (TranparentBg, .35f, false);
		InvokeRepeating ("TimerUpdate", 1, 1);
		PlayArea.SetActive (true);
		GenrateLevel ();
		SettingButton.SetActive (true);
	}

	public void Action_Memorized()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		// The child piece of each of the ten quads is hidden, so the player must recall the grid.
		for (int i = 0; i < 10; i++) 
		{
			Quads [i].transform.GetChild(0).gameObject.SetActive (false);
		}
		MemorizedButton.SetActive (false);
		LightButtonparent.SetActive (true);
		// Pos is 1-based, so StartPoint 1 is Pos[0]. The start marker is hidden, and Light is
		// placed 0.5 units toward negative z in front of it.
		Pos [StartPoint-1].gameObject.SetActive (false);
		Light.transform.position = Pos [StartPoint - 1].position +new Vector3 (0, 0, -.5f);
		// The rotation depends on StartPoint: 2–4 give 0°, 6, 11 and 16 give 90°, 21–23 give 180°,
		// and 10, 15 and 20 give 270°. Any other value leaves Light's previous rotation.
		if (StartPoint == 2 || StartPoint == 3 || StartPoint == 4) 
		{
			Light.transform.localEulerAngles = new Vector3 (0, 0, 0);
		} 
		if (StartPoint == 6 || StartPoint == 11 || StartPoint == 16) 
		{
			Light.transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		if (StartPoint == 21 || StartPoint == 22 || StartPoint == 23) 
		{
			Light.transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
		if (StartPoint == 10 || StartPoint == 15 || StartPoint == 20) 
		{
			Light.transform.localEulerAngles = new Vector3 (0, 0, 270);
		}
		Light.SetActive (true);
	}
	public void RetryGame()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		levelname = 0;
		// The scores are reset here, whereas EndLevel only zeroes the score texts, so the result
		// screen still receives the counts.
		RightAns = WrongAns = 0;
		TimeUp_Over.Instance.HideComplateScreen ();
		TranparentBg.SetActive(true);
		Animation2D.DoAnimate(HowToPlay.transform, new Vector3(0,0, -0.24f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 0.3f, Vector3.one);
		SettingButton.SetActive (false);
	}
	IEnumerator EndLevel()
	{
		SoundManager._Instance.PlayExtraForceWithForce(Popup);
				Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		Animation2D.StopAndRemoveAllAnimations (TimerText.transform);
		timertextanimation = false;
		TimerText.transform.localScale = TimetextScale;
		// Only the displayed scores are cleared; RightAns and WrongAns are still passed to the
		// result screen below.
		RightAnsText.text = "0";
		WrongAnsText.text = "0";
		ScoreBoard.SetActive (false);
		TimeUp_Over.Instance.ShowComplateScreen (RightAns, WrongAns, "Reflection".TranslateIfAvailable());
		yield return new WaitForSeconds (1);
		// Repeats the cleanup at the end of DrawLineAnimation and also stops that coroutine, so a
		// path animation still running when time runs out leaves nothing on screen.
		Pos [StartPoint-1].gameObject.SetActive (true);
		RightWrongSgin.SetActive(false);
		LightButtonparent.SetActive (false);
		Light.SetActive (false);
		for (int i = 0; i < Lr.Count; i++) 
		{
			Lr [i].SetPosition (0, Vector3.zero);
			Lr [i].SetPosition (1, Vector3.zero);
		}
		StopCoroutine ("DrawLineAnimation");
		PlayArea.SetActive (false);
	}
	public void Menu()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		Application.LoadLevel (2);
	}
	public void Next()
	{
		SoundManager._Instance.PlayExtraForceWithForce (OtherButton);
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void DrawLine()
	{
		// Brings back the pieces hidden by Action_Memorized, using the same code-to-piece mapping
		// as GenrateLevel, before the path is traced.
		int k = 1;
		for (int i = 1; i < 4; i++) 
		{
			for (int j = 1; j < 4; j++) 
			{
				if (RfLevel.GridObj[i][j] == 0) 
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (false);
				} 
				else if(RfLevel.GridObj[i][j] == 1)
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (true);
					Quads [k].transform.GetChild(0).localEulerAngles = new Vector3 (0, 0, 0);
				}
				else if (RfLevel.GridObj[i][j] == 2) 
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (true);
					Quads [k].transform.GetChild(0).localEulerAngles = new Vector3 (0, 0, 90);
				}
				k++;
			}
		}
		StartCoroutine ("DrawLineAnimation");
	}
	IEnumerator DrawLineAnimation()
	{
		Vector3 lastpos = Vector3.zero;
		// Sequance holds 1-based Pos numbers, and zero entries are skipped. Segment i runs from
		// entry i-1 to entry i, while the first runs from entry 0 to entry 1. For example, with
		// Sequance {3, 8, 13, 0, …}, Lr[2] goes from Pos[7] to Pos[12] and lastpos ends at
		// Pos[12].
		for (int i = 0; i < RfLevel.Sequance.Length; i++) 
		{
			if (RfLevel.Sequance [i] != 0)
			{
				if (i == 0) {
					Lr [i].SetPosition (0, Pos [RfLevel.Sequance [i] - 1].transform.position);
					Lr [i].SetPosition (1, Pos [RfLevel.Sequance [i + 1] - 1].transform.position);
				}
				else 
				{
					Lr[i].SetPosition(0, Pos[RfLevel.Sequance[i-1] - 1].transform.position);
					Lr[i].SetPosition(1, Pos[RfLevel.Sequance[i]-1].transform.position);
					lastpos = Pos[RfLevel.Sequance[i]-1].transform.position;
				}
				// Each segment appears after 0.1 s plus the end of the frame, which gives the
				// trace its step-by-step look.
				yield return new WaitForSeconds(0.1f);

				yield return new WaitForEndOfFrame();
			}
		}
		if (IsRight) 
		{
			RightWrongSgin.GetComponent<Renderer> ().material.mainTexture = Tx_Right;
			SoundManager._Instance.PlayExtraForceWithForce (RightSound);
		} 
		else 
		{
			RightWrongSgin.GetComponent<Renderer> ().material.mainTexture = Tx_Wrong;
			SoundManager._Instance.PlayExtraForceWithForce (WrongSound);
		}
		// The sign is placed 0.5 units in front of the last point drawn.
		RightWrongSgin.transform.position = lastpos + new Vector3 (0, 0, -.5f);
		RightWrongSgin.SetActive (true);
		yield return new WaitForSeconds (2);

		Pos[StartPoint-1].gameObject.SetActive (true);
		RightWrongSgin.SetActive (false);
		LightButtonparent.SetActive (false);
		Light.SetActive (false);
		for (int i = 0; i < Lr.Count; i++) 
		{
			Lr [i].SetPosition (0, Vector3.zero);
			Lr [i].SetPosition (1, Vector3.zero);
		}
		// After two seconds the board is cleared and the next level loaded; input, switched off in
		// LightEndClicked, comes back only here.
		GenrateLevel ();
		InputX.enabled = true;
	}
		
	void GenrateLevel()
	{
		// Post-increment: the first call after StartGame loads GameLevelLoadSequance[0] and leaves
		// levelname at 1. A value of 7 loads the TextAsset at Resources path LevelData/7.
		int temp = GameLevelLoadSequance [levelname++];
		
		string path = "LevelData/" + temp.ToString();
		TextAsset data = Resources.Load<TextAsset> (path);
		
		string LevelData = data.ToString ();
		// The JSON must match the fields of ReflactionLevel.
		RfLevel = JsonConvert.DeserializeObject <ReflactionLevel> (LevelData);
		
		// Rows and columns 1 to 3 of GridObj map to Quads[1] to Quads[9] row by row, with k =
		// (i-1)*3 + j; for example, GridObj[2][3] sets Quads[6]. Code 0 hides the quad's child
		// piece, 1 shows it at 0° and 2 at 90°, and any other code leaves the child as it was.
		int k = 1;
		for (int i = 1; i < 4; i++) 
		{
			for (int j = 1; j < 4; j++) 
			{
				if (RfLevel.GridObj[i][j] == 0) 
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (false);
				} 
				else if(RfLevel.GridObj[i][j] == 1)
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (true);
					Quads [k].transform.GetChild(0).localEulerAngles = new Vector3 (0, 0, 0);
				}
				else if (RfLevel.GridObj[i][j] == 2) 
				{
					Quads [k].GetComponentInChildren<Renderer> ().material.mainTexture = Normal;
					Quads [k].transform.GetChild(0).gameObject.SetActive (true);
					Quads [k].transform.GetChild(0).localEulerAngles = new Vector3 (0, 0, 90);
				}
				k++;
			}
		}
		
		StartPoint = RfLevel.StartPoint;
		EndPoint = RfLevel.EndPoint;
		MemorizedButton.SetActive (true);
	}
	
	public void LightEndClicked(int val)
	{
		SoundManager._Instance.PlayingFxSoundsWithForce (OtherButton);
		InputX.enabled = false;
		// val is compared with EndPoint, but the result is only stored in IsRight and shown after
		// the path animation.
		if (EndPoint == val) 
		{
			Debug.Log ("Correct");
			IsRight = true;
			RightAns++;
			RightAnsText.text = RightAns.ToString();
		} 
		else 
		{
			WrongAns ++;
			WrongAnsText.text = WrongAns.ToString();
			IsRight = false;
			VibrateDevice.DoVibrate ();
		}
		// Input stays off until DrawLineAnimation finishes and loads the next level.
		DrawLine ();
		InputX.enabled = false;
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
