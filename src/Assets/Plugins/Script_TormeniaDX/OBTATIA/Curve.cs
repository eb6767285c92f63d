/*
 * Two components that only hold animation curves, one per axis or a single curve; their lifecycle
 * methods are empty.
 */
using UnityEngine;

public class Curve : MonoBehaviour {

	public AnimationCurve CurveX;
	public AnimationCurve CurveY;
	public AnimationCurve CurveZ;

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
public class ObjectGroup : MonoBehaviour
{
	public AnimationCurve curve;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
