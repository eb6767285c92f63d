using UnityEngine;

public class ClearTheGL : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        GL.Clear(true, true, Color.clear);
    }
}
