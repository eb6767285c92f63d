/*
 * Parses a number from this object's name after its first character and reports clicks to
 * ReflactionGame.
 */
using UnityEngine;
using PRIDALIN;
public class RefpathClick : MonoBehaviour 
{
	public int val;
	public GameObject RefObj;
	void Start()
	{
		string bname = gameObject.name;
		val = int.Parse (bname.Remove(0,1));
	}
	void OnMouseDown()
	{
		if(InputX.enabled)
		{
			ReflactionGame.Instance.LightEndClicked (val);
		}
	}
}
