/*
 * Creates a persistent ViewManager on first Instance access, guards Init with a static flag so it
 * runs once, and schedules a delayed call after each level load.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    static ViewManager _Instance = null;
    public static ViewManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject go = new GameObject("ViewManager");
                _Instance = go.AddComponent<ViewManager>();
                DontDestroyOnLoad(go);
            }
            return _Instance;
        }
    }
	public static bool initialized;
	public void Init () 
    {
		// The flag is static, so it is shared by every ViewManager instance.
		if(initialized)
        {
            Debug.Log("Already initialized !");
			return;
        }
		
        else
        {
			initialized = true;
		}
	}
	
	void OnLevelWasLoaded()
    {
        Invoke("Checklate", 0.5f);
    }
    void Checklate()
    {
    }
}
