/*
 * Handles one digit tile in a swipe grid: pressing a tile starts a path, and dragging onto tiles
 * extends or shortens it while SwipeOnDigit keeps the running digit sum. The path is held in
 * SwipeOnDigit's shared used dictionary, which maps a step number (key) to the tile's grid
 * position.
 */
using UnityEngine;

public class IndexManger : MonoBehaviour {

	int index;
	int[] currentIndex;
	Renderer thisRenderer;
	Material mat;

	TextMesh currentTextMesh;
	// Use this for initialization
	void Start () {
		currentTextMesh = GetComponentInChildren<TextMesh> ();
		currentIndex = new int[2];
		// The tile's number comes from its object name.
		index = int.Parse(gameObject.name);
		thisRenderer = GetComponent<Renderer>();
		mat = thisRenderer.material;
	}

	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown()
	{
		currentIndex = SwipeOnDigit.instance.GetIndexOf (gameObject);
		mat.color = Color.blue;
		SwipeOnDigit.additionAnswer += int.Parse (currentTextMesh.text);
		SwipeOnDigit.key++;
		// Each added tile raises key by one and is stored under that key, so keys stay consecutive
		// from the first step.
		SwipeOnDigit.instance.used.Add (SwipeOnDigit.key, currentIndex);
	}

	void OnMouseEnter()
	{
		// Dragging only acts after a path has been started with a click.
		if (SwipeOnDigit.key > -1) {
			currentIndex = SwipeOnDigit.instance.GetIndexOf (gameObject);
			int[] prevoius = SwipeOnDigit.instance.used [SwipeOnDigit.key];

			if (ContainsValue (currentIndex)) {
				int idx = GetIndexOf (currentIndex);
				// Re-entering the tile just before the last one steps back: with keys 0:(0,0),
				// 1:(0,1) and 2:(0,2), entering (0,1) gives idx 1, so (0,2) is whitened, its digit
				// is subtracted and it is removed.
				if (idx == SwipeOnDigit.key - 1) {
					int[] tempArr = SwipeOnDigit.instance.used [SwipeOnDigit.key];
					SwipeOnDigit.instance.grid [tempArr [0], tempArr [1]].GetComponent<Renderer> ().material.color = Color.white;
					SwipeOnDigit.additionAnswer -= int.Parse (SwipeOnDigit.instance.grid [tempArr [0], tempArr [1]].GetComponentInChildren<TextMesh> ().text);
					SwipeOnDigit.instance.used.Remove (SwipeOnDigit.key);
					SwipeOnDigit.key--;
				}
			} else {
				// Only a tile next to the last one, one row or one column away, is added; from
				// (2,3), the tile (2,4) is accepted and (3,4) is not.
				if ((currentIndex [0] == prevoius [0] && (currentIndex [1] == prevoius [1] + 1 || currentIndex [1] == prevoius [1] - 1))
					|| (currentIndex [1] == prevoius [1] && (currentIndex [0] == prevoius [0] + 1 || currentIndex [0] == prevoius [0] - 1))) {
					SwipeOnDigit.additionAnswer += int.Parse (currentTextMesh.text);
					SwipeOnDigit.key++;
					SwipeOnDigit.instance.used.Add (SwipeOnDigit.key, currentIndex);
					mat.color = Color.blue;
				}
			}
		}
	}
	bool ContainsValue(int[] a)
	{
		bool contain = false;
		foreach (int[] arr in SwipeOnDigit.instance.used.Values) {
			if (a [0] == arr [0] && a [1] == arr [1]) {
				contain = true;
				break;
			}
		}
		return contain;
	}

	/// <summary>
	/// Looks up keys 0 through Count-1, which match the consecutive step numbers, and returns -1
	/// when the position is not in the path.
	/// </summary>
	int GetIndexOf(int[] a)
	{
		int j = -1;
		for (int k = 0; k < SwipeOnDigit.instance.used.Keys.Count; k++) {
			int[] arr = SwipeOnDigit.instance.used [k];
			if (a [0] == arr [0] && a [1] == arr [1]) {
				j = k;
				break;
			}
		}
		return j;
	}
}
