/*
 * Drives each round of a grid memory puzzle. A round first shows three bombs. Pressing the
 * memorized button hides them and places start, middle-star and end markers from the same
 * ObjectPoint layout. Layouts are indexed by the static levelNo, so objPnt needs at least five
 * entries and each bX/bY at least three. LevelComplite and BombFire update the score, pause, then
 * call GenerateLevel, which clears the 4x4 grid, picks a new layout and shows its bombs again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StartEndObject{
	public GameObject StartObject;
	public GameObject EndObject;
	public GameObject _middleStarObject;
	public GameObject[] Bomb;
	public ObjectPoint[] objPnt;
}
[System.Serializable]
public class ObjectPoint{
	public int sX;
	public int sY;
	public int eX;
	public int eY;
	public int mX;
	public int mY;

	public int[] bX;
	public int[] bY;
}

public class LevelDesign : MonoBehaviour {
	public StartEndObject SEObject;
	public static int levelNo;
	public static int prvLevelNo;
	public static int correct;
	public static int inCorrect;
	public TextMesh txtIncorrect;
	public TextMesh txtCorrect;
	public TextMesh txtMemorized;
	public GameObject btnMemorized;
	public Collider MemCollider;
	
	public Material matBombFire;
	public Material SimpleBomb;
	public AudioClip SFX_Incorrect;
	public AudioClip SFX_Correct;
	public AudioClip SFX_PlayButton;

	public static LevelDesign Instance = null;
	void Awake(){
		Instance = this;
	}
	 
	 public void GameStart(){
		// The first round always uses layout 0, and with prvLevelNo also 0 the next generated
		// round cannot repeat it.
		levelNo=0;
	 	prvLevelNo=0;
	 	correct=0;
	 	inCorrect=0;
	 	SetBomb();
	 }

	 public void ButtonMemorized(){
	 	SetObject();
		


		SoundManager._Instance.ButtonClickSound();
		MemorizedButtonActivate(false);
	 }

	void SetBomb(){
		BombActivate(true);
		for(int i=0;i<3;i++){
			// Bomb i gets grid value i-3, so bombs 0, 1 and 2 are stored as -3, -2 and -1;
			// CheckIntraction maps these values back to a bomb index.
			GridManager.Instance.SetBombPoint(SEObject.objPnt[levelNo].bX[i],SEObject.objPnt[levelNo].bY[i],SEObject.Bomb[i],i-3);
		}
	}

	void SetObject(){
		BombActivate(false);
		ObjectActivate(true);

		GridManager.Instance.SetEntryPoint(SEObject.objPnt[levelNo].sX,SEObject.objPnt[levelNo].sY,SEObject.StartObject);
		GridManager.Instance.SetMiddleStartPoint(SEObject.objPnt[levelNo].mX,SEObject.objPnt[levelNo].mY,SEObject._middleStarObject);
		GridManager.Instance.SetExitPoint(SEObject.objPnt[levelNo].eX,SEObject.objPnt[levelNo].eY,SEObject.EndObject);
	}

	public void GenerateLevel(){
		Reset();
		GenerateRandomNumber();
		SetBomb();
	
	}

	/// <summary>
	/// Range(0,5) yields 0 to 4, and a repeat of the previous layout is redrawn recursively, so two
	/// rounds in a row never share a layout; for example, after layout 2 the next is one of 0, 1, 3
	/// or 4.
	/// </summary>
	public void GenerateRandomNumber(){
		int x=Random.Range(0,5);
		if(x==prvLevelNo){
			GenerateRandomNumber();
			return;
		}
		else{
			levelNo=x;
			prvLevelNo=levelNo;
		}
	}

	public IEnumerator LevelComplite(){
		CountAndDisplayCorrectPoint();
		yield return new WaitForSeconds(1.0f);
		GenerateLevel();
	}
	
	public IEnumerator BombFire(int value){
		CountAndDisplayIncorrectPoint();
		BombActivate(true);
		// BombActivate resets every bomb to SimpleBomb, so the fire material must be set after it;
		// the loop then blinks that bomb three times, 0.1 seconds per blink.
		SEObject.Bomb[value].GetComponent<Renderer>().material=matBombFire;
		for(int i=0;i<3;i++){
			SEObject.Bomb[value].SetActive(false);
			yield return new WaitForSeconds(0.05f);
			SEObject.Bomb[value].SetActive(true);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.2f);
		GenerateLevel();
		
	}

	public void Reset(){
		for(int i=0,iNum=PathToSeftyManager.Instance.PathList.Count;i<iNum;i++){
			PathToSeftyManager.Instance.PathList[i].GetComponent<Renderer>().material.mainTexture=PathToSeftyManager.Instance.TextureYellow;	
		}

		ObjectActivate(false);
		BombActivate(false);

		for(int i=0;i<4;i++){
			for(int j=0;j<4;j++){
				// Zeroing the grid values removes bombs and markers from the hit test before the
				// next layout is written.
				GridManager.Instance.Data[i].value[j]=0;
			}
		}
		MemorizedButtonActivate(true);
	}

	public void ObjectActivate(bool active){
		SEObject.StartObject.SetActive(active);
		SEObject.EndObject.SetActive(active);
		SEObject._middleStarObject.SetActive(active);
	}

	public void BombActivate(bool active){
		for(int i=0;i<3;i++){
			SEObject.Bomb[i].GetComponent<Renderer>().enabled=active;
			SEObject.Bomb[i].GetComponent<Renderer>().material=SimpleBomb;
		}
	}

	void MemorizedButtonActivate(bool active){
		btnMemorized.GetComponentInChildren<Renderer>().enabled=active;
		MemCollider.enabled=active;
		txtMemorized.gameObject.SetActive(active);	
	}

	 public  void CountAndDisplayCorrectPoint(){
		correct++;
		txtCorrect.text = string.Empty+correct;
		SoundManager._Instance.PlayVocalForceWithForce(SFX_Correct);
	}

	 public void CountAndDisplayIncorrectPoint(){
		inCorrect++;
		txtIncorrect.text = string.Empty+inCorrect;
		SoundManager._Instance.PlayVocalForceWithForce(SFX_Incorrect);
		VibrateDevice();

	}

	
	void VibrateDevice(){
		Handheld.Vibrate ();	
	}
}
