using UnityEngine;
using System.Collections;

namespace PRIDALIN
{
	/// <summary>
	/// Calls an action after some seconds of game time.
	/// </summary>
	public class CallBackDelay : PRIDALINSingleton<CallBackDelay>
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		public void WaitAndCall(float seconds, System.Action action)
		{
			StartCoroutine(Call(seconds, action));
		}

		IEnumerator Call(float seconds, System.Action action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
