/*
 * Fills arrays with random ints from [Min, Max), redrawing values that match earlier slots; the
 * second variant also rejects values listed in listval, using CheckInVal.
 */
using UnityEngine;

public class Unique {

	

	public static int[]UniqeRandomArray(int size ,int Min ,int Max )
	{
		int[] NewArray = new int[size];

		System.Random Rn = new System.Random();
		int No;
		for (int f = 0; f < size; f++)
		{
			No = Rn.Next(Min, Max);
			for (int i = f; i >= 0; i--)
			{
				if (NewArray[i] == No)
				{
					No = Rn.Next(Min, Max);
					// Setting i to f lets the loop's decrement restart the scan at f-1 for the new
					// draw.
					i = f;
				}
			}
			NewArray[f] = No;
		}
		return NewArray;
	}

	public static int[] UniqeRandomArrayExpact(int size, int Min, int Max,int[] listval)
	{
		int[] NewArray = new int[size];
		System.Random Rn = new System.Random();
		int No;
		for (int f = 0; f < size; f++)
		{
			No = Rn.Next(Min, Max);
			for (int i = f; i >= 0; i--)
			{
				if ((NewArray[i] == No && i < f) || !CheckInVal(No, listval))
				{
					No = Rn.Next(Min, Max);
					// Setting i to f+1 restarts the scan at f, so the new draw is checked against
					// listval again.
					i = f + 1;
				}
			}
			NewArray[f] = No;
		}
		return NewArray;
	}
	/// <summary>
	/// Returns false on the first match and true if n is absent, including for an empty array.
	/// </summary>
	public static bool CheckInVal(int n, int[] _val)
	{
		for (int i = 0; i < _val.Length; i++)
		{
			if (n == _val[i])
				return false;
		}
		return true;
	}
}
