// Stand-in for the maker's utility (PRIDALIN.Utility): keeps its objects under one persistent "PRIDALIN" object.
using UnityEngine;

namespace PRIDALIN.Utility
{
	public static class PRIDALINHandling
	{
		public static void MakeChildOfPRIDALIN(Transform t)
		{
			GameObject root = GameObject.Find("PRIDALIN");
			if (root == null)
			{
				root = new GameObject("PRIDALIN");
				Object.DontDestroyOnLoad(root);
			}
			t.parent = root.transform;
		}
	}
}
