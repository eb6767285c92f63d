/*
 * Keeps a registry of every GridX so cells can be found by coordinates and have their owner IDs
 * cleared together; Grid_GeneratorX.Create empties it before building a new grid.
 */
using UnityEngine;
using System.Collections.Generic;



 
public class GridManagerX : PRIDALINSingleton<GridManagerX> {
	
	FreeFlow_Data data;
	List<GridX> m_allGeneratedGrids = new List<GridX> ();
	private GridManagerX(){}
	~GridManagerX()
	{
		m_allGeneratedGrids.Clear ();
		System.GC.Collect ();
	}
	public void Add(GridX o)
	{
		if (!m_allGeneratedGrids.Contains (o)) {
			m_allGeneratedGrids.Add(o);
		}
	}
	public void Clear()
	{
		m_allGeneratedGrids.Clear ();
	}
	/// <summary>
	/// Linear search that returns the first cell at (x, y), or null.
	/// </summary>
	public GridX Find(int x,int y)
	{
		for (int i = 0; i < m_allGeneratedGrids.Count; i++) {
			var grid = m_allGeneratedGrids[i];
			if(grid.X == x && grid.Y == y)
			{
				return grid;
			}
		}
		return null;
	}
	public void ResetID()
	{
		for (int i = 0; i < m_allGeneratedGrids.Count; i++) {
			m_allGeneratedGrids[i].SetUserID(-1);
		}
	}
	
	
	
}
