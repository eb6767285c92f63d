/*
 * Keeps the vibration setting in PlayerPrefs under "Vibrate" as 0 or 1, and vibrates only when it
 * is on.
 */
using UnityEngine;

public static class VibrateDevice 
{
	private static bool  _isVibrate = false;
	
	public static bool IsVibrate 
	
	{	get 
		{
	 		int savedVibrate = 0;
			if(PlayerPrefs.HasKey("Vibrate"))
			{
				Debug.Log("_isVibrate"+_isVibrate);
				savedVibrate = PlayerPrefs.GetInt("Vibrate");
				if(savedVibrate == 0)
				{
					_isVibrate = false;
				}
				else
				{
					_isVibrate = true;
				}
			}
			else
			{
				// When no value has been saved, vibration counts as on and 1 is written at once.
				_isVibrate = true;
				
				Debug.Log("Defualt _isVibrate"+_isVibrate);
				PlayerPrefs.SetInt("Vibrate",1);
				PlayerPrefs.Save();
				
			}
			
			return _isVibrate;
		}
		set 
		{
			_isVibrate = value;

			if(value == false)
				PlayerPrefs.SetInt("Vibrate",0);
			else
				PlayerPrefs.SetInt("Vibrate",1);

			PlayerPrefs.Save();
		}
		
	}

	public static void DoVibrate()
	{
		if(IsVibrate)
			Handheld.Vibrate();
	}

}
