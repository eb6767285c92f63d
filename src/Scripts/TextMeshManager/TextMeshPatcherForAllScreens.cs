/*
 * Holds a private IdealScreenWeight value of 2000 and no behaviour.
 */
using UnityEngine;

public class TextMeshPatcherForAllScreens : MonoBehaviour {
	private float IdealScreenWeight = 2000;
	
}
