using UnityEngine;

/// <summary>
/// The trains of the train game; caches each one's road at start.
/// </summary>
public class Flow_Data : MonoBehaviour
{
	public static Flow_Data Instance;
	public FreeFlow_Data[] Data;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		for (int i = 0; i < Data.Length; i++)
		{
			Data[i].Cache();
		}
	}

	public FreeFlow_Data Find(int id)
	{
		for (int i = 0; i < Data.Length; i++)
		{
			if (Data[i].GetHashID() == id)
			{
				return Data[i];
			}
		}
		return null;
	}
}
