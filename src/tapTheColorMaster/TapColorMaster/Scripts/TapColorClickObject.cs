/*
 * Scores taps on the color tiles. A tile's name carries its color text, and a tap matches when
 * that name equals the name of the indicator at matchNo, so tiles must be tapped in indicator
 * order. The static counters are shared by all tiles; TapTheColor sets maxcount and reads correct
 * and incorrect at time up. Both a finished round and a single miss start the next round through
 * ScaleIn2.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class TapColorClickObject : MonoBehaviour {
    public PRIDALINAnimationCurve animcurve;
    /// <summary>
    /// Index of the next indicator to match; it returns to 0 when a round ends or a tap misses.
    /// </summary>
    public static int matchNo;
    public static int correct;
    public static int incorrect;
    /// <summary>
    /// Tiles per round, 3 or 4, set by TapTheColor.
    /// </summary>
    public static int maxcount;
	// Use this for initialization
	void Start () {        
        correct = 0;
        incorrect = 0;        
	}

	void OnMouseDown () 
    {
        // The name is read as four comma-separated numbers inside parentheses. The substring
        // length ends one character before ")", so the last character inside is dropped. Any part
        // that fails to parse leaves 0 in that channel.
        string boxname = gameObject.name;        
        int from = boxname.IndexOf("(");
        int to = boxname.IndexOf(")") - from - 2;        
        string result = boxname.Substring(from + 1, to);
        string[] splitValues = result.Split(","[0]);
        float f1, f2, f3, f4;
        float.TryParse(splitValues[0], out f1);
        float.TryParse(splitValues[1], out f2);
        float.TryParse(splitValues[2], out f3);
        float.TryParse(splitValues[3], out f4);        
        // Matching is by name, so any tile of the expected color counts, even when two tiles share
        // that color.
        if (boxname.Equals(TapTheColor.instance.upperColorIndi[matchNo].name)) {
            // Disabling the collider keeps one tile from counting twice in a round.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Animation2D.DoAnimate(TapTheColor.instance.upperColorIndi[matchNo].transform, new Vector3(0, 0, 0), Animation2D.AnimationMode.LocalScale, false, 0f, animcurve, 0.3f, Vector3.one);            
            // Repaints the tile with its parsed color, undoing the cover color from
            // Action_Memorize.
            gameObject.GetComponent<Renderer>().material.color = new Color(f1, f2, f3, f4);
            SoundManager._Instance.PlayExtraForceWithForce(TapTheColor.instance.correctSound);
            matchNo++;
            // Example: with maxcount 3, the third correct tap makes matchNo 3, which ends the
            // round and adds one to correct.
            if (matchNo == maxcount) {
                matchNo = 0;                
                TapTheColor.instance.ScaleOut();  
                correct++;
                TapTheColor.instance.corscore.text = correct + string.Empty;
                print(correct);
                StartCoroutine(ScaleIn2(correct));                
            }
        }
        else {
            print("Not Match");
			VibrateDevice.DoVibrate();
            incorrect++;
            SoundManager._Instance.PlayExtraForceWithForce(TapTheColor.instance.incorrectSound);            
            TapTheColor.instance.incorscore.text = incorrect + string.Empty;
            gameObject.GetComponent<Renderer>().material.color = new Color(f1, f2, f3, f4);           
            NotMatch();
            StartCoroutine("Incorrect");
        }	
	}

    /// <summary>
    /// After more than 10 completed rounds (correct of 11 or more), the next round uses four tiles
    /// via TwoFourPosColor; otherwise it uses three. Indicators are hidden and set back to 0.5
    /// scale between two 0.3 s waits.
    /// </summary>
    IEnumerator ScaleIn2(int cor)
    {        
        if (cor > 10)
        {
            yield return new WaitForSeconds(0.3f);            
            for (int i=0; i < 4; i++)
            {
                TapTheColor.instance.upperColorIndi[i].SetActive(false);
                TapTheColor.instance.upperColorIndi[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            yield return new WaitForSeconds(0.3f);
            TapTheColor.instance.TwoFourPosColor();
        }        
        else
        {
            yield return new WaitForSeconds(0.3f);            
            for (int i = 0; i < 3; i++)
            {
                TapTheColor.instance.upperColorIndi[i].SetActive(false);
                TapTheColor.instance.upperColorIndi[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            yield return new WaitForSeconds(0.3f);
            TapTheColor.instance.GenTwoThreePosColor();
        }        
    }

    IEnumerator Incorrect()
    {
        for (int j = 0; j < 6; j++)
        {
            yield return new WaitForSeconds(0.02f);
            // Colour subtraction is per channel, so alpha drops by 1 and is restored every 0.02 s,
            // six times.
            GetComponent<Renderer>().material.color -= new Color(0, 0, 0, 1);
            yield return new WaitForSeconds(0.02f);
            GetComponent<Renderer>().material.color += new Color(0, 0, 0, 1);
        }
    }

    public void NotMatch()    
    {
        for (int i = 0; i < 4; i++)
            TapTheColor.instance.positions[i].GetComponent<BoxCollider>().enabled = false;
        matchNo = 0;
        StartCoroutine(ScaleIn2(correct));
    }
}
