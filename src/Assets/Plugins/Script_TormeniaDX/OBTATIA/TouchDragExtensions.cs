/*
 * Extension methods on Transform that pass each call straight to TouchDragManager.Instance, so any
 * transform can register for dragging, join the current drag, or unregister with a single call.
 */
using UnityEngine;
using PRIDALIN;
namespace OBTATIA
{
	public static class TouchDragExtensions
	{
		public static void AddDragListener(this Transform transform)
		{
			TouchDragManager.Instance.AddListener(transform);
		}
        public static void AddListenerWithIsDraggingByDefault(this Transform transform)
        {
            TouchDragManager.Instance.AddListenerWithIsDraggingByDefault(transform);
        }
        public static void AddToCurrentlyDraggingObject(this Transform transform)
		{
			TouchDragManager.Instance.AddToCurrentlyDraggingObject(transform);
		
		}
		public static void RemoveDragListener(this Transform transform)
		{
			TouchDragManager.Instance.RemoveListener(transform);
		}

    }
	

}
