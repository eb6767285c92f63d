/*
 * Runs a one-minute tap game with a column of pooled water drops and power-ups, each at x = -1 or
 * 1. Each tap moves the umbrella to the tapped side and judges the bottom object. Create builds
 * the pool at Start. ButtonPlay fills the column through ResetGame and starts the timer after half
 * a second. CheckPosibilityForObject scores each tap and recycles the bottom object on success,
 * and UpdateTimer ends the round at zero. Each pooled object sits in exactly one of FreeObjectList
 * and UseObjectList, and UseObjectList[0] is the bottom object being judged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;
using DG.Tweening;

public class ScriptManager : MonoBehaviour
{
    /// <summary>
    /// Pairs a pooled object with its kind: Value 1 is a water drop that scores when caught, and
    /// Value 0 is a power-up that scores when the umbrella is elsewhere.
    /// </summary>
    [System.Serializable]
    public class RainObject
    {
        public GameObject Objects;
        public int Value;
    }
    //Game Objects
    public GameObject WaterDrop;                //WaterDrop Prefeb
    public GameObject Power;                    //PowerUp Prefeb
    public GameObject LeftUmabrela;             //Left Umbrella 
    public GameObject RightUmabrela;            //Right Umbrella
    public GameObject UmbrellaPrent;            //Umbrella Parent
    public GameObject HelpScreen;               //Help Screen (Instruction)
    public GameObject ScoreBoard;               //Score Board (For Correct and Incorrect)
    public GameObject TransprentQuad;           //Black Quad Behind Instruction
    public GameObject SettingParent;            //When Instuction Appear For Hide (Score,Umbrella,Setting)

    //Text Mesh
    public TextMesh txtCorrect;                 //Correct Value Display
    public TextMesh txtIncorrect;               //Incorrect Value Display
    public TextMesh timerDigit;                 //Timer value Display

    //Transfrom
    public Transform Umabrela;                  //For move active umbrella
    public Transform PrefebPrent;               //For active waterdr0p or PowerUp 
    public Transform startTimer;                //start Timer for last 10 sec animation

    //Particle System
    public ParticleSystem WaterDropParticleLeft;//For Left 
    public ParticleSystem WaterDropParticleRight;//Fore right

    //Class
    RainObject WaterDropObj;
    RainObject PowerObj;
    RainObject CurrObject;                      //Current Object for spawn
    public List<RainObject> FreeObjectList = new List<RainObject>();    //List of Free or Taken Object spread in scene
    public List<RainObject> UseObjectList = new List<RainObject>();     //List of Object That is used player has to catch 
    public PRIDALINAnimationCurve animCurve;        //Animation Curve for last 10 sec
    Vector3 OriginTimerScale;                   //Local Scale of startTimer
    Vector3 OriginUmbrellPos;                   //Local Position of Parent of UmbrellPrent
    float screenWidth;                          //to calculate which side umbrel have to sppawn
    float screenWidthHalf;                      //to calculate which side umbrel have to sppawn
    float currPosX;                             //for Catch or Miss object postion 
    /// <summary>
    /// Next spawn height. ResetGame leaves it at 15 after ten steps of 1.5, and recycled objects
    /// appear there before tweening into place.
    /// </summary>
    float currPosY;
    float currPosZ;
    int cntCorrect;                             //Correct counter
    int cntIncorrect;                           //InCorrect counter
    int gameTime;                               //Game Timer start from 60        
    bool _isGameStart;                          //check wheather game is start not
    bool _isLeft;                               //Check weather left or right image is active
    bool _isButton;                             //Frist click for game start


    #region Sound----------------------------------
    public AudioClip SFX_Incorrect;
    public AudioClip SFX_Correct;
    public AudioClip SFX_PlayButton;
    public AudioClip SFX_PopUp;
    #endregion //Sound----------------------------

    /// <summary>
    /// Records the scene index for levelManager and stores the timer scale and umbrella position
    /// that UpdateTimer restores at time-up, then builds the pool.
    /// </summary>
    void Start()
    {
        levelManager.LastLevelLoaded = Application.loadedLevel;//Proper Level Set
        OriginTimerScale = startTimer.localScale;
        OriginUmbrellPos = Umabrela.position;
        screenWidth = Screen.width;
        // Integer division, so an odd width rounds down; for example, 1081 gives 540.
        screenWidthHalf = Screen.width / 2;
        Create();

    }

    /// <summary>
    /// Builds 25 inactive objects in five rounds of four water drops and one power-up, so the pool
    /// holds 20 drops and 5 power-ups.
    /// </summary>
    void Create()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                WaterDropObj = new RainObject();
                WaterDropObj.Objects = Instantiate(WaterDrop) as GameObject;
                WaterDropObj.Value = 1;
                FreeObjectList.Add(WaterDropObj);
                WaterDropObj.Objects.SetActive(false);
            }
            PowerObj = new RainObject();
            PowerObj.Objects = Instantiate(Power) as GameObject;
            PowerObj.Value = 0;
            FreeObjectList.Add(PowerObj);
            PowerObj.Objects.SetActive(false);
        }
    }

    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);     //Last Level for Escape
        }
        // Taps are ignored while _isGameStart is false, unless _isButton is set. That covers the
        // time before Play, the blink after a miss and the time after time-up.
        if (_isGameStart || _isButton)
        {
            if (InputX.GetMouseButtonDown(0))
            {
                // The first tap of a round hides both umbrella hint images that ResetGame turned
                // on.
                if(RightUmabrela.activeInHierarchy)
                {
                    RightUmabrela.SetActive(false);
                    LeftUmabrela.SetActive(false);
                }
                // Umbrella x is snapped to exactly -1 or 1, the same values GenerateRandomNumberX
                // gives the objects, so the exact float comparison in CheckPosibilityForObject can
                // match. A tap exactly on the middle pixel moves nothing but is still judged.
                if (InputX.mousePosition.x < screenWidthHalf)
                {
                    
                    Umabrela.position = new Vector3(-1f,Umabrela.position.y,Umabrela.position.z);
                    _isLeft = true;
                }
                else if (InputX.mousePosition.x > screenWidthHalf)
                {
                    
                    Umabrela.position = new Vector3(1f, Umabrela.position.y, Umabrela.position.z);
                    _isLeft = false;
                }

                StartCoroutine(CheckPosibilityForObject());
            }
        }
    }

    /// <summary>
    /// Returns -1 or 1 with equal odds; Random.Range with ints excludes the upper bound, so it
    /// yields 0 or 1.
    /// </summary>
    int GenerateRandomNumberX()
    {
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// All scoring runs synchronously when the coroutine starts, before its single yield. A water
    /// drop scores when its x equals the umbrella's, and a power-up scores when it does not. A
    /// water drop catch also plays the particle effect on the umbrella's side. Any other case
    /// counts as incorrect and starts the blink. UseObjectList must be non-empty, which holds after
    /// ResetGame.
    /// </summary>
    IEnumerator CheckPosibilityForObject()
    {
        if (UseObjectList[0].Value == 1)                    //Possibilty for getting WaterDrop
        {
            if (UseObjectList[0].Objects.transform.position.x == Umabrela.position.x)
            {
                ChangeObjectPosition();
                cntCorrect++;
                SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Correct);
                if(_isLeft)
                {
                    WaterDropParticleLeft.Play();
                }
                else
                {
                    WaterDropParticleRight.Play();
                }

            }
            else
            {
                StartCoroutine(VibrateDevice());
                cntIncorrect += 1;
                SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Incorrect);
            }
        }
        else if (UseObjectList[0].Objects.transform.position.x != Umabrela.position.x)
        {
            ChangeObjectPosition();
            cntCorrect++;
            SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Correct);
        }
        else
        {
            StartCoroutine(VibrateDevice());
            cntIncorrect += 1;
            SoundManager._Instance.PlayingFxSoundsWithForce(SFX_Incorrect);
        }
        txtCorrect.text = string.Empty + cntCorrect;
        txtIncorrect.text = string.Empty + cntIncorrect;
        yield return null;
    }

    /// <summary>
    /// Moves the bottom object back to the free list and draws a replacement from it. The
    /// replacement is appended at the top, and every queued object tweens to local y = index × 1.5
    /// over 0.15 s, so the column drops one slot. Example: with 15 free objects, the freed one is
    /// appended as index 15, and Range(0, 15) picks only 0–14, so it cannot come straight back.
    /// </summary>
    void ChangeObjectPosition()
    {
        UseObjectList[0].Objects.SetActive(false);
        FreeObjectList.Add(UseObjectList[0]);
        UseObjectList.RemoveAt(0);
        CurrObject = FreeObjectList[UnityEngine.Random.Range(0, FreeObjectList.Count - 1)];
        currPosX = GenerateRandomNumberX();
        UseObjectList.Add(CurrObject);
        FreeObjectList.Remove(CurrObject);
        CurrObject.Objects.SetActive(true);
        // The replacement appears at the stored spawn height before the tween moves it to its
        // slot.
        CurrObject.Objects.transform.position = new Vector3(currPosX,currPosY,currPosZ);
        for (int i = 0; i < UseObjectList.Count; i++)
        {
            UseObjectList[i].Objects.transform.DOLocalMoveY(i * 1.5f, 0.15f);
        }
    }

    /// <summary>
    /// Vibrates and blinks the bottom object twice, 0.05 s off and 0.05 s on each time. Clearing
    /// _isGameStart blocks taps for about 0.2 s.
    /// </summary>
    IEnumerator VibrateDevice()
    {
        Handheld.Vibrate();                                                 //Device Vibration
        _isGameStart = false;
        for (int i = 0; i < 2; i++)
        {
            UseObjectList[0].Objects.SetActive(false);
            yield return new WaitForSeconds(0.05f);
            UseObjectList[0].Objects.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
        _isGameStart = true;
    }

    /// <summary>
    /// Returns every queued object to the pool and zeroes the score. It then lays out ten random
    /// objects at y = 0, 1.5, … 13.5, each at x -1 or 1. This needs at least ten free objects,
    /// which the 25-object pool provides.
    /// </summary>
    void ResetGame()
    {
        HideObject();
        cntCorrect = cntIncorrect = 0;
        txtCorrect.text = string.Empty + cntCorrect;
        txtIncorrect.text = string.Empty + cntIncorrect;
        currPosY = 0;
        UmbrellaPrent.SetActive(true);
        SettingParent.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            CurrObject = FreeObjectList[Random.Range(0, FreeObjectList.Count)];
            UseObjectList.Add(CurrObject);
            FreeObjectList.Remove(CurrObject);
            CurrObject.Objects.SetActive(true);
            currPosX = GenerateRandomNumberX();

            CurrObject.Objects.transform.position = new Vector3(currPosX, currPosY, currPosZ);
            currPosY += 1.5f;
        }
        
        
        LeftUmabrela.SetActive(true);
        RightUmabrela.SetActive(true);
    }

    /// <summary>
    /// Takes the queue length once up front, then moves the front entry to the free list that many
    /// times, emptying the queue in order.
    /// </summary>
    void HideObject()
    {
        for (int i = UseObjectList.Count, j = 0; j < i; j++)
        {
            FreeObjectList.Add(UseObjectList[0]);
            UseObjectList[0].Objects.SetActive(false);
            UseObjectList.RemoveAt(0);
        }
    }

    //-----------Button Event-----------
    //Reset Method are in UpdateTimer

    public void ButtonPlay()
    {
        SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);
        // The help screen slides away over 0.5 s, the same delay Late waits before hiding the
        // backdrop and starting the clock.
        HelpScreen.transform.DOLocalMoveY(11f, 0.5f, true);
        ScoreBoard.SetActive(true);
        _isGameStart = true;
        ResetGame();
        SoundManager._Instance.PlayingFxSoundsWithForce(SFX_PlayButton);
        Invoke("Late",0.5f);
    }

    public void ButtonRetry()
    {
        TimeUp_Over.Instance.HideComplateScreen();
        SoundManager._Instance.ButtonClickSound();

    }

    public void ButtonNext()
    {
        SoundManager._Instance.ButtonClickSound();

        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Starts the 60-second round; the first UpdateTimer call runs one second later and shows 59.
    /// </summary>
    void Late()
    {

        TransprentQuad.SetActive(false);
        gameTime = 60;
        timerDigit.text = "00:" + gameTime.ToString();
        InvokeRepeating("UpdateTimer", 1f, 1f);
    }

    void UpdateTimer()
    {
        gameTime--;
        // Pads single digits, so 9 shows as 00:09.
        if (gameTime >= 10)
            timerDigit.text = "00:" + gameTime.ToString();
        else
            timerDigit.text = "00:0" + gameTime.ToString();

        // At 10 seconds a scale animation starts on the timer; at zero it is stopped and the
        // original scale is restored.
        if (gameTime == 10)
        {
            Animation2D.DoAnimate(startTimer.transform, new Vector3(0.7f, 0.7f, 0.7f), Animation2D.AnimationMode.LocalScale, true, 0f, animCurve, 0.3f, Vector3.one);
        }

        // StopAllCoroutines keeps a running blink from setting _isGameStart back to true after the
        // round has ended.
        if (gameTime == 0)
        {
            CancelInvoke("UpdateTimer");
            StopAllCoroutines();
            SoundManager._Instance.PlayExtraForceWithForce(SFX_PopUp);
            Animation2D.StopAndRemoveAllAnimations(startTimer.transform);
            startTimer.transform.localScale = OriginTimerScale;
            TimeUp_Over.Instance.ShowComplateScreen(cntCorrect, cntIncorrect, "Rain Fall");
            _isGameStart = false;
            // Brings back the help screen and backdrop, empties the column and hides the umbrella
            // and settings, returning the scene to its state before Play.
            HelpScreen.transform.position = new Vector3(0, 0, -0.24f);
            TransprentQuad.SetActive(true);
            ScoreBoard.SetActive(false);
            HideObject();
            Umabrela.position = OriginUmbrellPos;
            UmbrellaPrent.SetActive(false);
            SettingParent.SetActive(false);
        }
    }
}
