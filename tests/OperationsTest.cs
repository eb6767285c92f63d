using System.Linq;
using UnityEngine;
using Xunit;

public class OperationsTest
{
	// The signs (0 to 3 for + - * /) that make the equation "a ? b = c" on the board true
	static int[] Fitting(OperationManger game)
	{
		int a = int.Parse(game.digit1.text), b = int.Parse(game.digit2.text), c = int.Parse(game.answer.text);
		// The index order is + - * /, matching the sign buttons. Division counts only when exact,
		// and int.MinValue stands for no result. 6 ? 3 = 2 gives 9, 3, 18, 2, so only / fits.
		int[] results = { a + b, a - b, a * b, a % b == 0 ? a / b : int.MinValue };
		return Enumerable.Range(0, 4).Where(i => results[i] == c).ToArray();
	}

	// The right sign: the first that fits (only 2 + 2 = 4 fits two, and takes +)
	public static int RightSign(OperationManger game)
	{
		// Throws when no sign fits.
		return Fitting(game)[0];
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

		// Takes the next sign, with 3 wrapping to 0. For 2 + 2 = 4 that is -, which does not fit.
		Host.Click(game.buttons[(RightSign(game) + 1) % 4].gameObject);
		Assert.Equal("1", game.incorrectScoreMesh.text);
		Assert.Same(game.SFX_Incorrect, Scene.Sound.Fx_AudioSource.clip);

		Host.Run(60);
		Scene.Over("operations");
		Assert.False(game.playArea.activeSelf);
	}

	// No equation fits two signs but 2 + 2 = 4 (10 ? 1 = 10 or 4 ? 2 = 2 would be scored wrong for one of them)
	[Fact]
	public void EveryEquationFitsOneSign()
	{
		OperationManger game = Scene.Operations();
		Host.Click(GameObject.Find("Play"));
		Host.Run(1.2f);
		// Each right answer brings the next equation, 500 in all.
		for (int i = 0; i < 500; i++)
		{
			string equation = game.digit1.text + " ? " + game.digit2.text + " = " + game.answer.text;
			Assert.True(Fitting(game).Length == 1 || equation == "2 ? 2 = 4", equation);
			Host.Click(game.buttons[RightSign(game)].gameObject);
		}
		Assert.Equal("500", game.correctScoreMesh.text);
	}
}
