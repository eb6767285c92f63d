/*
 * Keeps the shared VibrateDevice.IsVibrate flag in step with a clickable toggle whose renderer
 * shows the VibrateOn or VibrateOff texture, picked from the flag on Start.
 */
using UnityEngine;

public class CheckVibrate : MonoBehaviour 
{
	public Texture2D VibrateOn;
	public Texture2D VibrateOff;
	
	void Start ()
	{
		if(VibrateDevice.IsVibrate==true)
		{	GetComponent<Renderer>().material.mainTexture=VibrateOn;}
		else
		{
          	GetComponent<Renderer>().material.mainTexture=VibrateOff;
		}
	}
	
	/// <summary>
	/// Each click flips the flag first and then shows the texture matching its new value.
	/// </summary>
	public void OnMouseUpAsButton()
	{
		if(VibrateDevice.IsVibrate==true)
		{
			VibrateDevice.IsVibrate=false;
			GetComponent<Renderer>().material.mainTexture=VibrateOff;
		}
			
		else
		{
		VibrateDevice.IsVibrate=true;
		GetComponent<Renderer>().material.mainTexture=VibrateOn;
			
		}
	}
		
	
	void Update () 
	{
	}
}
