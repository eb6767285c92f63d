/*
 * A click sends NoClick with val to RefObject, then shrinks the object to zero scale with its
 * collider off; ZeroToOne grows it back and re-enables the collider after 0.25 seconds.
 */
using UnityEngine;
using PRIDALIN;

public class AddiAddiButton : MonoBehaviour {
	
	public GameObject RefObject;
	public int val;
	public PRIDALINAnimationCurve AC;
	
	void OnMouseDown()
	{
		RefObject.SendMessage("NoClick",val);
		OneToZero();
	}
	
	public void OneToZero()
	{
		Animation2D.DoAnimate(transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, AC, 0.2f, Vector3.one);
		GetComponent<Collider>().enabled = false;
	}
	
	public void ZeroToOne()
	{
		Animation2D.DoAnimate(transform, Vector3.one, Animation2D.AnimationMode.LocalScale, false, 0, AC, 0.2f, Vector3.one);
		Invoke("ColliderOn",0.25f);
	}
	
	void ColliderOn()
	{
		
		GetComponent<Collider>().enabled = true;
		
	}
}
