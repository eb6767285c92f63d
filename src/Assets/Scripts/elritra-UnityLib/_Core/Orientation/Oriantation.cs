/*
 * Lazily loads the Oriantation asset from Resources by name and caches it in a static field; when
 * none is found it creates an in-memory instance instead.
 */
using UnityEngine;
public class Oriantation : ScriptableObject
{
    public const string AssteName = "Oriantation";
    public const string AsstePath = "OBTATIA/Resources";
    public const string AssetExtension = ".asset";
	public _oriantation oriantation;
    private static Oriantation instance = null;
    public static Oriantation Instance
    {
		get 
		{
			if(instance == null)
			{
				instance = Resources.Load(AssteName) as Oriantation;
            	if(instance == null)
				{
					instance = ScriptableObject.CreateInstance<Oriantation>();
				}
			}
			else
			{
				// Logged on every access after the first.
				Debug.Log("CreateInstance Found");
			}
            return instance;
        }
    }
}
