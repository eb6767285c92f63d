using UnityEngine;
using OBTATIA;
public class MyDragTest : MonoBehaviour {
	public Camera cam;
	public Transform obj1;
	// Use this for initialization
	void Start () {
		TouchDragManager.Instance.SetCamera(cam);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void AddLisnter()
	{
		obj1.AddDragListener();
		Debug.Log("DragAdded");
	}
	public void AddCurrnlyDrag()
	{
		obj1.AddToCurrentlyDraggingObject();
	}
	public void RemoveDrag()
	{
		obj1.RemoveDragListener();
	}
}
