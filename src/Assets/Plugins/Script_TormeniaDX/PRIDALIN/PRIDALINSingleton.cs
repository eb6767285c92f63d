using UnityEngine;

/// <summary>
/// Base of the maker's singletons: Instance is the scene's T, else a new GameObject named after T with T added.
/// </summary>
public class PRIDALINSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType(typeof(T)) as T;
				if (_Instance == null)
				{
					_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _Instance;
		}
	}
}
