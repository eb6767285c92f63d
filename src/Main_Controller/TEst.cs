/*
 * Runs a 4x4 memory round: 0.1 s after each enable it builds the grid, picks level 1, 2 or 3 at
 * random and places that level's three bomb points. BtnMemorized hides the bombs, sets the same
 * level's entry, middle and exit points and starts the game. ResetBombFire shows the bombs again,
 * and one second later ChangeLevel clears the round and loads bombs for a different level.
 */
using UnityEngine;
using PRIDALIN;

public class TEst : MonoBehaviour
{
	FreeFlow_Data data1;
	public GameObject btnMemorized;
	public static TEst Instance;
	[HideInInspector]
	public int X;
	[HideInInspector]
	public int Y;
	private int rndlvl;
	private int prvlvl;
	private int totalTrainReached;
	private void Awake()
	{
		Instance = this;
	}
	void OnEnable()
	{
		Invoke("StartX", 0.1f);
	}
	void StartX()
	{
		Grid_GeneratorX.Instance.Create(4, 4, 1.5f, transform);

		data1 = Flow_Data.Instance.Data[0];

		// Integer Random.Range excludes the upper bound, so this yields 1, 2 or 3, matching
		// LoadLevel's three cases.
		rndlvl = Random.Range(1, 4);
		prvlvl = rndlvl;

		LoadLevel(rndlvl);
	}

	private void AllPathsConnected()
	{
		Debug.Log("Path Connected");
	}


	private void LoadLevel(int lvl)
	{
		switch (lvl)
		{
			case 1:
				LevelDesignX.Instance.SetBombPoint(0, 2, data1);
				LevelDesignX.Instance.SetBombPoint1(2, 2, data1);
				LevelDesignX.Instance.SetBombPoint2(3, 1, data1);
				Debug.Log("Bomb Load1");
				break;
			case 2:
				LevelDesignX.Instance.SetBombPoint(0, 1, data1);
				LevelDesignX.Instance.SetBombPoint1(2, 0, data1);
				LevelDesignX.Instance.SetBombPoint2(2, 2, data1);
				Debug.Log("Bomb Load2");
				break;
			case 3:
				LevelDesignX.Instance.SetBombPoint(0, 2, data1);
				LevelDesignX.Instance.SetBombPoint1(1, 0, data1);
				LevelDesignX.Instance.SetBombPoint2(2, 2, data1);
				Debug.Log("Bomb Load3");
				break;
			default:

				break;
		}
	}
	private void LoadLevelData(int lvl)
	{
		switch (lvl)
		{
			case 1:
				LevelDesignX.Instance.SetTrainEntryPoint(1, 0, data1);
				LevelDesignX.Instance.SetStarMidlePoint(1, 2, data1);
				LevelDesignX.Instance.SetTrainExitPoint(3, 3, data1);
				// X and Y always equal the middle point's coordinates for the loaded level.
				X = 1;
				Y = 2;
				Debug.Log("Load1");
				break;

			case 2:
				LevelDesignX.Instance.SetTrainEntryPoint(3, 0, data1);
				LevelDesignX.Instance.SetStarMidlePoint(3, 3, data1);
				LevelDesignX.Instance.SetTrainExitPoint(1, 2, data1);
				X = 3;
				Y = 3;
				Debug.Log("Load2");
				break;

			case 3:
				LevelDesignX.Instance.SetTrainEntryPoint(3, 1, data1);
				LevelDesignX.Instance.SetStarMidlePoint(0, 1, data1);
				LevelDesignX.Instance.SetTrainExitPoint(1, 3, data1);
				X = 0;
				Y = 1;
				Debug.Log("Load3");
				break;
			default:
				Debug.Log("Default");
				break;

		}
	}
	public void BtnMemorized()
	{
		totalTrainReached = 0;
		data1.Reset();
		// Assigning replaces any earlier handler, so only AllPathsConnected is called.
		LevelDesignX.Instance.onConnectedAllPaths = new LevelDesignX.OnConnectedAllPaths(AllPathsConnected);
		// Uses rndlvl so the route matches the bombs that were shown.
		LoadLevelData(rndlvl);
		data1.bombObj.GetComponent<Renderer>().enabled = false;
		data1.bombObj1.GetComponent<Renderer>().enabled = false;
		data1.bombObj2.GetComponent<Renderer>().enabled = false;
		btnMemorized.SetActive(false);
		LevelDesignX.Instance.StartGame();
	}

	public void ResetBombFire()
	{
		data1.bombObj.GetComponent<Renderer>().enabled = true;
		data1.bombObj1.GetComponent<Renderer>().enabled = true;
		data1.bombObj2.GetComponent<Renderer>().enabled = true;
		// Leaves the bombs visible for one second before the level changes.
		Invoke("ChangeLevel", 1f);
	}
	public void ChangeLevel()
	{
		DestroyObject();
		data1.ResetBomb(false);
		btnMemorized.SetActive(true);
		rndGenerate();
		data1.ResetBomb(true);
		Debug.Log("Random Level" + rndlvl);
		data1.bombObj.GetComponent<Renderer>().enabled = true;
		data1.bombObj1.GetComponent<Renderer>().enabled = true;
		data1.bombObj2.GetComponent<Renderer>().enabled = true;
		LevelDesignX.Instance.StopGame();
		GridManagerX.Instance.ResetID();
		LoadLevel(rndlvl);
	}
	private void rndGenerate()
	{
		// Retries by recursion until the draw differs from the last level, e.g. prvlvl 2: drawing
		// 2 retries, drawing 3 sets both fields to 3.
		int rndX = Random.Range(1, 4);
		if (prvlvl == rndX)
		{
			Debug.Log("ABC" + prvlvl);
			rndGenerate();
		}
		else
		{
			rndlvl = rndX;
			prvlvl = rndlvl;
		}
	}

	private void DestroyObject()
	{
		data1.MiddleStarObj.SetActive(false);
		data1.targetObj.SetActive(false);
		data1.trainObj.SetActive(false);
	}
}
