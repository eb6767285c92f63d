/*
 * Places each flow's train, star, exit and bomb markers on grid cells, then polls the first
 * registered flow for star pickup, bomb hits and path completion. Level setup calls
 * SetTrainEntryPoint, which appends the flow to the session list. The star and bomb checks look
 * only at index 0, and all three coroutines need at least one registered flow. StartGame raises
 * three activity flags and starts three polling coroutines by name; the star and bomb coroutines
 * clear their own flags when they fire, and Reset or StopGame stop all three by the same names.
 * The marker setters tag cells with the flow's hash ID, which Main_Controller reads back to pick
 * the flow to drag.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
using System.Collections.Generic;

public class LevelDesignX : PRIDALINSingleton<LevelDesignX>
{
	private bool _isPathAtStar;
	/// <summary>
	/// Flows in the order SetTrainEntryPoint registered them; index 0 is the one the coroutines
	/// check first.
	/// </summary>
	private List<FreeFlow_Data> m_trainsDataInSessions = new List<FreeFlow_Data>();
	private int m_totalConnectedPath;

	#region OnConnectedAllPaths Event
	public delegate void OnConnectedAllPaths();
	/// <summary>
	/// Checked only for null in CheckLevelComplete, where a missing listener is logged as an error.
	/// </summary>
	public OnConnectedAllPaths onConnectedAllPaths;
	#endregion OnConnectedAllPaths Event

	private bool m_isGameActive;
	private bool m_isStartActive;
	private bool m_isBombActive;
	FreeFlow_Data data;

	#region public methods
	/// <summary>
	/// Clears the flags and the flow list, then stops the coroutines. StopCoroutine with a string
	/// only stops coroutines that were started with the same string, which is how StartGame starts
	/// them.
	/// </summary>
	public void Reset()
	{
		m_isGameActive = false;
		m_isStartActive = false;
		m_isBombActive = false;
		m_trainsDataInSessions.Clear();
		StopCoroutine("CheckCollectStar");
		StopCoroutine("CheckLevelComplete");
		StopCoroutine("CheckBombFire");
	}

	public int totalTrains { get { return m_trainsDataInSessions.Count; } }

	/// <summary>
	/// Polls every 0.1 s until flow 0 reports its star reached. It then rebuilds that flow at the
	/// cell given by TEst's X and Y through RemoveStarMiddlePoint, clears the star flag and ends.
	/// It throws if no flow was registered.
	/// </summary>
	public IEnumerator CheckCollectStar()
	{
		while (true)
		{
			if (m_trainsDataInSessions[0].IsStarConnected())
			{
				Debug.Log("Check Start Connected CALL");
				RemoveStarMiddlePoint(TEst.Instance.X, TEst.Instance.Y, Flow_Data.Instance.Data[0]);
				StopCoroutine(CheckCollectStar());
				m_isStartActive = false;
				break;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	#region IsBombFire
	/// <summary>
	/// Polls every 0.1 s for a hit on any of flow 0's three bombs. On a hit it clears the drawn
	/// path and resets the bomb state. It also stops the level-complete poll, so a bombed path
	/// cannot finish the level, then clears the bomb flag and ends.
	/// </summary>
	public IEnumerator CheckBombFire()
	{
		while (true)
		{
			if (m_trainsDataInSessions[0].IsBombFire() || m_trainsDataInSessions[0].IsBombFire1() || m_trainsDataInSessions[0].IsBombFire2())
			{
				Debug.Log("Is Bomb Fire CALL");
				RemoveLine(TEst.Instance.X, TEst.Instance.Y, Flow_Data.Instance.Data[0]);
				TEst.Instance.ResetBombFire();
				StopCoroutine(CheckBombFire());
				StopCoroutine("CheckLevelComplete");
				m_isBombActive = false;
				break;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	#endregion IsBombFire

	/// <summary>
	/// Polls once per second. If flow 0 is connected, its line is cleared and the level is
	/// advanced. Otherwise it counts the connected flows and ends with the game flag cleared once
	/// that count equals the number of flows; for example, three flows with two connected keep it
	/// waiting.
	/// </summary>
	public IEnumerator CheckLevelComplete()
	{
		while (true)
		{
			int m_totalTrains = m_trainsDataInSessions.Count;
			int m_totalConnected = 0;

			if (m_trainsDataInSessions[0].IsPathConnected())
			{
				RemoveLine(TEst.Instance.X, TEst.Instance.Y, Flow_Data.Instance.Data[0]);
				Debug.Log("CAll Level Complete");
				TEst.Instance.ChangeLevel();
				break;
			}
			else
			{
				for (int i = 0; i < m_totalTrains; i++)
				{
					if (m_trainsDataInSessions[i].IsPathConnected())
					{
						m_totalConnected++;
					}
				}

				if (m_totalConnected == m_totalTrains)
				{
					if (onConnectedAllPaths == null)
						Debug.LogError("No Listener Added to FreeFlow_LevelDesign.onConnectedAllPaths");
					else
					{
						Debug.Log("Total Train Connected");
					}

					m_isGameActive = false;
					break;
				}
				else
				{
					yield return new WaitForSeconds(1f);
				}
			}
		}
	}

	public bool IsGameActive()
	{
		return m_isGameActive;
	}

	public bool IsStartActive()
	{
		return m_isStartActive;
	}
	public bool IsBombActive()
	{
		return m_isBombActive;
	}

	/// <summary>
	/// Call this after the entry points are set: each coroutine runs its first step inside
	/// StartCoroutine, and that step already indexes flow 0.
	/// </summary>
	public void StartGame()
	{
		m_isGameActive = true;
		m_isStartActive = true;
		m_isBombActive = true;
		StartCoroutine("CheckCollectStar");
		StartCoroutine("CheckLevelComplete");
		StartCoroutine("CheckBombFire");
	}

	/// <summary>
	/// Registers the flow and puts its train on the entry cell. The cell becomes the flow's current
	/// and start cell, takes the flow's road material, and is tagged with the flow's hash ID so a
	/// press on it starts a drag. The train sits 2 units along -z, one unit more than the star and
	/// exit markers.
	/// </summary>
	public void SetTrainEntryPoint(int x, int y, FreeFlow_Data data)
	{
		m_trainsDataInSessions.Add(data);
		data.Activate(true);
		GridX entryPointGrid = GridManagerX.Instance.Find(x, y);
		data.grid = entryPointGrid;
		data.startGrid = entryPointGrid;
		entryPointGrid.SetUserID(data.GetHashID());
		data.trainObj.transform.position = entryPointGrid.GridCell.transform.position - Vector3.forward * 2f;
		ScreenX.PixelPerfectQuad(data.trainTransfrom, 1f);
		// Scale is multiplied, not assigned. For example, a sizeOfCell of 1.5 gives a factor of
		// 0.6 × 1.5 = 0.9.
		data.trainObj.transform.localScale *=  0.6f * Grid_GeneratorX.Instance.sizeOfCell;
		entryPointGrid.GridCell.GetComponent<Renderer>().sharedMaterial = data.RoadBlockMaterial;
		Debug.Log("Entry Point");
	}

	/// <summary>
	/// Puts the star marker on a cell and tags that cell with the flow's ID, so pressing the star
	/// also picks this flow. The marker is scaled by 0.8 of the cell size, against 0.6 for the
	/// train.
	/// </summary>
	public void SetStarMidlePoint(int x, int y, FreeFlow_Data data)
	{
		GridX starMidleGrid = GridManagerX.Instance.Find(x, y);

		data.starMidleGrid = starMidleGrid;
		data.MiddleStarObj.SetActive(true);
		starMidleGrid.SetUserID(data.GetHashID());
		data.MiddleStarObj.transform.position = starMidleGrid.GridCell.transform.position - Vector3.forward;
		ScreenX.PixelPerfectQuad(data.MiddleStarObj.transform, 1f);
		data.MiddleStarObj.transform.localScale *= 0.8f * Grid_GeneratorX.Instance.sizeOfCell;
		Debug.Log("Middle Point");
	}

	/// <summary>
	/// Sets the flow's target cell and reserves it for this flow's exit besides tagging it.
	/// Main_Controller stops extending the path once the flow's last cell equals this target.
	/// </summary>
	public void SetTrainExitPoint(int x, int y, FreeFlow_Data data)
	{
		GridX exitPointGrid = GridManagerX.Instance.Find(x, y);
		data.targetGrid = exitPointGrid;
		exitPointGrid.SetUserID(data.GetHashID());
		exitPointGrid.SetReservedForExit(data.GetHashID());
		data.targetObj.transform.position = exitPointGrid.GridCell.transform.position - Vector3.forward;
		ScreenX.PixelPerfectQuad(data.targetObj.transform, 1f);
		data.targetObj.transform.localScale *= 0.8f * Grid_GeneratorX.Instance.sizeOfCell;
		Debug.Log("Exit Point");
	}

	/// <summary>
	/// Repeats the entry placement on the given cell without adding the flow to the list again. It
	/// then hides the star and all roads, so the path restarts from that cell.
	/// </summary>
	public void RemoveStarMiddlePoint(int x, int y, FreeFlow_Data data)
	{
		data.Activate(true);
		GridX entryPointGrid = GridManagerX.Instance.Find(x, y);
		data.grid = entryPointGrid;
		data.startGrid = entryPointGrid;
		entryPointGrid.SetUserID(data.GetHashID());
		data.trainObj.transform.position = entryPointGrid.GridCell.transform.position - Vector3.forward * 2f;
		ScreenX.PixelPerfectQuad(data.trainTransfrom, 1f);
		data.trainObj.transform.localScale *= 0.6f * Grid_GeneratorX.Instance.sizeOfCell;
		entryPointGrid.GridCell.GetComponent<Renderer>().sharedMaterial = data.RoadBlockMaterial;
		data.MiddleStarObj.SetActive(false);
		data.HideAllRoads();
	}

	/// <summary>
	/// Bomb cells are stored on the flow for the IsBombFire checks but, unlike the other markers,
	/// are not tagged with the flow's ID, so pressing them starts no drag.
	/// </summary>
	public void SetBombPoint(int x, int y, FreeFlow_Data data)
	{
		GridX bombPointGrid = GridManagerX.Instance.Find(x, y);
		data.BombGrid = bombPointGrid;
		data.bombObj.transform.localPosition = bombPointGrid.GridCell.transform.position - Vector3.forward;
		ScreenX.PixelPerfectQuad(data.bombObj.transform, 1f);
		data.bombObj.transform.localScale *= 0.8f * Grid_GeneratorX.Instance.sizeOfCell;
	}

	public void SetBombPoint1(int x, int y, FreeFlow_Data data)
	{
		GridX bombPointGrid1 = GridManagerX.Instance.Find(x, y);
		data.BombGrid1 = bombPointGrid1;
		data.bombObj1.transform.localPosition = bombPointGrid1.GridCell.transform.position - Vector3.forward;
		ScreenX.PixelPerfectQuad(data.bombObj1.transform, 1f);
		data.bombObj1.transform.localScale *= 0.8f * Grid_GeneratorX.Instance.sizeOfCell;
	}

	public void SetBombPoint2(int x, int y, FreeFlow_Data data)
	{
		GridX bombPointGrid2 = GridManagerX.Instance.Find(x, y);
		data.BombGrid2 = bombPointGrid2;
		data.bombObj2.transform.localPosition = bombPointGrid2.GridCell.transform.position - Vector3.forward;
		ScreenX.PixelPerfectQuad(data.bombObj2.transform, 1f);
		data.bombObj2.transform.localScale *= 0.8f * Grid_GeneratorX.Instance.sizeOfCell;
	}

	/// <summary>
	/// Moves the flow's start cell to the given cell and hides its roads, leaving the train and
	/// markers where they are.
	/// </summary>
	public void RemoveLine(int x, int y, FreeFlow_Data data)
	{
		GridX entryPointGrid = GridManagerX.Instance.Find(x, y);
		data.startGrid = entryPointGrid;
		data.HideAllRoads();
	}

	/// <summary>
	/// Stops polling but, unlike Reset, keeps the flags and the registered flows.
	/// </summary>
	public void StopGame()
	{
		StopCoroutine("CheckCollectStar");
		StopCoroutine("CheckLevelComplete");
		StopCoroutine("CheckBombFire");
	}
	#endregion public methods
}
