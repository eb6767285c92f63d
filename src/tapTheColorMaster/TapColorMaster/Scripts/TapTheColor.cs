/*
 * Runs the tap-the-color memory game. Each round paints three or four tiles and waits for the
 * memorize button. Then it covers the tiles and shows a row of indicators whose order the player
 * must tap. Action_Play starts CountDown once a second and the first three-tile round, and
 * TapColorClickObject scores taps and asks for the next round. The isTwoColor, isThreeColor and
 * isFourColor flags carry the round type from generation until Action_Memorize reads and clears
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;


public class TapTheColor : MonoBehaviour {
    public PRIDALINAnimationCurve animcurve;
    public static TapTheColor instance=null;
    /// <summary>
    /// resetNamePos indexes up to 5, so six tiles are needed. Start indexes upperColorIndi by
    /// positions.Length, so it must be at least as long.
    /// </summary>
    public GameObject[] positions;
    public GameObject[] upperColorIndi;
    public AudioClip correctSound;
    public AudioClip incorrectSound;
    public AudioClip playbtn;
    public GameObject membtn = null;
    public GameObject helpscr = null;
    public GameObject blackquad = null;
    public GameObject scoreboard = null;
    public GameObject setting = null;

    /// <summary>
    /// color[6] is the cover painted over the tiles when memorizing.
    /// </summary>
    public Color[] color;
    public TextMesh timerlbl;
    public TextMesh timerval;
    public TextMesh corscore;
    public TextMesh incorscore;    
    public int[] rndcolor;
    /// <summary>
    /// Tile order for the round; indicator i must match tile poscolor[i].
    /// </summary>
    public int[] poscolor;
    /// <summary>
    /// The larger and smaller of rndcolor[0] and rndcolor[1]; maxcolor paints two tiles.
    /// </summary>
    public int maxcolor;
    public int mincolor;    
    public int maxpos;
    public int maxposcolor;    
    public int timer;
    public int completetime;    
    public bool isTwoColor;
    public bool isThreeColor;
    public bool isFourColor;
    public bool isFourColor1;
    public bool isFourColor2;
    public bool isFourColor3;
    public bool isTimeLess6;
    Vector3 oldtimervalscale;
    /// <summary>
    /// Start positions, restored by Action_Replay after TwoFourPosColor moves the tiles into a
    /// grid.
    /// </summary>
    Vector3[] oldpositions;
	// Use this for initialization
	void Start () 
    {
		levelManager.LastLevelLoaded = Application.loadedLevel;
        instance = this;
        timer = completetime;
        setting.SetActive(false);
        membtn.SetActive(false);
        oldtimervalscale = timerval.transform.localScale;        
        maxpos = 2;
        maxcolor = 3;
        oldpositions = new Vector3[positions.Length];
        for (int i = 0; i < positions.Length;i++)
        {           
            oldpositions[i] = positions[i].transform.position;
            positions[i].transform.localScale = Vector3.zero;            
            upperColorIndi[i].transform.localScale = Vector3.zero;
        }        
	}
	
	// Update is called once per frame
	void Update () {
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }		
	}
    
    /// <summary>
    /// Three-tile round: tile 4 and indicator 4 are hidden, and colliders stay off until
    /// Action_Memorize. Half the time two tiles share maxcolor and one gets mincolor; otherwise
    /// three tiles get rndcolor[0..2].
    /// </summary>
    public void GenTwoThreePosColor()
    {
        TapColorClickObject.maxcount = 3;
        resetNamePos();
        positions[4].SetActive(false);
        upperColorIndi[4].SetActive(false);
        StartCoroutine("MemBtnDelay");        
        poscolor = Unique.UniqeRandomArray(3, 0, 3);
        // Range(0, 6) gives 0–5, and modulo 2 turns that into 0 or 1 with equal odds.
        int index=UnityEngine.Random.Range(0,6) % 2;
        ScaleInWithBoxColl(3); 
        if(index==0)
        {                      
            isTwoColor = true;
            MaxTwoColor();            
            positions[poscolor[2]].GetComponent<Renderer>().material.color = color[mincolor];
            positions[poscolor[2]].gameObject.name = color[mincolor] + string.Empty;            
        }
        else
        {            
            isThreeColor = true;
            MaxThreeColor(3);            
        }        
    }

    /// <summary>
    /// Four-tile round. It moves tiles 0–3 into a 2x2 grid and picks one of three layouts with
    /// equal odds. Layout 0 uses two maxcolor and two mincolor tiles. Layout 1 uses two distinct
    /// colors, then two tiles sharing rndcolor[2]. Layout 2 uses four colors, rndcolor[0..3].
    /// </summary>
    public void TwoFourPosColor()
    {
        positions[0].transform.position = new Vector3(-0.87f, 0.94f, 0f);
        positions[1].transform.position = new Vector3(0.5f, 0.94f, 0f);
        positions[2].transform.position = new Vector3(0.5f, -0.48f, 0f);
        positions[3].transform.position = new Vector3(-0.87f, -0.5f, 0f);
        TapColorClickObject.maxcount = 4;
        resetNamePos();
        StartCoroutine("MemBtnDelay"); 
        ScaleInWithBoxColl(4);
        // Set for every layout; isFourColor1–3 tell Action_Memorize which layout it was.
        isFourColor = true;
        poscolor = Unique.UniqeRandomArray(4, 0, 4);
        int index1 = UnityEngine.Random.Range(0, 3);
        if(index1==0)
        {            
            isFourColor1 = true;
            MaxTwoColor();            
            for (int i = 2; i < 4; i++)
            {
                positions[poscolor[i]].GetComponent<Renderer>().material.color = color[mincolor];
                positions[poscolor[i]].gameObject.name = color[mincolor] + string.Empty;
            }
        }
        else if(index1==1)
        {            
            isFourColor2 = true;
            MaxThreeColor(2);
            positions[poscolor[2]].GetComponent<Renderer>().material.color = color[rndcolor[2]];
            positions[poscolor[2]].gameObject.name = color[rndcolor[2]] + string.Empty;            
            positions[poscolor[3]].GetComponent<Renderer>().material.color = color[rndcolor[2]];
            positions[poscolor[3]].gameObject.name = color[rndcolor[2]] + string.Empty;                        
        }
        else
        {            
            isFourColor3 = true;
            rndcolor = Unique.UniqeRandomArray(6, 0, 6);
            MaxThreeColor(4);
        }        
    }

    #region action

    /// <summary>
    /// Covers the tiles with color[6], enables their colliders and places three or four indicators
    /// at y 2.5. It then paints each indicator from the same palette index as tile poscolor[i].
    /// Example: a two-color round with maxcolor 4 and mincolor 1 gives indicators 4, 4, 1.
    /// </summary>
    public void Action_Memorize()
    {        
        SoundManager._Instance.ButtonClickSound();        
        resetNameIndi();
        // isFourColor is still set at this point because it is cleared only further down.
        if (!isFourColor)
        {
            upperColorIndi[0].transform.position = new Vector3(-0.78f, 2.5f, 0);
            upperColorIndi[1].transform.position = new Vector3(0.05f, 2.5f, 0);
            upperColorIndi[2].transform.position = new Vector3(0.83f, 2.5f, 0);            
            for (int i = 0; i < 3; i++)
            {
                positions[i].GetComponent<BoxCollider>().enabled = true;
                upperColorIndi[i].SetActive(true);
                upperColorIndi[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                positions[poscolor[i]].GetComponent<Renderer>().material.color = color[6];
            }            
        }
        else
        {
            upperColorIndi[0].transform.position = new Vector3(-1.2f, 2.5f, 0);
            upperColorIndi[1].transform.position = new Vector3(-0.37f, 2.5f, 0);
            upperColorIndi[2].transform.position = new Vector3(0.41f, 2.5f, 0);
            upperColorIndi[3].transform.position = new Vector3(1.23f, 2.5f, 0);
            for (int i = 0; i < 4; i++)
            {
                positions[i].GetComponent<BoxCollider>().enabled = true;
                upperColorIndi[i].SetActive(true);
                upperColorIndi[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                positions[poscolor[i]].GetComponent<Renderer>().material.color = color[6];
            }            
        }     
        if (isTwoColor)
        {
            for (int i = 0; i < 2; i++)
            {
                upperColorIndi[i].GetComponent<Renderer>().material.color = color[maxcolor];
                upperColorIndi[i].gameObject.name = color[maxcolor] + string.Empty;
            }
            upperColorIndi[2].GetComponent<Renderer>().material.color = color[mincolor];
            upperColorIndi[2].gameObject.name = color[mincolor] + string.Empty;
            isTwoColor = false;
        }
        else if (isThreeColor)
        {
            isThreeColor = false;
            for (int i = 0; i < 3; i++)
            {
                upperColorIndi[i].GetComponent<Renderer>().material.color = color[rndcolor[i]];
                upperColorIndi[i].gameObject.name = color[rndcolor[i]] + string.Empty;
            }
        }
        else if (isFourColor)
        {
            isFourColor = false;
            if (isFourColor1)
            {
                isFourColor1 = false;
                for (int i = 0; i < 2; i++)
                {
                    upperColorIndi[i].GetComponent<Renderer>().material.color = color[maxcolor];
                    upperColorIndi[i].gameObject.name = color[maxcolor] + string.Empty;
                }
                for (int i = 2; i < 4; i++)
                {
                    upperColorIndi[i].GetComponent<Renderer>().material.color = color[mincolor];
                    upperColorIndi[i].gameObject.name = color[mincolor] + string.Empty;
                }
            }
            else if (isFourColor2)
            {
                isFourColor2 = false;
                for (int i = 0; i < 2; i++)
                {
                    upperColorIndi[i].GetComponent<Renderer>().material.color = color[rndcolor[i]];
                    upperColorIndi[i].gameObject.name = color[rndcolor[i]] + string.Empty;
                }
                upperColorIndi[2].GetComponent<Renderer>().material.color = color[rndcolor[2]];
                upperColorIndi[2].gameObject.name = color[rndcolor[2]] + string.Empty;
                upperColorIndi[3].GetComponent<Renderer>().material.color = color[rndcolor[2]];
                upperColorIndi[3].gameObject.name = color[rndcolor[2]] + string.Empty;
            }
            else
            {
                isFourColor3 = false;
                for (int i = 0; i < 4; i++)
                {
                    upperColorIndi[i].GetComponent<Renderer>().material.color = color[rndcolor[i]];
                    upperColorIndi[i].gameObject.name = color[rndcolor[i]] + string.Empty;
                }
            }
        }
        // Hidden so memorizing happens once per round; MemBtnDelay shows it again for the next
        // round.
        membtn.SetActive(false);
    }    

    #endregion

    #region TColorAlgo
    /// <summary>
    /// Draws rndcolor and keeps the larger of its first two values as maxcolor for tiles
    /// poscolor[0] and poscolor[1]. Example: values 2 and 5 give maxcolor 5 and mincolor 2; callers
    /// paint the remaining tiles with mincolor.
    /// </summary>
    public void MaxTwoColor()
    {        
        rndcolor = Unique.UniqeRandomArray(6, 0, 6);        
        if (rndcolor[0] > rndcolor[1])
        {
            maxcolor = rndcolor[0];
            mincolor = rndcolor[1];
        }
        else
        {
            maxcolor = rndcolor[1];
            mincolor = rndcolor[0];
        }
        for (int i = 0; i < 2; i++)
        {
            positions[poscolor[i]].GetComponent<Renderer>().material.color = color[maxcolor];
            positions[poscolor[i]].gameObject.name = color[maxcolor] + string.Empty;
        }        
    }

    /// <summary>
    /// Draws a fresh rndcolor and paints the first index tiles, in poscolor order, with
    /// rndcolor[i]. Names get the Color text so taps can be compared with indicator names.
    /// </summary>
    public void MaxThreeColor(int index)
    {
        rndcolor = Unique.UniqeRandomArray(6, 0, 6);
        for (int i = 0; i < index; i++)
        {
            positions[poscolor[i]].GetComponent<Renderer>().material.color = color[rndcolor[i]];
            positions[poscolor[i]].gameObject.name = color[rndcolor[i]] + string.Empty;
        }
    }
    #endregion

    #region ScalingMethod
    /// <summary>
    /// Shrinks tiles 0–3 over 0.3 s when a round ends.
    /// </summary>
    public void ScaleOut()   
    {
        for (int i = 0; i < 4; i++)
            Animation2D.DoAnimate(positions[i].transform, new Vector3(0, 0, 0), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.3f, Vector3.one);            
    }

    /// <summary>
    /// Hides the indicators, disables tile colliders until Action_Memorize, and grows the first
    /// index tiles to full size.
    /// </summary>
    public void ScaleInWithBoxColl(int index)
    {
        for (int i = 0; i < index;i++)
        {
            upperColorIndi[i].SetActive(false);
            positions[i].GetComponent<BoxCollider>().enabled = false;            
            Animation2D.DoAnimate(positions[i].transform, new Vector3(1f, 1f, 1f), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.3f, Vector3.one);            
            upperColorIndi[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }
    #endregion
    /// <summary>
    /// Called once a second; values below 10 get a leading zero, so 5 shows "00:05". The first tick
    /// below 10 pulses the text to 1.2 times its saved scale. At zero it hides the board and tiles,
    /// cancels itself, resets names and shows the shared counts on the complete screen.
    /// </summary>
    public void CountDown()
    {
        timer--;        
        if (timer >= 10)
            timerval.text = "00:" + timer;
        else
        {            
            if (timer < 10 && !isTimeLess6)
            {
                Animation2D.DoAnimate(timerval.transform, oldtimervalscale * 1.2f, Animation2D.AnimationMode.LocalScale, true, 0f, animcurve, 0.5f, Vector3.one);
                isTimeLess6 = true;
            }            
            timerval.text = "00:0" + timer;
        }        
        if (timer == 0)
        {
            scoreboard.SetActive(false);
            DeActivateObject();
            CancelInvoke("CountDown");            
            resetNamePos();
            resetNameIndi();
            Animation2D.StopAndRemoveAllAnimations(timerval.transform);                 
            TimeUp_Over.Instance.ShowComplateScreen(TapColorClickObject.correct, TapColorClickObject.incorrect,"tap the color".TranslateIfAvailable ());            
        }
    }


    #region Action
    /// <summary>
    /// timer is not reset here; Start and Action_Replay set it. DeActive shows the tiles after 0.5
    /// s, the first round is generated after 0.3 s, and the first tick comes after 1 s.
    /// </summary>
    public void Action_Play()
    {
        SoundManager._Instance.PlayingFxSoundsWithForce(playbtn);
        timerval.text = "00:" + timer;
        corscore.text = "0";
        incorscore.text = "0";               
        StartCoroutine("DeActive");
        Invoke("GenTwoThreePosColor", 0.3f);
        InvokeRepeating("CountDown", 1.0f, 1.0f);
        scoreboard.SetActive(true);
        Animation2D.DoAnimate(helpscr.transform, new Vector3(helpscr.transform.position.x, 10, helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);
    }

    /// <summary>
    /// Resets the timer, its scale and pulse guard, the shared click counters and the round flags.
    /// It also puts the tiles back at their Start positions at zero scale.
    /// </summary>
    public void Action_Replay()
    {        
        SoundManager._Instance.ButtonClickSound();   
        StartCoroutine("Active");        
        Animation2D.DoAnimate(helpscr.transform, new Vector3(helpscr.transform.position.x, 0, helpscr.transform.position.z), Animation2D.AnimationMode.Position, false, 0f, animcurve, 0.5f, Vector3.one);        
        TimeUp_Over.Instance.HideComplateScreen();
		timerval.transform.localScale=oldtimervalscale;
        isTimeLess6 = false;
        timer = completetime;        
        TapColorClickObject.correct = 0;
        TapColorClickObject.incorrect = 0;
        TapColorClickObject.matchNo = 0;
        isTwoColor = isThreeColor = isFourColor = isFourColor1 = isFourColor2 = isFourColor3 = false;
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i].transform.position = oldpositions[i];
            positions[i].transform.localScale = Vector3.zero;
        }
    }

    public void Action_NextLvl()
    {        
        SoundManager._Instance.ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel + 1);
    }    
    #endregion

    #region Utility
    /// <summary>
    /// Plain names never equal a color string, so tiles left out of a round cannot match an
    /// indicator.
    /// </summary>
    public void resetNamePos()
    {        
        string[] namelist = {"Pos1","Pos2","Pos3","Pos4","Pos5","Pos6"};
        for(int i=0;i < namelist.Length;i++)
            positions[i].gameObject.name = namelist[i];
    }

    public void resetNameIndi()
    {
        string[] namelist = { "rndC1", "rndC2", "rndC3", "rndC4", "rndC5", "rndC6" };
        for (int i = 0; i < namelist.Length; i++)
            upperColorIndi[i].gameObject.name = namelist[i];
    }

    public void DeActivateObject()
    {
        for (int i = 0; i < positions.Length; i++)
            positions[i].SetActive(false);
        for (int i = 0; i < upperColorIndi.Length; i++)
            upperColorIndi[i].SetActive(false);        
        membtn.SetActive(false); 
    }
    #endregion
    #region Enumerator
    /// <summary>
    /// Hides the setting panel now; after 0.5 s it shows the black quad and hides the tiles,
    /// indicators and button.
    /// </summary>
    IEnumerator Active() 
    {
        SoundManager._Instance.Extra_AudioSource.Play();
        setting.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        blackquad.SetActive(true);
        DeActivateObject();
    }

    /// <summary>
    /// After 0.5 s it hides the black quad and shows the button, setting panel and all tiles.
    /// </summary>
    IEnumerator DeActive()
    {             
        SoundManager._Instance.Extra_AudioSource.Play();                   
        yield return new WaitForSeconds(0.5f);
        blackquad.SetActive(false);
        membtn.SetActive(true);
        setting.SetActive(true);
        for (int i = 0; i < positions.Length; i++)
            positions[i].SetActive(true);
    }

    /// <summary>
    /// Shows the memorize button 0.5 s after a round is generated, while the tiles scale in.
    /// </summary>
    IEnumerator MemBtnDelay()
    {
        yield return new WaitForSeconds(0.5f);
        membtn.SetActive(true);
    }

    #endregion
}
