/*
 * Sets an entering collider's TextMesh text to a random integer from 5 to 9.
 */
using UnityEngine;

public class GenrateNOs : MonoBehaviour {


	void OnTriggerEnter(Collider C)
	{
		C.GetComponent<TextMesh>().text = Random.Range(5,10).ToString();
	}
}
