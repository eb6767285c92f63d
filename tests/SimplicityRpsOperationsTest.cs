/*
 * Builds the Simplicity equation game and the Reverse RPS game by hand and plays one round of each
 * through PlayAndTimeUp. That helper starts the game, clicks the button the pick callback returns
 * for a right and then a wrong answer, and waits out the 60 s clock. Each callback works the
 * answer out only from what the scene shows: the equation text or the shown sign and background
 * colour. A last test checks what the Operations complete screen's Next, Escape and Replay do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Simplicity and Reverse RPS, each played through its own scene
public class SimplicityRpsTest
{
	// An answer button: collider and script, child 0 its picture, then its text
	static Transform Option<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject b = Scene.Obj(name, parent, x, y);
		// The collider lets clicks reach the button's script T; the picture must be child 0 and
		// the text child 1, because the answers array reads GetChild(1).
		Scene.Add<BoxCollider>(b);
		Scene.Add<T>(b);
		Scene.Picture("Image", b);
		Scene.Text("Text", b);
		return b.transform;
	}

	public static GenerateEquation Simplicity()
	{
		Scene.New();
		GenerateEquation game = Scene.Add<GenerateEquation>(Scene.Obj("GenerateEquation"));
		GameObject area = Scene.Frame(game);
		game.equations = new[] { Scene.Obj("Equation1", area), Scene.Obj("Equation2", area) };
		TextMesh T(string n, int e) => Scene.Text(n, game.equations[e]);
		game.equation1Digit1 = T("D1", 0); game.equation1Sign = T("S", 0); game.equation1Digit2 = T("D2", 0);
		game.equation2Digit1 = T("D1", 1); game.equation2Sign1 = T("S1", 1); game.equation2Digit2 = T("D2", 1);
		game.equation2Sign2 = T("S2", 1); game.equation2Digit3 = T("D3", 1);
		// Three-term equations show one of these brace pairs: (ab)c or a(bc).
		game.bracePairs = new[] { Scene.Obj("(ab)c", game.equations[1]), Scene.Obj("a(bc)", game.equations[1]) };
		game.answerButtons = Enumerable.Range(0, 4).Select(i => Option<VerifyAnswer>("Answer" + i, area, -1.5f + i, -3)).ToArray();
		game.answers = game.answerButtons.Select(b => b.GetChild(1).GetComponent<TextMesh>()).ToArray();
		game.panel = Scene.Obj("Panel", area).transform;
		game.equationStartPos = Scene.Obj("EquationStart", null, 5, 2).transform;
		game.equationEndPos = Scene.Obj("EquationEnd", null, 0, 2).transform;
		game.SFX_Correct = Scene.Clip("correct");
		game.SFX_Incorrect = Scene.Clip("incorrect");
		game.SFX_PlayButton = Scene.Clip("play");
		game.SFX_PopUp = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_btnNextLevel");
		Scene.Start();
		return game;
	}

	public static RPSManger Rps()
	{
		Scene.New();
		RPSManger game = Scene.Add<RPSManger>(Scene.Obj("RPSManger"));
		GameObject area = Scene.Frame(game);
		game.images = new[] { Scene.Texture("rock"), Scene.Texture("paper"), Scene.Texture("scissor") };
		game.backRenderer = Scene.Picture("Back", area, 0, 2, 1).GetComponent<Renderer>();
		game.randomImage = Scene.Picture("Image", area, 0, 2).transform;
		game.generatedImageRandere = game.randomImage.GetComponent<Renderer>();
		game.imageStartScale = Scene.Obj("ImageStart").transform;
		// The image is expected to grow from half size toward the end scale.
		game.imageStartScale.localScale = Vector3.one * 0.5f;
		game.imageEndScale = Scene.Obj("ImageEnd").transform;
		// Buttons are named after their signs, which is how the pick callback finds them.
		game.buttons = new[] { "rock", "paper", "scissor" }.Select((n, i) => Option<checkPossiblity>(n, area, -1.5f + 1.5f * i, -3)).ToArray();
		game.RightSound = Scene.Clip("right");
		game.WrongSound = Scene.Clip("wrong");
		game.PlayButton = Scene.Clip("play");
		game.OtherButton = Scene.Clip("button");
		game.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_Next");
		Scene.Start();
		return game;
	}

	// Play, one right answer (its sound on the Fx source), one wrong, then the 60 s run out
	static void PlayAndTimeUp(MonoBehaviour game, string title, AudioClip rightSound, System.Func<bool, Transform> pick)
	{
		// Both games expose the timer and score texts under the same field names, read here by
		// name at run time.
		dynamic g = game;
		Host.Click(GameObject.Find("Play"));
		// 1.2 s after Play the game is running and the timer is expected to read 00:60.
		Host.Run(1.2f);
		Assert.Equal("00:60", g.timerDigit.text);
		Host.Click(pick(true).gameObject);
		Host.Run(0.3f);
		Assert.Equal("1", g.correctScoreMesh.text);
		Assert.Same(rightSound, Scene.Sound.Fx_AudioSource.clip);
		Host.Click(pick(false).gameObject);
		Host.Run(0.3f);
		Assert.Equal("1", g.incorrectScoreMesh.text);
		// 60 s more runs the clock out, so the complete screen must show the title with one right
		// and one wrong.
		Host.Run(60);
		Scene.Over(title);
	}

	[Fact]
	public void SimplicityPlaysARound()
	{
		GenerateEquation game = Simplicity();
		PlayAndTimeUp(game, "Simplicity", game.SFX_Correct, right =>
		{
			// the equation as shown, with brackets where its brace pair is
			bool three = game.equations[1].activeSelf, l = three && game.bracePairs[0].activeSelf, r = three && game.bracePairs[1].activeSelf;
			// With digits 2, 3, 4 and signs + and *, the left pair gives "(2+3)*4" and the right
			// pair "2+(3*4)"; two terms give, for example, "2+3".
			string eq = three
				? (l ? "(" : "") + game.equation2Digit1.text + game.equation2Sign1.text + (r ? "(" : "") + game.equation2Digit2.text
					+ (l ? ")" : "") + game.equation2Sign2.text + game.equation2Digit3.text + (r ? ")" : "")
				: game.equation1Digit1.text + game.equation1Sign.text + game.equation1Digit2.text;
			// DataTable.Compute evaluates the expression string; converting to int gives the text
			// to match on an answer button.
			string ans = System.Convert.ToInt32(new System.Data.DataTable().Compute(eq, null)).ToString();
			// A right pick is the button showing the answer; a wrong pick is the first one showing
			// anything else.
			return game.answerButtons.First(b => (b.GetComponentInChildren<TextMesh>().text == ans) == right);
		});
	}

	[Fact]
	public void ReverseRpsPlaysARound()
	{
		RPSManger game = Rps();
		string[] signs = { "rock", "paper", "scissor" };
		PlayAndTimeUp(game, "reverse rps", game.RightSound, right =>
		{
			// on white what beats the image (the next sign), on red what loses to it (the one before)
			int shown = System.Array.IndexOf(signs, game.generatedImageRandere.material.mainTexture.name);
			// Offset 1 is the next sign; offset 2 is the one before, since 2 = -1 modulo 3.
			// Example: paper (1) on red gives (1 + 2) % 3 = 0, rock, which loses to paper.
			int beat = game.backRenderer.material.color == Color.white ? 1 : 2;
			// A wrong pick uses offset 0, the shown sign itself.
			return game.buttons.First(b => b.name == signs[(shown + (right ? beat : 0)) % 3]);
		});
	}
}

// Operations' complete screen: Next and Escape ask for the level one up and one down; Replay
public class OperationsCompleteTest
{
	[Fact]
	public void NextEscapeAndReplay()
	{
		OperationManger game = Scene.Operations();
		// Kept to check that the complete screen moves the help screen and Replay puts it back.
		Vector3 helpAt = game.helpScreen.localPosition;
		Host.Click(GameObject.Find("Play"));
		// 62 s is past the 60 s clock, so the complete screen is up.
		Host.Run(62);
		Assert.True(Scene.TimeUp.CompleteScreen.activeSelf);
		Assert.NotEqual(helpAt, game.helpScreen.localPosition);

		Host.Click(GameObject.Find("Next"));
		Assert.Equal(2, Application.loadedLevel);
		Host.TapKey(KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);

		Host.Click(GameObject.Find("Replay"));
		// Half a second lets Replay hide the complete screen and reset the help screen.
		Host.Run(0.5f);
		Assert.False(Scene.TimeUp.CompleteScreen.activeSelf);
		Assert.Equal(helpAt, game.helpScreen.localPosition);
	}
}
