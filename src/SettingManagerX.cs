/*
 * Forwards sound toggles to SoundManager and loads scenes by build index, playing a click sound
 * before each scene change; Awake exposes the most recently awakened instance through a static
 * field.
 */
using UnityEngine;

public class SettingManagerX : MonoBehaviour 
{

	public static SettingManagerX instance;
	
	
	void Start () 
	{
	 }
	
	void Awake()
	{
		instance=this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Action_btnBGSound(){
		SoundManager._Instance.Action_SoundBG();
	}

  
    public void Action_btnMainSound()
    {
		SoundManager._Instance.Action_SoundMain();
	}


    public void Action_btnLevel()
    {
        // The click plays before LoadLevel switches the scene.
        SoundManager._Instance.ButtonClickSound();
		Application.LoadLevel(2);
    }

    public void Action_btnNextLevel()
    {
        SoundManager._Instance.ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel+1);
    }

    public void Action_btnPrvLevel()
    {
        SoundManager._Instance.ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel-1);
    }
}
