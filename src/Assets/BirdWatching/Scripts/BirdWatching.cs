/*
 * Runs a nine-tile colour game on a countdown. Action_Play reveals the tiles, paints the first
 * round with GenTwoRndColor and starts Timer once per second. ScaleIn and ScaleOut grow and shrink
 * the tiles, and InputOff switches their colliders back on. In each round only the majority-colour
 * tiles are renamed after their colour; the others keep the Pos names from resetName. Timer reads
 * the ClickOnColor static scores at zero and shows the completion screen, and Action_Replay clears
 * the scores and restores the timer and the longer first-round delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PRIDALIN;

public class BirdWatching : MonoBehaviour {


	public PRIDALINAnimationCurve animcurve;
	public Color[] c;
	public GameObject[] positions; 
	public AudioClip rightSound;
	public AudioClip wrongSound;
	public AudioClip playbtn;
	public AudioClip Popup;
	public GameObject helpscr,blackquad,scoreboard,setting;
	public TextMesh timerlbl;
	public TextMesh timerval;
	public TextMesh corscoretxt;
	public TextMesh incorscoretxt;
	
	int timer ;
	public int maxcolor;
	int colorrnd1 ;
	int colorrnd2 ;
	int colorrnd3 ;
	int maxcolorpos;
	int otherpos ;
	int otherposcolor1 ;
	int otherposcolor2 ;

	public int[] pos;
	public int tempcolor;
	public int completiontime;
	public static BirdWatching instance;

	bool isTimeLess6;
	bool isFirstTime;

	Vector3 oldtimescale;

	void Start ()
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		instance = this;
		setting.SetActive (false);
		timer = completiontime;
		oldtimescale = timerval.transform.localScale;

		for (int i = 0; i <positions.Length ; i++) 
		{
			// Tiles start at zero scale and stay hidden until the first ScaleIn tweens them to
			// 1.34.
			positions[i].transform.localScale = Vector3.zero;	
		}
	}

	void Update ()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
		{
			// Escape loads the scene whose build index is one below the current one.
			Application.LoadLevel (Application.loadedLevel-1);
		}
	}

	public void GenThreeRndColor()
	{
		// ScaleIn fires 0.4 s later, after the colours below are set, so the tiles grow in already
		// repainted.
		Invoke("ScaleIn",0.4f);
		resetName ();
		// Integer Random.Range excludes the upper bound, so 4 to 7 tiles take the majority colour.
		maxcolorpos = Random.Range (4, 8);
		otherpos = 9 - maxcolorpos;
		// Integer division splits the rest: 5 gives otherpos 4, otherposcolor1 2, otherposcolor2
		// 7, so pos[0..4] are majority, pos[5..6] second and pos[7..8] third. 4 gives 4/2/3 and 7
		// gives 7/1/1, so the majority is always largest and the second loop runs at least once.
		otherposcolor1 = Mathf.Abs (otherpos / 2);
		otherposcolor2 = maxcolorpos + otherposcolor1;

		pos = Unique.UniqeRandomArray(9,0,9);

		do
		{
			// Rerolls until the three indices differ, all in 0..4, so c needs at least five
			// colours.
			colorrnd1 = Random.Range (0, 5);
			colorrnd2 = Random.Range (0, 5);
			colorrnd3 = Random.Range (0, 5);
		}
		while (colorrnd1 == colorrnd2 || colorrnd1 == colorrnd3 || colorrnd2 == colorrnd3);

		if(colorrnd1>colorrnd2)
		{
			maxcolor = colorrnd1;
		}
		else if(colorrnd2>colorrnd3)
		{
			maxcolor = colorrnd2;
		}
		else
		{
			maxcolor = colorrnd3;
		}

		for (int i=0; i<maxcolorpos; i++)
		{
			positions[pos[i]].GetComponent<Renderer>().material.color = c[maxcolor];
			// Only majority tiles get a colour name; every other tile keeps the Pos name that
			// resetName just gave it.
			positions[pos[i]].gameObject.name = c[maxcolor].ToString ();
		}
		
		for (int i=maxcolorpos; i<otherposcolor2; i++)
		{
			// Paints the second group with the first drawn colour that isn't maxcolor and stores
			// the remaining one in tempcolor. The three indices differ, so exactly one other
			// colour is left.
			if(maxcolor!=colorrnd1)
			{
				positions[pos[i]].GetComponent<Renderer>().material.color = c[colorrnd1];

				if(maxcolor!=colorrnd2)
				{
					tempcolor = colorrnd2;
				}
				else if(maxcolor!=colorrnd3)
				{
					tempcolor = colorrnd3;
				}
			}
			
			else if(maxcolor!=colorrnd2)
			{
				positions[pos[i]].GetComponent<Renderer>().material.color = c[colorrnd2];
				if(maxcolor!=colorrnd1)
				{
					tempcolor = colorrnd1;
				}
				else if(maxcolor!=colorrnd3)
				{
					tempcolor = colorrnd3;
				}
			}
			
			else if(maxcolor!=colorrnd3)
			{
				positions[pos[i]].GetComponent<Renderer>().material.color = c[colorrnd3];
				if(maxcolor!=colorrnd1)
				{
					tempcolor = colorrnd1;
				}
				else if(maxcolor!=colorrnd2)
				{
					tempcolor = colorrnd2;
				}
			}

		}


		for (int i=otherposcolor2; i<pos.Length; i++)
		{
			// The remaining tiles, pos[otherposcolor2] through pos[8], take tempcolor.
			positions[pos[i]].GetComponent<Renderer>().material.color = c[tempcolor];
		}
	}

	public void GenTwoRndColor()
	{
		// Action_Replay clears isFirstTime, so the first round of each play waits 0.6 s and later
		// rounds wait 0.3 s.
		if (isFirstTime == false) {
			Invoke ("ScaleIn", 0.6f);	
			isFirstTime = true;
		} else {
			Invoke ("ScaleIn", 0.3f);	
		}

		resetName ();
		// Fixed split of five majority tiles and four of the other colour.
		maxcolorpos = 5;

		pos = Unique.UniqeRandomArray(9,0,9);
		
		do
		{
			colorrnd1 = Random.Range (0, 5);
			colorrnd2 = Random.Range (0, 5);
		}
		while (colorrnd1 == colorrnd2);
		
		if(colorrnd1>colorrnd2)
		{
			maxcolor = colorrnd1;
		}
		else
		{
			maxcolor = colorrnd2;
		}

		
		for (int i=0; i<maxcolorpos; i++)
		{
			positions[pos[i]].GetComponent<Renderer>().material.color = c[maxcolor];
			positions[pos[i]].gameObject.name = c[maxcolor].ToString ();
		}
		
		for (int i=maxcolorpos; i<pos.Length; i++)
		{
			// The two indices differ, so exactly one branch matches and paints the non-majority
			// colour.
			if(maxcolor!=colorrnd1)
			{
				positions[pos[i]].GetComponent<Renderer>().material.color = c[colorrnd1];
				
			}
			
			else if(maxcolor!=colorrnd2)
			{
				positions[pos[i]].GetComponent<Renderer>().material.color = c[colorrnd2];
				
			}

			
		}
	}

	public void resetName()
	{
		// Reads s by the same index as pos, so at most nine entries are handled.
		string[] s = new string[9]{"Pos1","Pos2","Pos3","Pos4","Pos5","Pos6","Pos7","Pos8","Pos9"};

		for (int i =0; i<pos.Length; i++) 
		{
			positions[i].gameObject.name = s[i];
		}
	}

	public void Timer() 
	{
		timer--;
		
		// Formats seconds into a two-digit field: 12 shows "00:12" and 7 shows "00:07".
		if (timer >= 10)
		{
			timerval.text = "00:" + timer;
		} 
		else 
		{
			if (timer < 10) 
			{
				if(isTimeLess6 == false)
				{
					Animation2D.DoAnimate(timerval.transform, oldtimescale*1.2f, Animation2D.AnimationMode.LocalScale, true, 0f, animcurve, 0.5f, Vector3.one);
					isTimeLess6=true;
				}

			}			
			timerval.text = "00:0" + timer;
		}

		if (timer == 0) 
		{
			ScaleOut();
			resetName();
			scoreboard.SetActive(false);
			Animation2D.StopAndRemoveAllAnimations(timerval.transform);

			// With no method name, CancelInvoke stops every pending Invoke here, both the
			// repeating Timer and any queued ScaleIn. Stopping InputOff keeps the colliders that
			// ScaleOut just disabled from coming back on.
			CancelInvoke();
			StopCoroutine("InputOff");
			for (int i = 0; i < positions.Length; i++) 
			{
				positions[i].GetComponent<ClickOnColor>().StopAllCoroutines();
			}
			TimeUp_Over.Instance.ShowComplateScreen(ClickOnColor.correct,ClickOnColor.incorrect,"Bird Watching".TranslateIfAvailable());
		}
	}
	
	
	
	IEnumerator Active ()
	{				
		for (int i =0; i<positions.Length; i++) 
		{
			positions[i].SetActive(false);	
		}
		
		// After half a second, blackquad shows and the settings object hides.
		yield return new WaitForSeconds (0.5f);	
		
		blackquad.SetActive (true);
		setting.SetActive (false);
	}
	
	public void Action_Replay() 
	{
		SoundManager._Instance.ButtonClickSound ();
		StartCoroutine ("Active");
		SoundManager._Instance.PlayingFxSoundsWithForce (Popup);

		Animation2D.DoAnimate(helpscr.transform, new Vector3 (helpscr.transform.position.x,0,helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);
		TimeUp_Over.Instance.HideComplateScreen();

		isTimeLess6 = false;
		isFirstTime = false;
		timer = completiontime;
		timerval.transform.localScale = oldtimescale;
		corscoretxt.text = "0";
		incorscoretxt.text = "0";
		// These shared static counters are what the completion screen reads, so zeroing them
		// starts the next play from zero.
		ClickOnColor.correct = 0;
		ClickOnColor.incorrect = 0;
	}
	
	IEnumerator DeActive ()
	{				
		for (int i =0; i<positions.Length; i++) 
		{
			positions[i].SetActive(true);	
		}
		
		SoundManager._Instance.Extra_AudioSource.Play();
		
		yield return new WaitForSeconds (0.5f);	
		
		blackquad.SetActive (false);
		setting.SetActive (true);
	}

	public void Action_Play() 
	{
		SoundManager._Instance.PlayingFxSoundsWithForce (playbtn);
		SoundManager._Instance.PlayingFxSoundsWithForce (Popup);
		timerval.text = "00:" + timer;
		scoreboard.SetActive (true);
		setting.SetActive (true);

		StartCoroutine ("DeActive");
		
		Animation2D.DoAnimate(helpscr.transform, new Vector3 (helpscr.transform.position.x,10,helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);
		
		GenTwoRndColor ();
		// First tick after 1 s, then every second until Timer cancels it at zero.
		InvokeRepeating ("Timer", 1f, 1f);
	}

	public void Action_NextLvl(){
		SoundManager._Instance.ButtonClickSound ();
		Application.LoadLevel (Application.loadedLevel + 1);
	}


	public void ScaleIn()
	{
		// InputOff waits 0.3 s, the length of this scale tween, before enabling colliders, so taps
		// register only on fully grown tiles.
		StartCoroutine ("InputOff");
		for (int i =0; i<positions.Length; i++) 
		{
			positions[i].transform.DOScale (new Vector3 (1.34f, 1.34f, 1.34f),0.3f);	
		}
	}

	public void ScaleOut()
	{
		for (int i =0; i<positions.Length; i++) 
		{
			positions[i].transform.DOScale (new Vector3 (0f, 0f, 0f),0.3f);	
			// Colliders go off at once, so shrinking tiles can't be tapped.
			positions[i].GetComponent<BoxCollider>().enabled=false;
		}
	}

	IEnumerator InputOff()
	{
		yield return new WaitForSeconds (0.3f);

		for (int i =0; i<positions.Length; i++) 
		{
			positions[i].GetComponent<BoxCollider>().enabled=true;	
		}

	}
}
