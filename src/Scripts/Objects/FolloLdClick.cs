using UnityEngine;
using PRIDALIN;

public class FolloLdClick : MonoBehaviour {

	public GameObject RefObject;
	public int val;
	void OnMouseDown () {
		if(InputX.enabled)
		{
			RefObject.SendMessage("QuadClicked",val);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
