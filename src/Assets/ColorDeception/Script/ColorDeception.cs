/*
 * Runs a colour-word tile game on a countdown. Each round paints tiles with colours and labels:
 * every tile but one is labelled with its own colour, and the odd tile names a colour not on
 * screen. RandomNoGen fills two tiles and RandomNoGenX fills three, with j recording the layout so
 * ClickOnObjects can judge the tap. ScaleOut hides and regrows the tiles between rounds with input
 * off. PlayTimer counts down each second and passes the ClickOnObjects static scores to the
 * completion screen.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PRIDALIN;

public class ColorDeception : MonoBehaviour 
{
	public PRIDALINAnimationCurve animcurve;

	public GameObject left,right;
	public GameObject helpscr,blackQuad,scoreboard,setting;
	public AudioClip correctSound;
	public AudioClip wrongSound,playBtn;

	bool isTimerLess6;

	public TextMesh txtl;
	public TextMesh txtr;
	public TextMesh txtd;
	
	public TextMesh timerlbl;
	public TextMesh timerval;
	public TextMesh corscoretxt;
	public TextMesh incorscoretxt;
	
	public string[] correct;
	public Color[] c;
	public int rnd1;
	public int rnd2;
	public int rnd3;
	public int j;
	public int i;
	int timer ;
	public int completiontime;

	public static ColorDeception instance;
	
	Vector3 timerscale;
	string timerlabel;
	public bool _isThree;

	public GameObject _down;

	void Start () 
	{
		levelManager.LastLevelLoaded = Application.loadedLevel;
		setting.SetActive (false);
		// All three tiles start at zero scale; _down grows only when ClickOnObjects switches to
		// three-tile mode.
		left.transform.localScale = Vector3.zero;
		right.transform.localScale = Vector3.zero;
		_down.transform.localScale = Vector3.zero;
		timer = completiontime;
		instance = this;
		timerscale = timerval.transform.localScale;
		// Saved because PlayTimer blanks the label at zero and Action_Replay puts it back.
		timerlabel = timerlbl.text;
	}

	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel (Application.loadedLevel-1);
		}
	}

	public void RandomNoGen ()
	{
		// Gives only 0 or 1: for 0 the left tile carries the matching label, for 1 the right.
		j = Random.Range (0, 8) % 2;

		do
		{
			// Indices run 0..7, so c and correct need eight entries each.
			rnd1 = Random.Range (0, 8);
			rnd2 = Random.Range (0, 8);
		}
		while (rnd1 == rnd2 || rnd1 ==rnd3);
		
		if (j == 0) 
		{
			left.GetComponent<Renderer> ().material.color = c [rnd1];
			txtl.text = correct [rnd1].TranslateIfAvailable ();
			// The other tile shows colour c[rnd2] with a GetDiffname label naming neither rnd1's
			// colour nor rnd2's.
			txtr.text = GetDiffname (correct [rnd1], correct [rnd2]);
			right.GetComponent<Renderer> ().material.color = c [rnd2];
		} 
		else 
		{
			right.GetComponent<Renderer> ().material.color = c [rnd1];
			txtr.text = correct [rnd1].TranslateIfAvailable ();
			txtl.text = GetDiffname (correct [rnd1], correct [rnd2]);
			left.GetComponent<Renderer> ().material.color = c [rnd2];
		}
	}

	public void RandomNoGenX ()
	{
		// j picks the odd tile. For 0, left and right show rnd1 and rnd2 and _down is odd. For 1,
		// right shows rnd1, _down shows rnd3 and left is odd in c[rnd2]. For 2, right shows rnd1,
		// left shows rnd3 and _down is odd in c[rnd2].
		j = Random.Range (0, 3);

		do
		{
			rnd1 = Random.Range (0, 8);
			rnd2 = Random.Range (0, 8);
			rnd3 = Random.Range (0, 8);
		}
		while (rnd1 == rnd2 || rnd1 ==rnd3 || rnd2==rnd3);

		
		
		if (j == 0) 
		{
			left.GetComponent<Renderer> ().material.color = c [rnd1];
			txtl.text = correct [rnd1].TranslateIfAvailable ();
			txtr.text = correct [rnd2].TranslateIfAvailable ();
			right.GetComponent<Renderer> ().material.color = c [rnd2];
			txtd.text = GetDiffnameX (correct [rnd1], correct [rnd2], correct [rnd3]);
			_down.GetComponent<Renderer> ().material.color = c [rnd3];

		} 
		else if(j == 1)
		{
			right.GetComponent<Renderer> ().material.color = c [rnd1];
			txtr.text = correct [rnd1].TranslateIfAvailable ();

			txtl.text = GetDiffnameX (correct [rnd1], correct [rnd2], correct [rnd3]);
			left.GetComponent<Renderer> ().material.color = c [rnd2];

			txtd.text = correct [rnd3].TranslateIfAvailable ();
			_down.GetComponent<Renderer> ().material.color = c [rnd3];
		}
		else if(j == 2)
		{
			right.GetComponent<Renderer> ().material.color = c [rnd1];
			txtr.text = correct [rnd1].TranslateIfAvailable ();

			txtd.text = GetDiffnameX (correct [rnd1], correct [rnd2], correct [rnd3]);
			_down.GetComponent<Renderer> ().material.color = c [rnd2];

			txtl.text = correct [rnd3].TranslateIfAvailable ();
			left.GetComponent<Renderer> ().material.color = c [rnd3];

		}
	}

	
	public string GetDiffname (string S1, string S2)
	{
		
		string[] colorNames = new string[]	{ "Red","Blue", "Green", "Yellow","Orange","Black","Purple","Pink" };
		string diffName = "sdfds";
		// Ran sets the order in which the names are tried, and the first name equal to neither
		// argument wins. With S1 "Red", S2 "Blue" and Ran starting 1, 0, 4, Blue and Red are
		// skipped and Orange is returned. Translation happens only after comparing, so the
		// arguments must be untranslated names.
		int[] Ran = Unique.UniqeRandomArray (8, 0, 8);
		
		for (int i = 0; i < colorNames.Length; i++)
		{
			if (S1 == colorNames [Ran [i]] || S2 == colorNames [Ran [i]])
			{
			} 
			else
			{
				diffName = colorNames [Ran [i]];
				break;
			}
		}
		return diffName.TranslateIfAvailable ();

	}

	public string GetDiffnameX (string S1, string S2,string S3)
	{
		
		string[] colorNames = new string[]	{ "Red","Blue", "Green", "Yellow","Orange","Black","Purple","Pink" };
		
		// This initial value is returned only if every name tried matches an argument.
		string diffName = "sdfds";
		
		int[] Ran = Unique.UniqeRandomArray (8, 0, 8);
		
		for (int i = 0; i < colorNames.Length; i++)
		{
			// Same search as GetDiffname, but it excludes all three names on screen.
			if (S1 == colorNames [Ran [i]] || S2 == colorNames [Ran [i]] || S3 == colorNames [Ran [i]])
			{
			} 
			else
			{
				diffName = colorNames [Ran [i]];
				break;
			}
		}
		
		
		return diffName.TranslateIfAvailable ();
	}

	public void ScaleOut()
	{
		
		
		// InputOff keeps all three colliders off for 1 s, spanning both 0.5 s animations below;
		// _down's collider is toggled even while that tile is at zero scale.
		StartCoroutine ("InputOff");

		Animation2D.DoAnimate(left.transform, new Vector3 (0f, 0f, 0f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.5f, Vector3.one);

		Animation2D.DoAnimate(right.transform, new Vector3 (0f, 0f, 0f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.5f, Vector3.one);

		// These regrow calls pass 0.5 where the shrink calls above pass 0; ClickOnObjects repaints
		// the tiles 0.5 s after the tap, between the two.
		Animation2D.DoAnimate(left.transform, new Vector3 (1.91f, 1.91f, 1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, animcurve, 0.5f, Vector3.one);

		Animation2D.DoAnimate(right.transform, new Vector3 (1.91f, 1.91f, 1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, animcurve, 0.5f, Vector3.one);

		if (_isThree == true) {
			Animation2D.DoAnimate(_down.transform, new Vector3(0f,0f,0f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.5f, Vector3.one);

			Animation2D.DoAnimate(_down.transform, new Vector3(1.91f,1.91f,1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, animcurve, 0.5f, Vector3.one);

		}



	}
	
	IEnumerator InputOff()
	{
		left.GetComponent<BoxCollider>().enabled=false;
		right.GetComponent<BoxCollider>().enabled=false;
		_down.GetComponent<BoxCollider>().enabled=false;
		
		yield return new WaitForSeconds (1f);
		
		left.GetComponent<BoxCollider>().enabled=true;
		right.GetComponent<BoxCollider>().enabled=true;
		_down.GetComponent<BoxCollider>().enabled=true;
	}

	public void PlayTimer() 
	{
		timer--;
		
		// Same two-digit formatting as a clock field: 9 shows "00:09".
		if (timer >= 10)
		{
			timerval.text = "00:" + timer;
		} 
		else 
		{
			if (timer < 10)
			{
				// isTimerLess6 starts the pulse only once; Action_Replay clears it and restores
				// timerscale.
				if(isTimerLess6==false)
				{
					Animation2D.DoAnimate(timerval.transform, timerscale*1.2f, Animation2D.AnimationMode.LocalScale, true, 0f, animcurve, 0.5f, Vector3.one);
					isTimerLess6=true;
				}
				
			}			
			timerval.text = "00:0" + timer;
		}
		if (timer == 0) 
		{
			Animation2D.StopAndRemoveAllAnimations(timerval.transform);
			
			timerval.text = "";
			timerlbl.text = "";			
			// Cancels only PlayTimer, leaving any other pending Invoke on this component.
			CancelInvoke("PlayTimer");
			
			TimeUp_Over.Instance.ShowComplateScreen(ClickOnObjects.correctscore,ClickOnObjects.incorrectscore,"color of deception".TranslateIfAvailable());
		}
	}

	IEnumerator Active ()
	{				
		SoundManager._Instance.Extra_AudioSource.Play();
		yield return new WaitForSeconds (0.5f);	
		blackQuad.SetActive (true);
	}

	public void Action_Replay() 
	{
		
		SoundManager._Instance.ButtonClickSound ();
		
		corscoretxt.text = "0";
		incorscoretxt.text = "0";
		timerlbl.text = timerlabel;

		StartCoroutine ("Active");
		scoreboard.SetActive (false);
		setting.SetActive (false);
		
		// Brings the help screen back to y 1; Action_Play sends it to y 11.
		Animation2D.DoAnimate(helpscr.transform, new Vector3 (helpscr.transform.position.x,1,helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);
		
		TimeUp_Over.Instance.HideComplateScreen();

		timerval.transform.localScale = timerscale;
		isTimerLess6 = false;
		// Returns to two-tile mode with every tile hidden; the static scores themselves are zeroed
		// in Action_Play.
		_isThree = false;
		timer = completiontime;
		left.transform.localScale = Vector3.zero;
		right.transform.localScale = Vector3.zero;
		_down.transform.localScale = Vector3.zero;
		
	}

	public void Action_Play() 
	{
		
		SoundManager._Instance.PlayingFxSoundsWithForce (playBtn);
		
		// Colours and labels are set before the tiles grow, so the first round appears already
		// painted.
		RandomNoGen ();
		
		
		
		timerval.text = "00:" + timer;
		
		ClickOnObjects.correctscore = 0;
		ClickOnObjects.incorrectscore = 0;
		
		StartCoroutine ("DeActive");
		
		scoreboard.SetActive (true);
		
		setting.SetActive (true);
		
		Animation2D.DoAnimate(helpscr.transform, new Vector3 (helpscr.transform.position.x,11,helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);
		
		// Only left and right grow here; _down stays at zero scale until three-tile mode.
		Animation2D.DoAnimate(left.transform, new Vector3 (1.91f, 1.91f, 1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, animcurve, 0.5f, Vector3.one);
		
		Animation2D.DoAnimate(right.transform, new Vector3 (1.91f, 1.91f, 1.91f), Animation2D.AnimationMode.LocalScale, false, 0.5f, animcurve, 0.5f, Vector3.one);

		// First countdown tick after 1 s, then every second until PlayTimer cancels itself at
		// zero.
		InvokeRepeating ("PlayTimer", 1f, 1f);
	}

	public void Action_NextLvl(){
		SoundManager._Instance.ButtonClickSound ();
		Application.LoadLevel (Application.loadedLevel + 1);
		

	}
	
	IEnumerator DeActive()
	{				

		SoundManager._Instance.Extra_AudioSource.Play();
		yield return new WaitForSeconds(0.5f);
		blackQuad.SetActive (false);
	}
	
	
}
