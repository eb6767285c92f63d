/*
 * Singleton that enables this object's Level1 component on Start; Memorized forwards to Level1's
 * ActiveObject.
 */
using UnityEngine;
using PRIDALIN;

public class TestData : PRIDALINSingleton<TestData>
{
	public GameObject btnMenorized;
	void Start()
	{
		LoadLevel(1);
	}

	void Update()
	{

	}

	void LoadLevel(int no)
	{
		switch (no)
		{
			case 1:
				gameObject.GetComponent<Level1>().enabled = true;
				break;
		}
	}

	public void Memorized()
	{
		Debug.Log("Call Memorized");
		Level1.instance.ActiveObject();
	}
}
