/*
 * Singleton component with empty Start and Update; it holds no state.
 */
using UnityEngine;
using PRIDALIN;

public class LevelManagerX : PRIDALINSingleton<LevelManagerX> {

	void Start () 
	{

    }
	
	void Update ()
    {
	
	}

}
