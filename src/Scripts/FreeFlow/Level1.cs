/*
 * Sets up a 4x4 level: shortly after being enabled it builds the grid, places three bombs and
 * starts the game, while ActiveObject places the entry, star and exit cells.
 */
using UnityEngine;

public class Level1 : MonoBehaviour {

	public static Level1 instance;

	FreeFlow_Data data1;
	int totalTrainReached;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		Invoke ("StartX", 0.1f);
	}

	void StartX()
	{
		// The cell size of 1.5 becomes 1.2 after Grid_GeneratorX subtracts 0.3.
		Grid_GeneratorX.Instance.Create (4, 4, 1.5f, transform);
		data1 = Flow_Data.Instance.Data[0];
		LevelDesignX.Instance.SetBombPoint (0, 2, data1);
		LevelDesignX.Instance.SetBombPoint1 (2, 2, data1);
		LevelDesignX.Instance.SetBombPoint2 (1, 3, data1);
		LevelDesignX.Instance.StartGame ();
		totalTrainReached = 0;
	}

	public void ActiveObject()
	{
		LevelDesignX.Instance.SetTrainEntryPoint (2, 0, data1);
		LevelDesignX.Instance.SetStarMidlePoint (0, 1, data1);
		LevelDesignX.Instance.SetTrainExitPoint (3, 3, data1);
	}
}
