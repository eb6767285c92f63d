/*
 * Holds the flow game's grid as rows of tile objects, with a parallel integer value per tile, and
 * places level pieces on it. Each Set method parents a piece to the tile at (x,y), puts it 0.1
 * units in front along z, and records a value. That value is 1 for an entry, 3 for an exit, 2 for
 * a middle star, or a caller-given value for a bomb. RemoveMiddleStarPoint clears a start or end
 * cell, spins the middle star, and trims the shared path. After 0.7 seconds it moves a piece to a
 * new tile and hides the star. Instance is set in Awake.
 */
using PRIDALIN;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridManager : MonoBehaviour {

	public static GridManager Instance;
	/// <summary>
	/// Indexed as Data[x].Grid[y] and Data[x].value[y]. DrawPath scans it as 4 by 4, so it needs at
	/// least four rows of four tiles.
	/// </summary>
	public Flow_dataX[]	Data;
    public PRIDALINAnimationCurve animCurve;

    StartEndObject se;

	void Awake()
	{
		Instance =this;
	}
     
	public void SetEntryPoint(int x,int y, GameObject StartPoint)
	{
		StartPoint.transform.parent = Data[x].Grid[y].transform;
		StartPoint.transform.position = new Vector3 (Data[x].Grid[y].transform.position.x, Data[x].Grid[y].transform.position.y,Data[x].Grid[y].transform.position.z - 0.1f);
		Data[x].value [y] = 1;
	}

	public void SetExitPoint(int x,int y, GameObject EndPoint)
	{
		EndPoint.transform.parent = Data[x].Grid[y].transform;
		EndPoint.transform.position = new Vector3 (Data[x].Grid[y].transform.position.x, Data[x].Grid[y].transform.position.y,Data[x].Grid[y].transform.position.z - 0.1f);
		Data[x].value [y] = 3;
	}

	public void SetMiddleStartPoint(int x,int y, GameObject MiddlePoint)
	{
		MiddlePoint.transform.parent = Data[x].Grid[y].transform;
		MiddlePoint.transform.position = new Vector3 (Data[x].Grid[y].transform.position.x, Data[x].Grid[y].transform.position.y,Data[x].Grid[y].transform.position.z - 0.1f);
		Data[x].value [y] = 2;
	}

    public void SetBombPoint(int x, int y, GameObject bomb, int value)
    {
        bomb.transform.parent = Data[x].Grid[y].transform;
        bomb.transform.position = new Vector3(Data[x].Grid[y].transform.position.x, Data[x].Grid[y].transform.position.y, Data[x].Grid[y].transform.position.z - 0.1f);
        Data[x].value[y] = value;
    }

    public void RemoveMiddleStarPoint( int x, int y,   GameObject EndPoint,int value)
    {
        // A value of 1 clears the cell at the level's start coordinates; any other value clears
        // the end coordinates.
        if (value == 1)
        {
            Data[LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].sX].value[LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].sY] = 0;
        }
        else
        {
            Data[LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].eX].value[LevelDesign.Instance.SEObject.objPnt[LevelDesign.levelNo].eY] = 0;
        }

        LevelDesign.Instance.SEObject._middleStarObject.transform.parent = null;

        Animation2D.DoAnimate(LevelDesign.Instance.SEObject._middleStarObject.transform, new Vector3(0, 0, -359f), Animation2D.AnimationMode.LocalEulerAngles, false, 0, animCurve, 0.6f, Vector3.one);

        int len = PathToSeftyManager.Instance.PathList.Count;
        // Starts at len - 2 so the last tile in PathList stays, while every earlier tile turns
        // yellow and is removed. With one tile or none, nothing is removed.
        for (int i = len - 2; i >= 0; i--)
        {
            PathToSeftyManager.Instance.PathList[i].GetComponent<Renderer>().material.mainTexture = PathToSeftyManager.Instance.TextureYellow;
            PathToSeftyManager.Instance.PathList.RemoveAt(i);
        }

        StartCoroutine(MoveStar(x, y, EndPoint,value));
    }

    IEnumerator MoveStar(int x, int y, GameObject EndPoint, int value)
    {
        // Waits 0.7 seconds, slightly longer than the 0.6 second spin started above.
        yield return new WaitForSeconds(0.7f);

        EndPoint.transform.parent = Data[x].Grid[y].transform;
        EndPoint.transform.position = new Vector3(Data[x].Grid[y].transform.position.x, Data[x].Grid[y].transform.position.y, Data[x].Grid[y].transform.position.z - 0.1f);
        Data[x].value[y] = value;
        LevelDesign.Instance.SEObject._middleStarObject.SetActive(false);
    }
}

[System.Serializable]
public class Flow_dataX
{
	/// <summary>
	/// Grid and value are parallel arrays: value[y] holds the state of Grid[y].
	/// </summary>
	public GameObject[] Grid;
	public int[] value;
}
