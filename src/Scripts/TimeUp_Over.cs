using UnityEngine;

/// <summary>
/// The complete screen of each game: the title and the two scores. Its buttons take input again,
/// which the games turn off when their time is up.
/// </summary>
public class TimeUp_Over : MonoBehaviour
{
	public static TimeUp_Over Instance;
	public GameObject CompleteScreen;
	public TextMesh TitleText;
	public TextMesh CorrectText;
	public TextMesh IncorrectText;

	void Awake()
	{
		Instance = this;
	}

	public void ShowComplateScreen(int correct, int incorrect, string game)
	{
		CompleteScreen.SetActive(true);
		PRIDALIN.InputX.enabled = true;
		TitleText.text = game;
		CorrectText.text = correct.ToString();
		IncorrectText.text = incorrect.ToString();
	}

	public void HideComplateScreen()
	{
		CompleteScreen.SetActive(false);
	}
}
