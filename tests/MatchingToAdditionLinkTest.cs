/*
 * Plays four games through scenes built in code. Each builder resets the scene, uses Scene.Frame
 * for the help screen, scores and timer, puts the game's pieces in the returned play area, adds
 * the complete screen's buttons and starts the scene. Each test presses Play, scores one right and
 * one wrong answer, checking the count and the last clip on the effects source, and then runs out
 * the time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Matching, Concentration, Higher or lower and Addition link played through their scenes
public class MatchingToAdditionLinkTest
{
	/// <summary>
	/// Presses the Play button that Scene.Frame puts on the help screen, then runs 1.5 seconds
	/// before the board is read.
	/// </summary>
	static void Play()
	{
		Host.Click(GameObject.Find("Play"));
		Host.Run(1.5f);
	}

	// Matching: six tiles (CheckNoPair) with their digit or letter as a child text
	public static MatchingManager Matching()
	{
		Scene.New();
		MatchingManager game = Scene.Add<MatchingManager>(Scene.Obj("MatchingManager"));
		GameObject area = Scene.Frame(game);
		game.options = new TextMesh[6];
		game.optionTrans = new Transform[6];
		game.allCollider = new BoxCollider[6];
		for (int i = 0; i < 6; i++)
		{
			// Two columns at x = -1 and 1 and three rows at y = 2, 0 and -2; tile 3, for example,
			// sits at (1, 0).
			GameObject tile = Scene.Quad("Tile" + i, area, i % 2 * 2 - 1, 2 - i / 2 * 2);
			Scene.Add<CheckNoPair>(tile);
			game.optionTrans[i] = tile.transform;
			game.allCollider[i] = tile.GetComponent<BoxCollider>();
			game.options[i] = Scene.Text("Text", tile);
		}
		game.SFX_Correct = Scene.Clip("correct");
		game.SFX_Incorrect = Scene.Clip("incorrect");
		game.SFX_playButton = Scene.Clip("play");
		game.SFX_PopUp = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_btnNextLevel");
		Scene.Start();
		return game;
	}

	[Fact]
	public void PlaysMatching()
	{
		MatchingManager game = Matching();
		Play();
		Transform[] tiles = game.optionTrans;
		string Shown(int i) => tiles[i].GetComponentInChildren<TextMesh>().text;
		// a is the first tile whose text appears exactly twice, and b is the last tile with that
		// text, which is its other copy. First throws if no text appears exactly twice.
		int a = Enumerable.Range(0, 6).First(i => Enumerable.Range(0, 6).Count(j => Shown(j) == Shown(i)) == 2);
		int b = Enumerable.Range(0, 6).Last(i => Shown(i) == Shown(a));
		Host.Click(tiles[a].gameObject);
		Host.Run(0.3f);
		Host.Click(tiles[b].gameObject);
		Host.Run(0.3f);
		Assert.Equal("1", game.correctScoreMesh.text);
		Assert.Same(game.SFX_Correct, Scene.Sound.Fx_AudioSource.clip);

		// The texts are read again after the first pair is scored, and c is the first tile whose
		// text differs from tile 0's.
		int c = Enumerable.Range(0, 6).First(i => Shown(i) != Shown(0));
		Host.Click(tiles[0].gameObject);
		Host.Run(0.3f);
		Host.Click(tiles[c].gameObject);
		Host.Run(0.3f);
		Assert.Equal("1", game.incorrectScoreMesh.text);
		Assert.Same(game.SFX_Incorrect, Scene.Sound.Fx_AudioSource.clip);
		Host.Run(60);
		Scene.Over("matching");
	}

	// Concentration: the Memorize button holding concentrationManger, six cards (CheckShape) on their own materials, four shapes "0" to "3"
	public static concentrationManger Concentration()
	{
		Scene.New();
		GameObject memorize = Scene.Quad("Memorize", null, 0, -3.5f);
		// The manager sits on the Memorize quad itself, so clicking game.gameObject presses
		// Memorize.
		concentrationManger game = Scene.Add<concentrationManger>(memorize);
		GameObject area = Scene.Frame(game, "correctScore", "incorrectScore");
		game.memorizeButtonCollider = memorize.GetComponent<BoxCollider>();
		game.memorizeBack = memorize.GetComponent<MeshRenderer>();
		game.memorizeText = Scene.Text("Text", memorize).GetComponent<MeshRenderer>();
		game.shapes = Enumerable.Range(0, 4).Select(i => Scene.Texture(i.ToString())).ToArray();
		game.buttons = new Transform[6];
		game.shapeMat = new Material[6];
		game.allColliders = new BoxCollider[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject card = Scene.Quad("Card", area, i % 2 * 2 - 1, 2.5f - i / 2 * 2);
			Scene.Add<CheckShape>(card);
			game.buttons[i] = card.transform;
			// Picture gives each card a new material, so shapeMat[i] is the material that card i
			// renders with.
			game.shapeMat[i] = card.GetComponent<Renderer>().sharedMaterial;
			game.allColliders[i] = card.GetComponent<BoxCollider>();
		}
		game.SFX_Correct = Scene.Clip("correct");
		game.SFX_Incorrect = Scene.Clip("incorrect");
		game.SFX_PlayButton = Scene.Clip("play");
		game.SFX_PopUp = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_btnNextLevel");
		Scene.Start();
		return game;
	}

	[Fact]
	public void PlaysConcentration()
	{
		concentrationManger game = Concentration();
		Play();
		Transform[] cards = game.buttons;
		string[] shown = cards.Select(c => c.GetComponent<Renderer>().sharedMaterial.mainTexture.name).ToArray();
		Host.Click(game.gameObject);
		Host.Run(0.6f);
		// b is the last card whose texture name equals card 0's.
		int b = System.Array.LastIndexOf(shown, shown[0]);
		Host.Click(cards[0].gameObject);
		Host.Click(cards[b].gameObject);
		Host.Run(0.4f);
		Assert.Equal("1", game.correctScore.text);
		Assert.Same(game.SFX_Correct, Scene.Sound.Fx_AudioSource.clip);

		// c and d skip card 0 and card b, which are already scored, and d must differ from c. For
		// example, with b = 3, c is 1 and d is the first of 2, 4 and 5 whose texture name differs
		// from card 1's.
		int c = Enumerable.Range(1, 5).First(i => i != b), d = Enumerable.Range(1, 5).First(i => i != b && shown[i] != shown[c]);
		Host.Click(cards[c].gameObject);
		Host.Click(cards[d].gameObject);
		Host.Run(0.4f);
		Assert.Equal("1", game.incorrectScore.text);
		Assert.Same(game.SFX_Incorrect, Scene.Sound.Fx_AudioSource.clip);
		Host.Run(60);
		Scene.Over("concerntration");
	}

	// Higher or lower: CheckUpDown on the swipe area's collider; two numbers (a back picture and a text) in the play area
	public static CheckUpDown HigherOrLower()
	{
		Scene.New();
		GameObject swipe = Scene.Obj("SwipeArea");
		Scene.Add<BoxCollider>(swipe).size = new Vector3(4, 6, 1);
		CheckUpDown game = Scene.Add<CheckUpDown>(swipe);
		GameObject area = Scene.Frame(game, "correctScore", "incorrectScore");
		// Start and down sit 7 units below the centre and up sits 7 above it; end is at the
		// centre, where Number looks for a number.
		game.startNoPos = Scene.Obj("Start", area, 0, -7).transform;
		game.endNoPos = Scene.Obj("End", area).transform;
		game.upNoPos = Scene.Obj("Up", area, 0, 7).transform;
		game.downNoPos = Scene.Obj("Down", area, 0, -7).transform;
		for (int i = 0; i < 2; i++)
		{
			GameObject no = Scene.Obj("No", area, 0, -7);
			Scene.Picture("Back", no);
			game.noTransforms.Add(no.transform);
			game.noMeshes.Add(Scene.Text("Text", no));
		}
		game.correctSound = Scene.Clip("correct");
		game.incorrecSound = Scene.Clip("incorrect");
		game.playbtn = Scene.Clip("play");
		game.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_NextLeve");
		Scene.Start();
		return game;
	}

	// The number that has slid in, and a swipe on the area, up or down
	static int Number(CheckUpDown game) => int.Parse(game.noMeshes.Single(t => t.transform.parent.localPosition == game.endNoPos.localPosition).text);
	/// <summary>
	/// Presses at the area's screen point and releases 100 pixels above or below it with no move in
	/// between, then runs 0.6 seconds.
	/// </summary>
	static void Swipe(CheckUpDown game, bool up)
	{
		Vector2 p = Host.ScreenPoint(game.gameObject);
		Host.Press(p);
		Host.Release(p + new Vector2(0, up ? 100 : -100));
		Host.Run(0.6f);
	}

	[Fact]
	public void PlaysHigherOrLower()
	{
		CheckUpDown game = HigherOrLower();
		Host.Click(GameObject.Find("Play"));
		Host.Run(0.9f);
		// Number uses Single, so exactly one number must stand at endNoPos; last is read first,
		// and shown is read 0.6 seconds later.
		int last = Number(game);
		Host.Run(0.6f);
		int shown = Number(game);
		// a tap on the side that would be wrong is no swipe: the next press starts a new one
		Vector2 tap = Host.ScreenPoint(game.gameObject) + new Vector2(0, shown > last ? -100 : 100);
		Host.Press(tap);
		Host.Release(tap);
		Swipe(game, shown > last);
		Assert.Equal("1", game.correctScore.text);
		Assert.Same(game.correctSound, Scene.Sound.Fx_AudioSource.clip);

		// Up when the next number is lower, the opposite of the right swipe above.
		Swipe(game, Number(game) < shown);
		Assert.Equal("1", game.incorrectScore.text);
		Assert.Same(game.incorrecSound, Scene.Sound.Fx_AudioSource.clip);
		Host.Run(60);
		Scene.Over("high or low");
	}

	// Addition link: SwipeOnDigit; a 5x5 grid of quads "0" to "24" (IndexManger) with their digits, three targets under "Nos"
	public static SwipeOnDigit AdditionLink()
	{
		Scene.New();
		SwipeOnDigit game = Scene.Add<SwipeOnDigit>(Scene.Obj("SwipeOnDigit"));
		GameObject area = Scene.Frame(game);
		game.quads = new GameObject[25];
		game.digitMeshes = new TextMesh[25];
		for (int i = 0; i < 25; i++)
		{
			// Five columns from x = -2 to 2 and rows from y = 1 down to -3; quad 7 is at (0, 0).
			game.quads[i] = Scene.Quad(i.ToString(), area, i % 5 - 2, 1 - i / 5);
			Scene.Add<IndexManger>(game.quads[i]);
			game.digitMeshes[i] = Scene.Text("Digit", game.quads[i]);
		}
		game.nos = Scene.Obj("Nos", area);
		game.endTextMesh = Scene.Obj("Target", game.nos, 0, 3.5f).transform;
		for (int i = 0; i < 3; i++)
			game.randomNoTextMesh.Add(Scene.Text("No", game.nos, "", i, 3.5f));
		game.SFX_Correct = Scene.Clip("correct");
		game.SFX_Incorrect = Scene.Clip("incorrect");
		game.SFX_ButtonPlay = Scene.Clip("play");
		game.SFX_PopUp = Scene.Clip("popup");
		Scene.CompleteButtons(game, "ReplayGame", "Action_btnNextLevel");
		Scene.Start();
		return game;
	}

	// A path of neighbouring quads, not crossing itself, whose digits add up to sum
	static List<int> Path(SwipeOnDigit game, List<int> path, int sum)
	{
		// A depth-first search that ends when the remaining sum is 0. An empty path may begin on
		// any of the 25 quads. After that, the neighbours are index ± 5 and the left or right quad
		// only inside the row, so at = 9 tries 4, 14 and 8.
		if (sum == 0)
			return path;
		int at = path.LastOrDefault();
		foreach (int n in path.Count == 0 ? Enumerable.Range(0, 25) : new[] { at - 5, at + 5, at % 5 > 0 ? at - 1 : -1, at % 5 < 4 ? at + 1 : -1 })
		{
			if (n < 0 || n > 24 || path.Contains(n))
				continue;
			int digit = int.Parse(game.quads[n].GetComponentInChildren<TextMesh>().text);
			// A quad is taken only if its digit fits the remaining sum. The first complete path is
			// returned, and null means no path from here reaches the sum.
			List<int> found = digit <= sum ? Path(game, path.Append(n).ToList(), sum - digit) : null;
			if (found != null)
				return found;
		}
		return null;
	}

	[Fact]
	public void PlaysAdditionLink()
	{
		SwipeOnDigit game = AdditionLink();
		// the release of the Play click comes before there is a target: nothing to judge, nothing thrown
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter logged = new System.IO.StringWriter();
		System.Console.SetError(logged);
		Play();
		System.Console.SetError(stderr);
		Assert.Equal("", logged.ToString());
		// The target is the number text that stands at endTextMesh's local position.
		int target = int.Parse(game.randomNoTextMesh.Single(t => t.transform.localPosition == game.endTextMesh.localPosition).text);
		List<int> path = Path(game, new List<int>(), target);
		// The press lands on the first quad and the moves start on it again, so every quad of the
		// path is moved over in order before the release.
		Host.Press(Host.ScreenPoint(game.quads[path[0]]));
		foreach (int n in path)
			Host.Move(Host.ScreenPoint(game.quads[n]));
		Host.Release();
		Host.Run(0.5f);
		Assert.Equal("1", game.correctScoreMesh.text);
		Assert.Same(game.SFX_Correct, Scene.Sound.Fx_AudioSource.clip);

		Host.Click(game.quads[0]);
		Assert.Equal("1", game.incorrectScoreMesh.text);
		Assert.Same(game.SFX_Incorrect, Scene.Sound.Fx_AudioSource.clip);
		Host.Run(60);
		Scene.Over("addition link");
	}
}
