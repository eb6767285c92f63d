/*
 * On start, fills UniqList from Unique.UniqeRandomArrayExpact using len, min, max and ExpactList,
 * then logs the first len values.
 */
using UnityEngine;

public class UniqueTest : MonoBehaviour {
	
	public int max;
	public int min;
	public int len;
	public int[] UniqList;
	public int[] ExpactList;

	
	void Start () {

		UniqList = Unique.UniqeRandomArrayExpact(len, min, max, ExpactList);

		for (int i = 0; i < len; i++)
		{
			Debug.Log(UniqList[i]);
		}

	}
	
	void Update () {
	
	}
	


}
