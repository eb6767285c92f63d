/*
 * Unity component whose Start and Update callbacks are empty, adding no per-frame work.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	void Start ()
	{



	}

	void Update ()
	{




	}


}
