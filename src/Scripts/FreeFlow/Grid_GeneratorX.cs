/*
 * Builds a rectangular grid of textured cube cells, registers a GridX for each, and maps screen
 * positions back to cell indices through a marker placed on the first cell. Create tears down any
 * previous grid first, and FreeFlowGroup is the shared parent for generated objects.
 */
using UnityEngine;
using PRIDALIN;

public struct FreeFlow_GridValue
{
	public int x,y;
	public FreeFlow_GridValue (int _x,int _y) {
		x=_x;
		y=_y;
	}
	
	/// <summary>
	/// Only negative indices fail; indices past the grid's size still pass.
	/// </summary>
	public bool IsValid(){
		if(x<0) return false;
		if(y<0) return false;
		return true;	
	}
}

public class Grid_GeneratorX : PRIDALINSingleton<Grid_GeneratorX> {

	public Camera fromCamera;
	public Texture2D gridTexture;
	
	GameObject baseGrid;
	
	private static Transform m_freeFlowGroup;
	public 	static Transform FreeFlowGroup {
		get {
			if(m_freeFlowGroup==null)
			{
				// Found by name once and cached statically, so the scene must contain an object
				// named FreeFlowGroup.
				m_freeFlowGroup = GameObject.Find("FreeFlowGroup").transform;
			}
			return m_freeFlowGroup;
		}
	}

	Transform m_centerParent;


	Transform m_firstCellLeftLowerConter;

	void Start () {  
		
	}
	
	void Update () {
		
	}
	void CreateBaseGrid(){
		if (baseGrid == null) {
			baseGrid = GameObject.CreatePrimitive (PrimitiveType.Cube);
			baseGrid.name = "BaseGrid";
			baseGrid.transform.parent = FreeFlowGroup;
			baseGrid.SetActive(false);
			Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
			groundMaterial.mainTexture = gridTexture;
			baseGrid.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
		}
	}

	FreeFlow_GridValue m_noOfGrids ;
	float m_SizeOfCell;
	public float sizeOfCell {
		get{
			return m_SizeOfCell; 
		}
	}

	/// <summary>
	/// Samples the mouse ray 1000 units out and converts that point into the marker's local space.
	/// Because the marker is a child of the first cell, which is scaled by sizeOfCell, one local
	/// unit equals one cell, so flooring gives the index. A local point of (2.7, 1.2) maps to cell
	/// (2, 1).
	/// </summary>
	public FreeFlow_GridValue GetGridIndex(Vector3 mousePosition)
	{

		
		Ray ray = fromCamera.ScreenPointToRay(mousePosition);
		Vector3 p_local = m_firstCellLeftLowerConter.InverseTransformPoint(ray.GetPoint(1000));
		return new FreeFlow_GridValue(Mathf.FloorToInt(p_local.x),Mathf.FloorToInt(p_local.y));
	}

	GameObject GridParent;
	public void Create(
		int cellsX,int cellsY,
		float size,
		Transform centerParent
		) {
		
		LevelDesignX.Instance.Reset ();
		if (GridParent) {
			Object.Destroy(GridParent);
			GridManagerX.Instance.Clear ();
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
		}
		CreateBaseGrid ();
		// The working cell size is 0.3 smaller than requested, so 1.5 gives 1.2; cells are spaced
		// by the same amount they are scaled.
		m_SizeOfCell = size - 0.3f;
		m_centerParent = centerParent;
		m_noOfGrids = new FreeFlow_GridValue (cellsX, cellsY);
		GameObject parent = new GameObject("GridParent");
		GridParent = parent;
		Transform thisParent = parent.transform;
		

		for (int x=0;x<cellsX ; x++) {
			for (int y=0; y<cellsY; y++) {


				GameObject obj = (GameObject)Object.Instantiate (baseGrid);
				obj.transform.parent = thisParent;
				
				// The index marker sits at (-0.5, -0.3) in the first cell's scaled local units.
				if(x==0 && y==0){

					GameObject m_center = new GameObject("m_firstCellLeftLowerConter");
					m_center.transform.parent = obj.transform;
					m_center.transform.localPosition = new Vector3(0-0.5f,0-0.3f,0);
					m_firstCellLeftLowerConter = m_center.transform;
				}

				obj.name = "Grid (" + x + "," + y + ")";
				obj.transform.localPosition = new Vector3 (x, y, 0) * m_SizeOfCell;
				obj.transform.localScale = Vector3.one * m_SizeOfCell;

				GridX grid = new GridX (x, y);
				grid.GridCell = obj;
				// The GridX constructor already registered this cell; Add ignores the repeat.
				GridManagerX.Instance.Add (grid);
				obj.SetActive(true);
			}
		}

		// Centers the cells on their parent, then moves the whole grid to centerParent's position.
		thisParent.CenterOnChildren ();
		parent.transform.position = centerParent.position;
	}
}
