/*
 * Holds a list of named colours; on start it logs each name, then asks Unique for a set of random
 * integers between min and max, plus a further set drawn with UniqList passed in, and logs the
 * first set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorDescp : MonoBehaviour
{

    public List<CustmeColor> MyColor;
    public GameObject[] Obj;
    public TextMesh[] Tx;
    public int max;
    public int min;
    public int len;
    public int[] UniqList;
    public int[] ExpactList;
    public int[] MyRandomNos;
    // Use this for initialization
    void Start()
    {
        for (int I = 0; I < MyColor.Count; I++)
        {
            Debug.Log( MyColor[I]._Name);
        }
        GenrateNext();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    public void GenrateNext()
    {
        UniqList = Unique.UniqeRandomArray(len, min,max);

        // The count passed is never above 1: with min 0, max 10 and len 4 it is Min(1, 6) = 1, and
        // it falls to 0 or below once len reaches max - min.
        MyRandomNos = Unique.UniqeRandomArrayExpact(Mathf.Min(1, max - min - len), min, max, UniqList);

        for (int I = 0; I < len; I++)
        {
            Debug.Log( UniqList[I]);
        
        }
    

    }
   }
/// <summary>
/// Serializable, so the entries of MyColor can be edited in the Inspector as name and colour pairs.
/// </summary>
[System.Serializable]
public class CustmeColor
{
    public string _Name;
    public Color _Color;
}
