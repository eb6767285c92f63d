/*
 * Sets this object's scale once at start to the main orthographic camera's world view size, height
 * twice orthographicSize, width height times aspect.
 */
using UnityEngine;
using OBTATIA;

public class ScreenSize : MonoBehaviour {

	void Awake () {
	
	}
	
	void Start () {
		float height = Camera.main.orthographicSize*2.0f;
		float  width = height *Camera.main.aspect;
		transform.localScale = new Vector3 (width,height,1);
	}
	void Update () {
	
	}
}
