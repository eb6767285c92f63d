using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The player's input that the games can switch off: no press, no key and no touch while not enabled.
	/// </summary>
	public static class InputX
	{
		public static bool enabled = true;

		public static Vector3 mousePosition
		{
			get { return Input.mousePosition; }
		}

		public static int touchCount
		{
			get { return enabled ? Input.touchCount : 0; }
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return enabled && Input.GetKeyUp(key);
		}

		public static bool GetMouseButton(int button)
		{
			return enabled && Input.GetMouseButton(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return enabled && Input.GetMouseButtonDown(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return enabled && Input.GetMouseButtonUp(button);
		}
	}
}
