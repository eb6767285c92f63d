using UnityEngine;
using Xunit;

public class OperationsTest
{
	// The sign that makes "a ? b = c" true, first of + - * / as the game never makes two fit but 2 + 2
	public static int RightSign(OperationManger game)
	{
		int a = int.Parse(game.digit1.text), b = int.Parse(game.digit2.text), c = int.Parse(game.answer.text);
		int[] results = { a + b, a - b, a * b, a / b };
		return System.Array.IndexOf(results, c);
	}

	[Fact]
	public void PlaysARound()
	{
		OperationManger game = Scene.Operations();
		Host.Click(GameObject.Find("Play"));
		Host.Run(1.2f);
		Assert.True(game.equation.activeSelf);
		Assert.Equal("00:60", game.timerDigit.text);

		int right = RightSign(game);
		Host.Click(game.buttons[right].gameObject);
		Assert.Equal("1", game.correctScoreMesh.text);
		Assert.Same(game.SFX_Correct, Scene.Sound.Fx_AudioSource.clip);

		Host.Click(game.buttons[(RightSign(game) + 1) % 4].gameObject);
		Assert.Equal("1", game.incorrectScoreMesh.text);
		Assert.Same(game.SFX_Incorrect, Scene.Sound.Fx_AudioSource.clip);

		Host.Run(60);
		Assert.True(Scene.TimeUp.CompleteScreen.activeSelf);
		Assert.Equal("operations", Scene.TimeUp.TitleText.text);
		Assert.Equal("1", Scene.TimeUp.CorrectText.text);
		Assert.Equal("1", Scene.TimeUp.IncorrectText.text);
		Assert.False(game.playArea.activeSelf);
	}
}
