using Xunit;

// What the tests check of the pieces every scene has (apart from Scene.cs, which the example builds with)
public static partial class Scene
{
	// The complete screen is shown with the game's title and both scores
	public static void Over(string title, string right = "1", string wrong = "1")
	{
		Assert.True(TimeUp.CompleteScreen.activeSelf);
		// Both scores default to "1", the tally after one right and one wrong answer.
		Assert.Equal(new[] { title, right, wrong }, new[] { TimeUp.TitleText.text, TimeUp.CorrectText.text, TimeUp.IncorrectText.text });
	}
}
