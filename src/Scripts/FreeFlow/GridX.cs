/*
 * A node of a path through the grid: Parent and Next link it into a FreeFlow_Data path, and it
 * holds the owner ID and reservation flags that IsValidMove checks. Each new instance registers
 * itself with GridManagerX.
 */
using UnityEngine;

[System.Serializable]
public class GridX {
	 
	public GridX Parent;
	public GridX Next;
	public int X,Y;

	public GameObject GridCell=null;
	

	Transform m_gridCellTransform;

	public GridX(int x,int y)
	{
		X=x;Y=y;
		GridManagerX.Instance.Add (this);
	}
	~GridX()
	{
		Parent = null;
		Next = null;
		GridCell = null;
	}

	public Transform GridTransform
	{
		get { 
			if(m_gridCellTransform == null)
			{
				m_gridCellTransform = GridCell.transform;
			}
			return m_gridCellTransform;
		}
	}

	bool m_isReserved = false;
	public bool IsReserved()
	{
		
		return m_isReserved;
	}
	public void SetReserved()
	{
		m_isReserved =true;
	}

	/// <summary>
	/// An exit ID of 0 means not reserved, so any ID passes.
	/// </summary>
	public bool IsReservedForExit(int id)
	{
		return m_exitReservedId == id || m_exitReservedId == 0;
	}
	public void SetReservedForExit(int id)
	{
		m_exitReservedId = id;
	}

	int m_exitReservedId = 0;
	/// <summary>
	/// -1 means no path owns the cell.
	/// </summary>
	int m_userID = -1;

	public void ResetUserIDs()
	{
		m_userID =-1;
	}

	public int GetUserID()
	{
		return m_userID;
	}

	public void SetUserID(int userID)
	{
		
		m_userID= userID;
	}

	
	public bool isEqualTo(GridX o){
		return (X ==o.X && Y ==o.Y );
	}
}
