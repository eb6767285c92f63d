/*
 * Turns mouse input into path drawing. A press on a cell tagged with a flow's ID starts a drag of
 * that flow. On each frame of the drag, the cell under the pointer is appended when the flow
 * accepts it, and a release ends the drag. The drag state lives in m_isDragginTrain and
 * m_currentTrainData, which OnTrainDragStarted sets and OnTrainDragEnded clears.
 */
using UnityEngine;
using PRIDALIN;

/// <summary>
/// Main controller script should handle main logics like current object .
/// </summary>
public class Main_Controller : PRIDALINSingleton<Main_Controller>
{
	/// <summary>
	/// Set in Awake, alongside the inherited singleton instance.
	/// </summary>
	public static Main_Controller instance;
	private bool m_isDragginTrain;
	private GridX m_startGrid;
	private FreeFlow_Data m_currentTrainData;

	public bool stop_hand_indication = false;
	private GridX m_lastGrid;

	void Awake()
	{
		stop_hand_indication = false;
		instance = this;
	}

	#region OnTrainDragStartedEvent
	/// <summary>
	/// Clears the Parent link of the flow's current cell before dragging from it; the flow's grid
	/// must not be null.
	/// </summary>
	public void OnTrainDragStarted(FreeFlow_Data trainData)
	{
		Debug.Log("Start Drag");
		stop_hand_indication = true;
		m_currentTrainData = trainData;
		m_isDragginTrain = true;
		m_startGrid = trainData.grid;
		trainData.grid.Parent = null;
	}
	#endregion OnTrainDragStartedEvent

	/// <summary>
	/// When InputX is disabled nothing is cleared, so the drag stays active.
	/// </summary>
	public void OnTrainDragEnded(FreeFlow_Data trainData)
	{
		if (PRIDALIN.InputX.enabled)
		{
			m_isDragginTrain = false;

			GridX grid = trainData.grid;

			// Walks the Next chain from the flow's cell to its end; a null starting cell would
			// throw here.
			do
			{
				grid = grid.Next;

			} while (grid != null);

			m_currentTrainData = null;
		}
	}

	void Update()
	{
		bool isMouseUpEvent = PRIDALIN.InputX.GetMouseButtonUp(0);

		// The release is handled first and returns, so no cell is added on the release frame.
		if (isMouseUpEvent && m_isDragginTrain && m_currentTrainData != null)
		{
			OnTrainDragEnded(m_currentTrainData);
			return;
		}

		if (m_isDragginTrain)
		{
			Vector2 mousePos = PRIDALIN.InputX.mousePosition;
			FreeFlow_GridValue gridValue = Grid_GeneratorX.Instance.GetGridIndex(mousePos);
			GridX mouseGrid = GridManagerX.Instance.Find(gridValue.x, gridValue.y);

			// A cell is added only if it exists, is not the flow's last cell, passes IsOverlapping
			// and IsValidMove, and the path has not yet reached its target. Once lastGrid equals
			// targetGrid, every later cell is refused.
			if (mouseGrid != null &&
					!mouseGrid.isEqualTo(m_currentTrainData.lastGrid) &&
					!m_currentTrainData.IsOverlapping(mouseGrid) &&
					m_currentTrainData.IsValidMove(mouseGrid) &&
					!m_currentTrainData.targetGrid.isEqualTo(m_currentTrainData.lastGrid))
			{
				m_currentTrainData.AddNode(mouseGrid);
			}
		}
		else
		{
			bool isMouseDownEvent = PRIDALIN.InputX.GetMouseButtonDown(0);

			if (isMouseDownEvent)
			{
				Vector2 mousePos = PRIDALIN.InputX.mousePosition;
				FreeFlow_GridValue gridValue = Grid_GeneratorX.Instance.GetGridIndex(mousePos);
				GridX grid = GridManagerX.Instance.Find(gridValue.x, gridValue.y);

				if (grid != null)
				{
					int userID = grid.GetUserID();

					// -1 marks a cell that no flow has claimed; SetUserID in LevelDesignX claims
					// entry, star and exit cells.
					if (userID != -1)
					{
						FreeFlow_Data trainData = Flow_Data.Instance.Find(userID);

						if (trainData != null)
						{
							OnTrainDragStarted(trainData);
						}
					}
				}
			}
		}
	}

	public void ClearCurrData()
	{
	}
}
