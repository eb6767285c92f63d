/*
 * One level as deserialized from JSON: its start and end point numbers, the GridObj code grid and
 * the Sequance path.
 */
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class ReflactionLevel
{
	public int StartPoint;
	public int EndPoint;
	public int[][] GridObj = new int[5][];
	public int[] Sequance = new int[8];
	public void ReflactionLevelSet(int[][] _val, int _StartPoint,int _EndPoint)
	{
		GridObj = _val;
		StartPoint = _StartPoint;
		EndPoint = _EndPoint;
		Debug.Log(_StartPoint);
	}
}
