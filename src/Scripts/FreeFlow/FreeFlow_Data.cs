/*
 * Holds one flow's path state and its visuals: lazily built quads for the train, target, star and
 * three bombs, pooled road pieces, and a linked list of GridX cells that runs from grid through
 * Next to lastGrid. AddNode extends that list and IsOverlapping cuts it back to a touched cell.
 * Both then hide every road piece and call CreatePath, which turns the train toward the first step
 * and lays road halves and corner patches along the list. IsValidMove gates each new cell by owner
 * ID, reservation flags and orthogonal adjacency to the tail. Cache must run before any straight
 * road is requested, since new pieces are cloned from Obj_Road.
 */
using UnityEngine;
using System.Collections.Generic;
using PRIDALIN;

[System.Serializable]	
public class FreeFlow_Data
{
	public Texture2D trainTexture;
	public Texture2D targetTexture;
	public Texture2D MiddleStarTexture;
	public Texture2D BombTexture;
	public Texture2D Road;
	public Texture2D StartRoadBlock;

	/// <summary>
	/// Built on the first read of RoadBlockMaterial and reused afterwards.
	/// </summary>
	Material m_roadBlockMaterial=null;

	GameObject m_MiddleStartObj;
	GameObject m_trainObj;
	Transform m_trainTransform;
	GameObject m_targetObj;
	GameObject m_bombObj;
	GameObject m_bombObj2;
	GameObject m_bombObj1;
	[HideInInspector]
	public GameObject Obj_Road;
	[HideInInspector]
	public GameObject Obj_RoadCurved;

	/// <summary>
	/// Pools never shrink; a piece is free for reuse while it is inactive, and HideAllRoads frees
	/// every piece before each rebuild.
	/// </summary>
	List<GameObject> m_curvePatchPool = new List<GameObject>();
	List<GameObject> m_roadObjPool = new List<GameObject>();

	GridX m_grid;
	/// <summary>
	/// Tail of the path; when null, the lastGrid getter falls back to grid.
	/// </summary>
	GridX m_lastGrid;

	public GridX startGrid;
	public GridX targetGrid;
	public GridX starMidleGrid;

	public GridX BombGrid;
	public GridX BombGrid1;
	public GridX BombGrid2;


	/// <summary>
	/// -1 marks an ID that is not cached yet; see GetHashID.
	/// </summary>
	int m_hashID = -1;
	int m_BombID = -1;

	/// <summary>
	/// Drops the tail so lastGrid falls back to grid, hides all road pieces, and deactivates the
	/// train and target, creating them first if they were never read.
	/// </summary>
	public void Reset ()
	{
		m_lastGrid = null;
		HideAllRoads ();
		Activate (false);

	}

	/// <summary>
	/// Uses the backing fields directly, so bombObj, bombObj1 and bombObj2 must each have been read
	/// once before this is called.
	/// </summary>
	public void ResetBomb(bool active )
	{
		m_bombObj.SetActive (active);
		m_bombObj1.SetActive (active);
		m_bombObj2.SetActive (active);
		
	}


	/// <summary>
	/// Reading targetObj and trainObj creates them on first use, so this can also build the quads.
	/// </summary>
	public void Activate(bool active)
	{
		targetObj.SetActive (active);
		trainObj.SetActive (active);
	}
	

	#region singletons


	/// <summary>
	/// Lazily creates one material from StartRoadBlock; later reads return the same instance.
	/// </summary>
	[HideInInspector]
	public Material RoadBlockMaterial {
		get {
			if (m_roadBlockMaterial == null) {
				m_roadBlockMaterial = new Material(Shader.Find("Unlit/Transparent"));
				m_roadBlockMaterial.mainTexture = StartRoadBlock;
			}
			return m_roadBlockMaterial;
		}
	}
	/// <summary>
	/// Each lazily built quad below follows the same steps: a cube primitive under FreeFlowGroup,
	/// its collider destroyed, a new Unlit/Transparent material with the matching texture, then
	/// ScreenX.PixelPerfectQuad on its transform.
	/// </summary>
	public GameObject MiddleStarObj {
		get {
			
			if(m_MiddleStartObj == null)
			{
				m_MiddleStartObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				m_MiddleStartObj.name = "MiddleStar"+GetHashCode();
				m_MiddleStartObj.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				Object.Destroy (m_MiddleStartObj.GetComponent<Collider> ());
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = MiddleStarTexture;
				m_MiddleStartObj.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(m_MiddleStartObj.transform, 1f);
			}
			return m_MiddleStartObj;
		}
	}
	public GameObject trainObj 
	{
		get {
			if(m_trainObj == null)
			{
				m_trainObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				m_trainObj.name = "Train-"+GetHashCode();
				m_trainObj.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				Object.Destroy (m_trainObj.GetComponent<Collider> ());
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = trainTexture;
				m_trainObj.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(m_trainObj.transform, 1f);
			}
			return m_trainObj;
		}
	}

	/// <summary>
	/// Caches the transform of trainObj, which creates the train quad if needed.
	/// </summary>
	public Transform trainTransfrom 
	{
		get {
			if(m_trainTransform == null)
			{
				m_trainTransform = trainObj.transform;
			}
			return m_trainTransform;
		}
	}
	
	public GameObject targetObj 
	{
		get {
			if(m_targetObj == null)
			{
				m_targetObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				Object.Destroy (m_targetObj.GetComponent<Collider> ());
				m_targetObj.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				m_targetObj.name = "Target_"+GetHashID();
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = targetTexture;
				m_targetObj.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(targetObj.transform, 1f);
			}
			return m_targetObj;
		}
	}
	/// <summary>
	/// The three bomb quads share BombTexture, but each gets its own material; all three get the
	/// same name, since each uses GetHashID.
	/// </summary>
	public GameObject bombObj 
	{
		get {
			
			if(m_bombObj == null)
			{
				m_bombObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				Object.Destroy (m_bombObj.GetComponent<Collider> ());
				m_bombObj.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				m_bombObj.name = "Bomb_"+GetHashID();
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = BombTexture;
				m_bombObj.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(bombObj.transform, 1f);
			}
			return m_bombObj;
		}
	}
	public GameObject bombObj2 
	{
		get {
			
			if(m_bombObj2 == null)
			{
				m_bombObj2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
				Object.Destroy (m_bombObj2.GetComponent<Collider> ());
				m_bombObj2.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				m_bombObj2.name = "Bomb_"+GetHashID();
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = BombTexture;
				m_bombObj2.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(bombObj2.transform, 1f);
			}
			return m_bombObj2;
		}
	}
	public GameObject bombObj1
	{
		get {
			if(m_bombObj1 == null)
			{
				m_bombObj1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
				Object.Destroy (m_bombObj1.GetComponent<Collider> ());
				m_bombObj1.transform.parent = Grid_GeneratorX.FreeFlowGroup;
				m_bombObj1.name = "Bomb_"+GetHashID();
				Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
				groundMaterial.mainTexture = BombTexture;
				m_bombObj1.GetComponent<Renderer> ().sharedMaterial = groundMaterial;
				ScreenX.PixelPerfectQuad(bombObj1.transform, 1f);
			}
			return m_bombObj1;
		}
	}


	#endregion


	#region Road

	void HidePatchRoads()
	{
		for (int i = 0; i < m_curvePatchPool.Count; i++) {
			m_curvePatchPool[i].SetActive(false);
		}
	}
	/// <summary>
	/// Returns an inactive pooled corner patch, or clones the scene object named RoadPatch_Exported
	/// into the pool. It then scales the patch uniformly to the height of the first straight road,
	/// so at least one straight road must already exist. With a cell size of 1.2, that road is 0.45
	/// high, so the patch is scaled to 0.45.
	/// </summary>
	public GameObject GetCurvePatchRoad()
	{
		GameObject cp = null;
		
		for (int i = 0; i < m_curvePatchPool.Count; i++) {
			if (!m_curvePatchPool[i].activeInHierarchy) {
				cp = m_curvePatchPool[i];
				break;
			}
		}
		
		if (cp == null) {
			cp = Object.Instantiate(GameObject.Find("RoadPatch_Exported")) as GameObject;
			cp.transform.parent = Grid_GeneratorX.FreeFlowGroup;
			m_curvePatchPool.Add(cp);
			cp.name = "RoadPatch_"+GetHashID();
			Material groundMaterial = new Material (Shader.Find ("Unlit/Transparent"));
			groundMaterial.mainTexture = Road;
			cp.GetComponent<Renderer>().sharedMaterial = groundMaterial;
		}
		var defp = m_roadObjPool[0].transform.localScale;
		cp.transform.localScale = defp.y * Vector3.one;
		cp.SetActive (true);
		return cp;
	}
	/// <summary>
	/// Gets the straight road.
	/// </summary>
	/// <returns>The straight road.</returns>

	public GameObject GetStraightRoad()
	{
		GameObject sr = null;
		
		for (int i = 0; i < m_roadObjPool.Count; i++) {
			if (!m_roadObjPool[i].activeInHierarchy) {
				sr = m_roadObjPool[i];
				break;
			}
		}
		
		// If no road is available in the pool, instantiate a new one.
		if (sr == null) {
			// Clones the hidden template that Cache builds.
			sr = Object.Instantiate(Obj_Road) as GameObject;
			sr.transform.parent = Grid_GeneratorX.FreeFlowGroup;
			Object.Destroy(sr.GetComponent<Collider>());
			m_roadObjPool.Add(sr);
			ScreenX.PixelPerfectQuad(sr.transform, 1f);
			sr.name = "RoadStraight_"+GetHashID();
		}

		// Each piece covers half a cell: with sizeOfCell 1.2, x is 0.6 and y is 0.5 * 0.6 * 1.5 =
		// 0.45. The scale is reset on every call, including for reused pieces.
		Vector3 ps = Vector3.zero;
		ps.z = 1f;
		ps.x = Grid_GeneratorX.Instance.sizeOfCell * 0.5f;
		ps.y = 0.5f * ps.x * 1.5f;
		sr.transform.localScale = ps;
		sr.SetActive (true);
		return sr;
	}
	public void HideAllStraightRoad()
	{
		for (int i = 0; i < m_roadObjPool.Count; i++) 
		{
			m_roadObjPool[i].SetActive(false);
		}
	}
	public void HideAllRoads()
	{
		HideAllStraightRoad ();
		HidePatchRoads ();
	}


	#endregion


	public GridX grid {
		get {
			return m_grid;
		}
		set {
			m_grid = value;
		}
	}

	/// <summary>
	/// When no tail is set, stores and returns grid, so reading lastGrid after Reset starts from
	/// the start cell.
	/// </summary>
	public GridX lastGrid {
		get {
			if(m_lastGrid == null)
			{
				m_lastGrid = m_grid;  
			}
			return m_lastGrid;
		}
		// Setting the tail also turns the start cell's GridCell toward its next cell via Set.
		set {
			m_lastGrid = value;
			Set();
		}
	}


	/// <summary>
	/// Caches GetHashCode as this path's owner ID, which is written on claimed cells and used in
	/// object names; a hash of -1 is simply recomputed on each call.
	/// </summary>
	public int GetHashID()
	{
		if(m_hashID == -1)
		{
			m_hashID = GetHashCode();
		}
		return m_hashID;
	}
	/// <summary>
	/// Cached the same way as GetHashID on the same object, so both return the same value.
	/// </summary>
	public int GetBombID()
	{
		if(m_BombID == -1)
		{
			m_BombID = GetHashCode();
		}
		return m_BombID;
	}

	/// <summary>
	/// Appends lstNode after the tail, claims it with this path's ID and links its Parent back to
	/// the old tail. It reads m_lastGrid directly, so the tail must be set through lastGrid before
	/// the first call. All roads are then redrawn from grid.
	/// </summary>
	public void AddNode(GridX lstNode)
	{
		
		lstNode.SetUserID(GetHashID());
		lstNode.Next = null;
		lstNode.Parent = m_lastGrid;
		
		m_lastGrid.Next = lstNode;
		m_lastGrid = lstNode;
		HideAllRoads ();
		CreatePath();
		
	}
	/// <summary>
	/// These checks compare only the tail's coordinates; they read lastGrid, so a path with no tail
	/// compares the start cell.
	/// </summary>
	public bool IsPathConnected()
	{
		return lastGrid.isEqualTo(targetGrid);
	}

	public bool IsStarConnected()
	{
		Debug.Log (" Star Grid X" + startGrid.X + "Y"+startGrid.Y);
	
		return lastGrid.isEqualTo(starMidleGrid);
	}

	public bool IsBombFire()
	{
		return lastGrid.isEqualTo(BombGrid);
	}
	
	
	public bool IsBombFire1()
	{
		return lastGrid.isEqualTo(BombGrid1);
	}

	public bool IsBombFire2()
	{
		return lastGrid.isEqualTo(BombGrid2);
	}

	

	/// <summary>
	/// Rebuilds every road piece from grid along Next; callers hide all roads first so that pooled
	/// pieces are reused.
	/// </summary>
	void CreatePath()
	{
		
		GridX temp_grid = grid;
		
		// Turns the train toward the first step around z: lower X gives -90, higher X 90, lower Y
		// 0, higher Y 180.
		if(grid.Next!=null){
			if(grid.Next.X!=temp_grid.X){
				if(grid.Next.X < temp_grid.X){
					trainObj.transform.eulerAngles = new Vector3(0,0,-90);
				}else{
					trainObj.transform.eulerAngles = new Vector3(0,0,90);
				}
			}else{
				if(grid.Next.Y < temp_grid.Y){
					trainObj.transform.eulerAngles = new Vector3(0,0,0);
				}else{
					trainObj.transform.eulerAngles = new Vector3(0,0,180);
				}
			}
		}

		
		// The start cell gets no road; drawing begins at its successor.
		temp_grid =  temp_grid.Next;
		
		if(temp_grid ==null){
			return;
		}else{
			do{
				
				bool hasParent = false;
				
				// A middle cell gets two half-cell pieces, one toward its parent and one toward
				// the next cell; the tail gets only the parent half.
				if(temp_grid.Next != null){
					GameObject obj = GetStraightRoad();
					Vector3 toSetEuler =  new Vector3(0,0,90);
					// parentBy points from the parent into this cell, so subtracting it moves
					// toward the parent; a parent at lower X gives right. toSetEuler is 0 for a
					// horizontal link and 90 for a vertical one.
					Vector3 parentBy = Vector3.up;
					if(temp_grid.Parent !=null){
						hasParent = true;
						if(temp_grid.Parent.Y == temp_grid.Y){
							toSetEuler = new Vector3(0,0,0);
							parentBy = Vector3.right;
							if(temp_grid.Parent.X > temp_grid.X){
								parentBy= -parentBy;
							}
						}else{
							if(temp_grid.Parent.Y > temp_grid.Y){
								parentBy =-parentBy;
							}
						}
					}
					// The offset is a quarter cell: with sizeOfCell 1.2, the 0.6-long piece sits
					// 0.3 from the center, spanning from center to edge, and 0.1 toward -z.
					obj.transform.position = temp_grid.GridCell.transform.position -  Grid_GeneratorX.Instance.sizeOfCell *parentBy *0.25f  - Vector3.forward *0.1f; 

					GameObject objX = GetStraightRoad();
					if(hasParent){
						obj.transform.localEulerAngles = toSetEuler;
					}
					
					bool hasNext = false;
					// True only at a turn, where parent and next differ in both X and Y; there
					// parentBy and toSetEuler are recomputed toward the next cell. On a straight
					// run the parent direction is kept, and adding it below reaches the opposite
					// side, where the next cell lies.
					if(temp_grid.Next != null && temp_grid.Parent !=null && temp_grid.Parent.X!=temp_grid.Next.X && temp_grid.Parent.Y != temp_grid.Next.Y){
						
						hasNext = true;
						toSetEuler =  new Vector3(0,0,90);
						parentBy = Vector3.up;
						
						if(temp_grid.Next.Y == temp_grid.Y){
							toSetEuler = new Vector3(0,0,0);
							parentBy = Vector3.right;
							if(temp_grid.Next.X < temp_grid.X){
								parentBy= -parentBy;
							}
						}else{
							if(temp_grid.Next.Y < temp_grid.Y){
								parentBy =-parentBy;
							}
						}
					}
					objX.transform.position = temp_grid.GridCell.transform.position +  Grid_GeneratorX.Instance.sizeOfCell * parentBy *0.25f - Vector3.forward *0.1f; 
					if(hasParent){
						objX.transform.localEulerAngles = toSetEuler;
					}
					{
						
						// A turn also gets a corner patch at the cell center, 0.5 toward -z,
						// further than the 0.1 of the road halves.
						if(hasNext){
							GameObject OBJP = GetCurvePatchRoad();
							OBJP.transform.position = temp_grid.GridCell.transform.position - Vector3.forward *0.5f; 
						}
					}
					
					
				}else{
					// Tail cell: only the half facing its parent is drawn.
					GameObject obj = GetStraightRoad();
					Vector3 toSetEuler =  new Vector3(0,0,90);
					Vector3 parentBy = Vector3.up;
					if(temp_grid.Parent !=null){
						hasParent = true;
						if(temp_grid.Parent.Y == temp_grid.Y){
							toSetEuler = new Vector3(0,0,0);
							parentBy = Vector3.right;
							if(temp_grid.Parent.X > temp_grid.X){
								parentBy= -parentBy;
							}
						}else{
							if(temp_grid.Parent.Y > temp_grid.Y){
								parentBy =-parentBy;
							}
						}
					}
					obj.transform.position = temp_grid.GridCell.transform.position - Grid_GeneratorX.Instance.sizeOfCell * parentBy*0.25f  - Vector3.forward *0.1f; 
					if(hasParent){
						obj.transform.localEulerAngles = toSetEuler;
					}
				}
				temp_grid = temp_grid.Next;
			}while(temp_grid!=null);
		}
	}
	/// <summary>
	/// Rotates the start cell's GridCell with the same direction-to-angle mapping CreatePath uses
	/// for the train; nothing changes while the start has no next cell.
	/// </summary>
	void Set()
	{
		if (m_grid.Next != null) {
			GridX temp_grid = m_grid.Next;
			if (temp_grid.X != m_grid.X) {
				if(temp_grid.X < m_grid.X){
					m_grid.GridCell.transform.localEulerAngles = new Vector3(0,0,-90);
				}else{
					m_grid.GridCell.transform.localEulerAngles = new Vector3(0,0,90);
				}
			}else {
				if(temp_grid.Y < m_grid.Y){
					m_grid.GridCell.transform.localEulerAngles = new Vector3(0,0,0);
				}else{
					m_grid.GridCell.transform.localEulerAngles = new Vector3(0,0,180);
				}
			}
		}
	}

	/// <summary>
	/// Rejects a cell reserved as another path's exit, a cell claimed by another path, a reserved
	/// cell, and any cell not in line with the tail or more than one step away. For a tail at
	/// (1,1): (1,2) passes, (2,2) fails the line check and (1,3) fails the distance check; the
	/// tail's own cell passes.
	/// </summary>
	public bool IsValidMove(GridX m_toCheck){

		if(!m_toCheck.IsReservedForExit(GetHashID()))return false;

		if(m_toCheck.GetUserID()!=GetHashID()&& m_toCheck.GetUserID()!=-1)
		{
			// overlap return false
			return false;
		}

		if(m_toCheck.IsReserved()){
			return false;
		}
		
		if(m_lastGrid.X!=m_toCheck.X && m_lastGrid.Y !=m_toCheck.Y){
			return false;
		}
		
		if(Mathf.Abs(m_lastGrid.X -m_toCheck.X)>1 || Mathf.Abs(m_lastGrid.Y -m_toCheck.Y)>1){
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Walks the path from grid. If m_toCheck is already on it, that node becomes the tail, every
	/// later node's user ID is cleared, the chain is cut after the tail and all roads are redrawn.
	/// Returns false when the cell is not on the path.
	/// </summary>
	public bool IsOverlapping(GridX m_toCheck){
		
		GridX temp_grid = grid;
		do {
			if(m_toCheck.isEqualTo(temp_grid)) {
				
				m_lastGrid = temp_grid;
				
				GridX temped=temp_grid.Next;
				// The later nodes keep their own Next links, which this loop follows to clear each
				// one's ID before the cut.
				do{
					if(temped!=null){
						temped.ResetUserIDs();
						temped =temped.Next;
					}
				
				}while(temped!=null);
				
				m_lastGrid.Next = null;

				HideAllRoads ();
				CreatePath();
				return true;
			}
			temp_grid = temp_grid.Next;
		} while(temp_grid!=null);
		return false;
	
	}

	/// <summary>
	/// Builds the inactive road template cube that GetStraightRoad clones; each clone is activated
	/// only when handed out.
	/// </summary>
	public void Cache()
	{
		GameObject obj_road = GameObject.CreatePrimitive(PrimitiveType.Cube);
		 obj_road.SetActive(false);
		obj_road.name = "RoadBase_"+GetHashID();
		obj_road.transform.parent =Grid_GeneratorX.FreeFlowGroup;
		Material groundMaterial = new Material(Shader.Find("Unlit/Transparent"));
		groundMaterial.mainTexture = Road;
		obj_road.GetComponent<Renderer>().sharedMaterial =groundMaterial;
		obj_road.transform.PixelPerfectScale();
		Obj_Road = obj_road;
	
	}
}
