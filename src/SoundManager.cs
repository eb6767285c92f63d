/*
 * Owns the game's audio sources as a persistent singleton and gates playback on two flags, with 0
 * meaning on and 1 meaning off. The saved preferences use the opposite encoding, 1 for on. Start
 * loads the background setting and applies it through checkSoundstatus. If the saved "AudioPlayer"
 * value is 0, Start also runs the main toggle once. Every toggle also tells
 * PRIDALINPromotionExtraConfig which click clip to use, or null when muted.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour 
{
	public int soundBG;
	public int soundAll;
	public int sound_value_prefs;
	public static bool IsLoaded;
	public AudioSource Vocal_AudioSource;
	public AudioSource Fx_AudioSource;
	public AudioSource Button_AudioSource;
	public AudioSource BG_AudioSource;
	public AudioSource Extra_AudioSource;
	public AudioSource SFX_Loop_AudioSource;
	public AudioSource SFX_Particle_AudioSource;

	
	public Material[] matVocal;
	public Material[] matMainSound;
	public Texture[] texVocal;
	public Texture[] texMainSound;
	public static SoundManager _Instance; 
	public AudioClip ExtraBtnSound;
	
	public AudioClip[] Particle_Sound;
	public AudioClip FullScreenParticleSound1;

	void Awake () 
	{
	 // Both checks run in order: the first instance claims _Instance and persists, while any later
	 // instance fails the second check and destroys its whole GameObject.
	 if (_Instance == null) 
		  {
	      _Instance = this;
	      DontDestroyOnLoad (gameObject);
	      IsLoaded = true;
	      } 
	      if (_Instance != this) 
	      {
	      Destroy(gameObject);
	      }
	}

	
	// Use this for initialization
	void Start () 
	{
		  if(PlayerPrefs.HasKey("AudioBG"))
		  {
		    soundBG = PlayerPrefs.GetInt("AudioBG");
		  } 
		    else
		  {
		  soundBG = 1;
		}	
		
		
		  Debug.Log(soundAll);
		 checkSoundstatus();
		  // soundAll is not read from preferences here. When it starts at 0, this toggle moves it
		  // to the muted state, which matches the saved value of 0.
		  if(PlayerPrefs.GetInt("AudioPlayer", 1) == 0)
		  {
		    Action_SoundMain();
		  }
		
	}
	
	
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnLevelWasLoaded(int level)
	{

			Debug.Log("abc");
	
	}
	
	/// <summary>
	/// Turns the loaded value into the in-memory flag. A saved 1 plays the music and sets soundBG
	/// to 0 (on), and a saved 0 sets it to 1 (off).
	/// </summary>
	void checkSoundstatus()
	{
		
			if(soundBG == 1)
			{ 
			PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.SetConfig  (ExtraBtnSound,1);
				Debug.Log("Audio On");
				BG_AudioSource.Play();
			soundBG=0;
		 
			}
			else
			{
		PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.SetConfig  (null,1);
				soundBG = 1;
			}
			
		    Debug.Log("Sound check"+soundAll+soundBG);
		
		
		
		
	}
	
	
	public void PlayLevelScreenBG()
	{
			// Restarts the background track only while music is on.
			if(soundBG==0)
			{
				BG_AudioSource.Play();
				
			}
	}
	
	
	public void Action_SoundBG(){
	
	Debug.Log("Sound BG"+soundBG);
		// A value of 1 means off, so this branch turns music on at half volume and saves 1; the
		// other branch silences it, saves 0 and marks it off.
		if(soundBG == 1)
		{ 
		
			BG_AudioSource.volume=0.5f;
		    BG_AudioSource.Play();
			PlayerPrefs.SetInt("AudioBG",1);
			soundBG=0;
			PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.SetConfig  (ExtraBtnSound,1);
		}
		else{
	
			PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.SetConfig  (null,1);
		    BG_AudioSource.volume=0;
		    BG_AudioSource.Stop();
			
			PlayerPrefs.SetInt("AudioBG",0);
			soundBG = 1;
		}
	}

public void Action_SoundMain() 
  {
		if(soundAll == 1)
		{ 
		Debug.Log("Start");
		     Vocal_AudioSource.volume =1;
   	         Fx_AudioSource.volume =1;
             Button_AudioSource.volume =1;
		    Extra_AudioSource.volume =1;
			SFX_Loop_AudioSource.volume =1;
			  SFX_Particle_AudioSource.volume =1;
	
    			PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.	SetConfig  (ExtraBtnSound,1);
			
			PlayerPrefs.SetInt("AudioPlayer",1);
	 		soundAll=0;
			// soundAll is already 0 at this point, so the click sound plays as confirmation of
			// unmuting.
			_Instance.ButtonClickSound();
		}
		else{
		 PRIDALIN.Promotion.PRIDALINPromotionExtraConfig.Instance.	SetConfig  (null,1);
				PlayerPrefs.SetInt("AudioPlayer",0);
			soundAll = 1;
			
			Debug.Log("Stop");
					 Vocal_AudioSource.volume =0;
		         Fx_AudioSource.volume =0;
                 Button_AudioSource.volume =0;
		         Extra_AudioSource.volume =0;
		    SFX_Loop_AudioSource.volume =0;
		    SFX_Particle_AudioSource.volume =0;
		}
	 Debug.Log("Sound Main"+soundAll);
   
	 }
	 
		public void Action_Sound_btn() 
		{
		}
	 
	 
	 
	  
	
	  /// <summary>
	  /// The WithForce methods stop whatever the source is playing and start the new clip. The
	  /// WithoutForce ones play only when the source is idle, so the clip already playing wins. All
	  /// of them do nothing while soundAll is 1.
	  /// </summary>
	  public void PlayingFxSoundsWithForce(AudioClip ADClip)
    {
       
		if(soundAll == 0)
		{
		  if(Fx_AudioSource.isPlaying)
		  {
		   Fx_AudioSource.Stop();
		  }
		  		
		      Fx_AudioSource.clip = ADClip;
              Fx_AudioSource.Play();
		}
    }
	
	 public void PlayingFxSoundsWithoutForce(AudioClip ADClip)
    {
	
		if(soundAll == 0)
		{
		  if(!Fx_AudioSource.isPlaying)
		  {
		
		      Fx_AudioSource.clip = ADClip;
              Fx_AudioSource.Play();
		  }
		}
    }
	
	
	
	 public void PlayVocalForceWithForce(AudioClip VocalClip)
    {
       
		if(soundAll == 0)
		{
		  if(Vocal_AudioSource.isPlaying)
		  {
		   Vocal_AudioSource.Stop();
		  }
		  		
		      Vocal_AudioSource.clip = VocalClip;
              Vocal_AudioSource.Play();
		}
    }
	
	 public void PlayVocalForceWithoutForce(AudioClip VocalClip)
    {
	
		if(soundAll == 0)
		{
		  if(!Vocal_AudioSource.isPlaying)
		  {
		
		      Vocal_AudioSource.clip = VocalClip;
              Vocal_AudioSource.Play();
		  }
		}
    }
	
	
	 
	 
	 public void PlayExtraForceWithForce(AudioClip VocalClip)
    {
       
		if(soundAll == 0)
		{
		  if(Extra_AudioSource.isPlaying)
		  {
		   Extra_AudioSource.Stop();
		  }
		  		
		      Extra_AudioSource.clip = VocalClip;
              Extra_AudioSource.Play();
		}
    }
	
	 public void PlayExtraForceWithoutForce(AudioClip VocalClip)
    {
	
		if(soundAll == 0)
		{
		  if(!Extra_AudioSource.isPlaying)
		  {
		
		      Extra_AudioSource.clip = VocalClip;
              Extra_AudioSource.Play();
		  }
		}
    }
	
	
	
	public void ButtonClickSound()
	{
		if(soundAll == 0)
		{
			// PlayOneShot lets rapid clicks overlap instead of cutting each other off.
			Button_AudioSource.PlayOneShot(ExtraBtnSound);
			
		}
	}
	
	
	
	 public void PlaySFX_Loop(AudioClip ADClip)
    {
        
		if(soundAll == 0)
				{
		      if(!SFX_Loop_AudioSource.isPlaying)
		      {
		        SFX_Loop_AudioSource.clip = ADClip;
              SFX_Loop_AudioSource.Play();
		      }
			}
    }
	
	/// <summary>
	/// Not gated on soundAll, so the loop can be stopped while muted.
	/// </summary>
	public void StopSFX_Loop()
	{
		SFX_Loop_AudioSource.Stop();
	}
	
	 public void SFX_Particle(AudioClip ADClip)
    {
        
				if(soundAll == 0)
				{
		     if(!SFX_Particle_AudioSource.isPlaying)
		      {
		        SFX_Particle_AudioSource.clip = ADClip;
              	SFX_Particle_AudioSource.Play();
		      }
			}
    }
	
	/// <summary>
	/// Stops every source except the background one, and ignores the sound flags.
	/// </summary>
	public void AllSoundStop()
	{
		
		
		     Vocal_AudioSource.Stop();
             Fx_AudioSource.Stop();
             Button_AudioSource.Stop();
		     Extra_AudioSource.Stop();
		     SFX_Loop_AudioSource.Stop();
		     SFX_Particle_AudioSource.Stop();
	}
	
	
}
