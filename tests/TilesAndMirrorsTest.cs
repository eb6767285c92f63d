/*
 * Builds five tile and mirror games around one shared Frame and plays each only through what the
 * screen shows: Watch collects tiles as they grow into view, Number reads a tile's number, Big
 * finds the enlarged number and Trace recomputes where a light ray leaves a mirror grid. Each test
 * checks score texts and the clip on a sound source after right and wrong taps, then runs the
 * clock out and checks the complete screen through Over. The 25 Reflection level files are also
 * checked against Trace.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// Follow the leader, Touch the number, Touch the number +, Addition addiction and Reflection
public class TilesAndMirrorsTest
{
	// The frame these games share: help screen with Play, score board with timer and scores, play area
	static void Frame(dynamic game)
	{
		// The games share these field names, so one dynamic helper fills any of them.
		game.HowToPlay = Scene.Obj("HowToPlay");
		Scene.Button("Play", game.HowToPlay, 0, -4.2f, (MonoBehaviour)game, "StartGame");
		game.ScoreBoard = Scene.Obj("ScoreBoard");
		// Score board and play area stay hidden until Play starts a game.
		game.ScoreBoard.SetActive(false);
		game.TimerText = Scene.Text("Timer", game.ScoreBoard);
		game.RightAnsText = Scene.Text("Right", game.ScoreBoard);
		game.WrongAnsText = Scene.Text("Wrong", game.ScoreBoard);
		game.PlayArea = Scene.Obj("PlayArea");
		game.PlayArea.SetActive(false);
		game.GameTime = 60;
	}

	static Material Mat(Color c)
	{
		return new Material(Shader.Find("Unlit/Texture")) { color = c };
	}

	// Ten tiles as the Quads lists hold them, each telling the game its index when pressed
	static List<GameObject> Tiles(MonoBehaviour game, bool numbered)
	{
		List<GameObject> tiles = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			// Four tiles to a row: column i % 4, row i / 4, so tile 9 sits at (-0.6, -0.4).
			GameObject t = Scene.Quad("Tile" + i, ((dynamic)game).PlayArea, -1.8f + i % 4 * 1.2f, 2 - i / 4 * 1.2f);
			FolloLdClick c = Scene.Add<FolloLdClick>(t);
			// Each tile tells its game its index val when pressed.
			c.RefObject = game.gameObject;
			c.val = i;
			if (numbered)
				Scene.Text("Number", t);
			tiles.Add(t);
		}
		return tiles;
	}

	static int Number(GameObject g)
	{
		return int.Parse(g.GetComponentInChildren<TextMesh>().text);
	}

	// The player watching: frames pass while tiles keep growing into view; the tiles in the order they came
	static List<GameObject> Watch(List<GameObject> tiles)
	{
		List<GameObject> seen = new List<GameObject>();
		float[] last = tiles.Select(t => t.transform.localScale.x).ToArray();
		// Stops after 25 frames in a row with no newly growing tile, but not before one has been
		// seen; 500 frames is the hard limit.
		for (int quiet = 0, n = 0; (quiet < 25 || seen.Count == 0) && n < 500; quiet++, n++)
		{
			Host.Frame();
			for (int i = 0; i < tiles.Count; i++)
			{
				float s = tiles[i].transform.localScale.x;
				// A tile counts once, on the first frame its x scale is larger than on the frame
				// before, so the list keeps the order the tiles lit up in.
				if (s > last[i] && !seen.Contains(tiles[i]))
				{
					seen.Add(tiles[i]);
					quiet = 0;
				}
				last[i] = s;
			}
		}
		return seen;
	}

	static void Over(TextMesh timer, string title, string right)
	{
		// Checks that the clock ran out to 00:00, then the complete screen with one wrong answer.
		Assert.Equal("00:00", timer.text);
		Scene.Over(title, right);
	}

	static FollowTheLDPlayArea Follow(bool unfollow)
	{
		Scene.New();
		FollowTheLDPlayArea game = Scene.Add<FollowTheLDPlayArea>(Scene.Obj("FollowTheLeader"));
		Frame(game);
		// Picks the Unfollow variant: tiles light red and are tapped in reverse order.
		game.ISUNFOLLOW = unfollow;
		game.Quads = Tiles(game, false);
		game.Blue = Mat(Color.blue);
		game.Grey = Mat(Color.gray);
		game.Red = Mat(Color.red);
		game.TransparentBg = Scene.Obj("Bg");
		game.followHelptext = Scene.Text("FollowHelp", null);
		game.UnfollowHelptext = Scene.Text("UnfollowHelp", null);
		game.GameNamefollow = Scene.Text("FollowName", null);
		// Each game name gets a Shadow text child.
		Scene.Text("Shadow", game.GameNamefollow.gameObject);
		game.GameNameUnfollow = Scene.Text("UnfollowName", null);
		Scene.Text("Shadow", game.GameNameUnfollow.gameObject);
		game.GameTexture = Scene.Picture("GameTexture");
		game.FollowTex = Scene.Texture("follow");
		game.UnFollowTex = Scene.Texture("unfollow");
		game.RightSound = Scene.Clip("right");
		game.WrongSound = Scene.Clip("wrong");
		game.PlayButton = Scene.Clip("play");
		game.OtherButton = Scene.Clip("other");
		game.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(game, "RetryGame", "NextGame");
		Scene.Start();
		return game;
	}

	[Theory]
	[InlineData(false, "Follow the leader")]
	[InlineData(true, "Unfollow the leader")]
	public void FollowTheLeaderTapsInTheOrderLit(bool unfollow, string title)
	{
		FollowTheLDPlayArea game = Follow(unfollow);
		Host.Click(GameObject.Find("Play"));
		Assert.Equal("00:60", game.TimerText.text);
		List<GameObject> lit = Watch(game.Quads);
		// Three tiles are expected to light, blue when following and red when unfollowing.
		Assert.Equal(3, lit.Count);
		Assert.All(lit, t => Assert.Equal(unfollow ? Color.red : Color.blue, t.GetComponent<Renderer>().sharedMaterial.color));
		if (unfollow)
			lit.Reverse();
		foreach (GameObject t in lit)
			Host.Click(t);
		Assert.Equal("1", game.RightAnsText.text);
		Assert.Same(game.RightSound, Scene.Sound.Fx_AudioSource.clip);

		// The second tile of the next sequence, tapped first, must count as wrong.
		Host.Click(Watch(game.Quads)[1]);
		Assert.Equal("1", game.WrongAnsText.text);
		Assert.Same(game.WrongSound, Scene.Sound.Fx_AudioSource.clip);
		Host.Run(60);
		Over(game.TimerText, title, "1");
		// the game turned input off at the end: the complete screen's buttons still answer; a new game starts from nought
		Host.Click(GameObject.Find("Replay"));
		Assert.False(Scene.TimeUp.CompleteScreen.activeSelf);
		Host.Run(0.5f);
		Host.Click(GameObject.Find("Play"));
		Assert.Equal(new[] { "0", "0" }, new[] { game.RightAnsText.text, game.WrongAnsText.text });
	}

	static TouchTheNumber TouchNumber()
	{
		Scene.New();
		TouchTheNumber game = Scene.Add<TouchTheNumber>(Scene.Obj("TouchTheNumber"));
		Frame(game);
		game.Quads = Tiles(game, true);
		game.Blue = Mat(Color.blue);
		game.Grey = Mat(Color.gray);
		game.Red = Mat(Color.red);
		game.TransparentBg = Scene.Obj("Bg");
		game.setting = Scene.Obj("Setting");
		game.correctAns = Scene.Clip("correct");
		game.incorrectAns = Scene.Clip("incorrect");
		game.playbtn = Scene.Clip("play");
		game.Popup = Scene.Clip("popup");
		Scene.Start();
		return game;
	}

	// Each tile tapped in turn is a right; the rounds go on until a red one has been counted down
	[Fact]
	public void TouchTheNumberCountsUpAndOnRedDown()
	{
		TouchTheNumber game = TouchNumber();
		Host.Click(GameObject.Find("Play"));
		int right = 0;
		bool red = false;
		for (int round = 0; !red && round < 20; round++)
		{
			// Tiles sorted by their number must read 1, 2, 3 … with no gaps.
			List<GameObject> tiles = Watch(game.Quads).OrderBy(Number).ToList();
			Assert.Equal(Enumerable.Range(1, tiles.Count), tiles.Select(Number));
			// A red lowest tile marks a round to tap from the highest number down.
			red = tiles[0].GetComponent<Renderer>().sharedMaterial.color == Color.red;
			if (red)
				tiles.Reverse();
			if (round == 0)
			{
				// In the first round the second tile is tapped out of turn, so one wrong and its
				// sound come before the right taps.
				Host.Click(tiles[1]);
				Assert.Equal("1", game.WrongAnsText.text);
				Assert.Same(game.incorrectAns, Scene.Sound.Fx_AudioSource.clip);
			}
			foreach (GameObject t in tiles)
			{
				Host.Click(t);
				// Every tap in turn is expected to add one right answer.
				Assert.Equal((++right).ToString(), game.RightAnsText.text);
			}
			Assert.Same(game.correctAns, Scene.Sound.Fx_AudioSource.clip);
		}
		// The loop, capped at 20 rounds, must have ended on a red round.
		Assert.True(red);
		Host.Run(60);
		Over(game.TimerText, "Touch The Number", right.ToString());
	}

	static TouchTheNumAddition TouchPlus()
	{
		Scene.New();
		TouchTheNumAddition game = Scene.Add<TouchTheNumAddition>(Scene.Obj("TouchTheNumAddition"));
		Frame(game);
		game.cam = Scene.Cam;
		game.Quads = Tiles(game, true);
		game.Blue = Mat(Color.blue);
		game.TransparentBg = Scene.Obj("Bg");
		game.setting = Scene.Obj("Setting");
		game.nextbtn = Scene.Obj("NextButton");
		game.AnsOption = Scene.Obj("AnsOption", game.PlayArea);
		game.Answertxt = new TextMesh[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject option = Scene.Quad("Option" + i, game.AnsOption, -1.8f + i * 1.2f, -3);
			Scene.Add<TouchTheNoAddClickOption>(option);
			game.Answertxt[i] = Scene.Text("Sum", option);
		}
		game.WrongHintAns = Scene.Obj("WrongHintAns", game.PlayArea);
		game.HintBox = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// Hint boxes are placed on one row at y = 2.74.
			game.HintBox[i] = Scene.Obj("Hint" + i, null, 0, 2.74f);
			Scene.Text("Number", game.HintBox[i]);
		}
		game.correctAns = Scene.Clip("correct");
		game.incorrectAns = Scene.Clip("incorrect");
		game.playbtn = Scene.Clip("play");
		Scene.Start();
		return game;
	}

	[Fact]
	public void TouchTheNumberPlusSumsAndHintsOnAWrongSum()
	{
		TouchTheNumAddition game = TouchPlus();
		Host.Click(GameObject.Find("Play"));
		List<GameObject> tiles = Watch(game.Quads).OrderBy(Number).ToList();
		foreach (GameObject t in tiles)
			Host.Click(t);
		// Three tiles tapped in order give three rights before the sum is asked for.
		Assert.Equal("3", game.RightAnsText.text);
		int sum = tiles.Sum(Number);
		IEnumerable<GameObject> options = game.Answertxt.Select(a => a.transform.parent.gameObject);
		Host.Click(options.First(o => Number(o) != sum));
		Assert.Equal("1", game.WrongAnsText.text);
		Assert.Same(game.incorrectAns, Scene.Sound.Fx_AudioSource.clip);
		// After a wrong sum, the visible hint boxes must show the tile numbers in the same order.
		Assert.Equal(tiles.Select(Number), game.HintBox.Where(h => h.activeInHierarchy).Select(Number));

		// Exactly one option is expected to show the right sum, which brings the rights to 4.
		Host.Click(options.Single(o => Number(o) == sum));
		Assert.Equal("4", game.RightAnsText.text);
		Assert.Same(game.correctAns, Scene.Sound.Fx_AudioSource.clip);
		Assert.Equal(3, Watch(game.Quads).Count);
		Host.Run(60);
		Over(game.TimerText, "Touch The Number +", "4");
	}

	static AddiAddictive Addition()
	{
		Scene.New();
		AddiAddictive game = Scene.Add<AddiAddictive>(Scene.Obj("AddiAddictive"));
		Frame(game);
		game.TransparentBg = Scene.Obj("Bg");
		game.SmallScale = Vector3.one * 0.5f;
		game.BigScale = Vector3.one;
		// the wheel: six numbers on a ring; each turn moves one into quads[0]'s place, where it shows big
		game.quads = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// 1.0472 is about 60 degrees in radians, putting six balls evenly on a circle of
			// radius 1.5 around (0, 2).
			GameObject q = Scene.Obj("Ball" + i, game.PlayArea, 1.5f * Mathf.Sin(i * 1.0472f), 2 + 1.5f * Mathf.Cos(i * 1.0472f));
			Scene.Add<TextMesh>(q);
			Scene.Add<BoxCollider>(q);
			q.transform.localScale = game.SmallScale;
			game.quads[i] = q;
		}
		// the next place, where a used number is renewed
		GameObject renew = Scene.Obj("GenrateNOs", game.PlayArea, 1.3f, 2.75f);
		// A trigger collider, so it detects balls passing without blocking them.
		Scene.Add<BoxCollider>(renew).isTrigger = true;
		Scene.Add<GenrateNOs>(renew);
		for (int i = 0; i < 9; i++)
		{
			// Buttons 1 to 9: five in the first row, four in the second, column i % 5 and row i /
			// 5.
			AddiAddiButton b = Scene.Add<AddiAddiButton>(Scene.Quad("Button" + (i + 1), game.PlayArea, -2 + i % 5, -1.5f - i / 5 * 1.2f));
			b.RefObject = game.gameObject;
			b.val = i + 1;
			game.Gob.Add(b);
		}
		game.RightSound = Scene.Clip("right");
		game.WrongSound = Scene.Clip("wrong");
		game.PlayButton = Scene.Clip("play");
		game.OtherButton = Scene.Clip("other");
		game.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(game, "Retry", "Action_Next");
		Scene.Start();
		return game;
	}

	static int Big(AddiAddictive game)
	{
		// Only the enlarged ball has x scale above 0.75, between the small 0.5 and the big 1.
		return int.Parse(game.quads.Single(q => q.transform.localScale.x > 0.75f).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void AdditionAddictionMakesTheBigNumber()
	{
		AddiAddictive game = Addition();
		Host.Click(GameObject.Find("Play"));
		Host.Run(1.5f);
		// Gob holds button n at index n - 1, so this taps the big number itself.
		Host.Click(game.Gob[Big(game) - 1].gameObject);
		Assert.Equal("1", game.RightAnsText.text);
		Assert.Same(game.RightSound, Scene.Sound.Extra_AudioSource.clip);

		Host.Run(1.5f);
		// For a big 9, tapping 1 + 2 + 3 = 6 is wrong; for any other big, 9 alone is already too
		// much.
		foreach (int n in Big(game) == 9 ? new[] { 1, 2, 3 } : new[] { 9 })
			Host.Click(game.Gob[n - 1].gameObject);
		Assert.Equal("1", game.WrongAnsText.text);
		Assert.Same(game.WrongSound, Scene.Sound.Extra_AudioSource.clip);
		// the time runs out with 1 tapped (each big number is more): Replay and Play forget it
		Host.Run(3.5f);
		Host.Click(game.Gob[0].gameObject);
		Host.Run(60);
		Over(game.TimerText, "Addition addiction", "1");
		Host.Click(GameObject.Find("Replay"));
		Host.Run(0.5f);
		Host.Click(GameObject.Find("Play"));
		Host.Run(1.5f);
		// After Replay and Play the first button is expected back at scale one.
		Assert.Equal(Vector3.one, game.Gob[0].transform.localScale);
		Host.Click(game.Gob[Big(game) - 1].gameObject);
		Assert.Equal("1", game.RightAnsText.text);
	}

	// The author's convention: point n at row (n-1)/5, col (n-1)%5; the light heads down, right, up or left
	// (dir 0..3), mirror 1 '/' turns (dr,dc) to (-dc,-dr), mirror 2 '\' to (dc,dr); it leaves rows/cols 1..3
	static List<int> Trace(int[][] grid, int start, int dir)
	{
		// dir 0 gives (dr, dc) = (1, 0), down; 1 gives (0, 1), right; 2 gives (-1, 0), up; 3 gives
		// (0, -1), left.
		int[] step = { 1, 0, -1, 0 };
		int r = (start - 1) / 5, c = (start - 1) % 5, dr = step[dir], dc = step[(dir + 3) % 4];
		List<int> seq = new List<int> { start };
		// The ray first steps off its border point, and the loop runs only while it is on the
		// inner 3x3.
		for (r += dr, c += dc; r > 0 && r < 4 && c > 0 && c < 4; r += dr, c += dc)
		{
			int m = grid[r][c], t = dr;
			if (m == 1)
			{
				dr = -dc;
				dc = -t;
			}
			if (m == 2)
			{
				dr = dc;
				dc = t;
			}
			// Only cells holding a mirror join the path. Example: start 2 heading down with a '/'
			// at row 1, column 1 gives 2, 7, then exit 6.
			if (m > 0)
				seq.Add(r * 5 + c + 1);
		}
		// The border point where the ray leaves ends the path.
		seq.Add(r * 5 + c + 1);
		return seq;
	}

	[Fact]
	public void ReflectionLevelDataFollowsTheLight()
	{
		for (int n = 1; n <= 25; n++)
		{
			ReflactionLevel level = JsonConvert.DeserializeObject<ReflactionLevel>(Resources.Load<TextAsset>("LevelData/" + n).text);
			int s = level.StartPoint;
			Assert.Contains(s, new[] { 2, 3, 4, 6, 11, 16, 10, 15, 20, 22, 23 });
			// Top-row starts head down, bottom-row starts up, left-column starts (6, 11, 16) right
			// and right-column starts left.
			List<int> seq = Trace(level.GridObj, s, s < 5 ? 0 : s > 21 ? 2 : s % 5 == 1 ? 1 : 3);
			Assert.Equal(seq.Last(), level.EndPoint);
			// The stored sequence is the path padded with zeros to eight entries.
			Assert.Equal(seq.Concat(new int[8]).Take(8), level.Sequance);
		}
	}

	static ReflactionGame Reflection()
	{
		Scene.New();
		ReflactionGame game = Scene.Add<ReflactionGame>(Scene.Obj("ReflactionGame"));
		Frame(game);
		game.TranparentBg = Scene.Obj("Bg");
		game.SettingButton = Scene.Obj("Setting");
		game.Diceparent = Scene.Obj("Dice", game.PlayArea);
		game.LightButtonparent = Scene.Obj("LightButtons", game.PlayArea);
		game.LightButtonparent.SetActive(false);
		// 5x5 points P1..P25 one apart; the border ones (not corners) are tapped, the inner 3x3 hold mirrors
		for (int n = 1; n <= 25; n++)
		{
			int r = (n - 1) / 5, c = (n - 1) % 5;
			// Exactly one of row and column is 0 or 4: a border point but not a corner, and only
			// those get a collider and click script.
			bool edge = (r % 4 == 0) != (c % 4 == 0);
			GameObject p = edge ? Scene.Quad("P" + n, game.LightButtonparent, c - 2, 2 - r) : Scene.Obj("P" + n, game.LightButtonparent, c - 2, 2 - r);
			if (edge)
				Scene.Add<RefpathClick>(p);
			// Pos holds point n at index n - 1.
			game.Pos.Add(p.transform);
		}
		// the game fills cells 1 to 9, and only hides the first child of cell 0, which is no cell of the board
		game.Quads.Add(Scene.Obj("Cell0", game.Diceparent));
		Scene.Obj("Empty", game.Quads[0]);
		for (int k = 1; k < 10; k++)
		{
			// Cell k stands at x = (k + 2) % 3 - 1 and y = 1 - (k - 1) / 3: cell 1 at (-1, 1),
			// cell 9 at (1, -1).
			game.Quads.Add(Scene.Picture("Cell" + k, game.Diceparent, (k + 2) % 3 - 1, 1 - (k - 1) / 3));
			Scene.Picture("Mirror", game.Quads[k]);
		}
		game.Light = Scene.Picture("Light", game.PlayArea);
		game.Light.SetActive(false);
		for (int i = 0; i < 8; i++)
			game.Lr.Add(Scene.Add<LineRenderer>(Scene.Obj("Line" + i, game.PlayArea)));
		game.RightWrongSgin = Scene.Picture("Sign", game.PlayArea);
		game.RightWrongSgin.SetActive(false);
		game.MemorizedButton = Scene.Button("Memorize", game.PlayArea, 2, -3.5f, game, "Action_Memorized").gameObject;
		game.Normal = Scene.Texture("normal");
		game.Tx_Right = Scene.Texture("right");
		game.Tx_Wrong = Scene.Texture("wrong");
		game.RightSound = Scene.Clip("right");
		game.WrongSound = Scene.Clip("wrong");
		game.PlayButton = Scene.Clip("play");
		game.OtherButton = Scene.Clip("other");
		game.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(game, "RetryGame", "Next");
		Scene.Start();
		return game;
	}

	[Fact]
	public void ReflectionTapsWhereTheLightLeaves()
	{
		ReflactionGame game = Reflection();
		Host.Click(GameObject.Find("Play"));
		Host.Run(0.5f);
		for (int round = 0; round < 2; round++)
		{
			// the mirrors to memorise, where the board shows them (point (x, y) on row 2 - y, column x + 2): at 0 degrees '/', at 90 '\'
			int[][] grid = Enumerable.Range(0, 5).Select(i => new int[5]).ToArray();
			// Reads the visible mirrors: position (x, y) goes to row 2 - y, column x + 2; a
			// 90-degree turn is '\' (2), otherwise '/' (1).
			foreach (Transform m in game.Quads.Select(q => q.transform.GetChild(0)).Where(m => m.gameObject.activeInHierarchy && m.GetComponent<Renderer>()))
				grid[2 - Mathf.RoundToInt(m.position.y)][Mathf.RoundToInt(m.position.x) + 2] += Mathf.RoundToInt(m.localEulerAngles.z) == 90 ? 2 : 1;
			Assert.Equal(game.RfLevel.GridObj, grid);
			Host.Click(GameObject.Find("Memorize"));
			Transform light = game.Light.transform;
			// The start is the point the light sits on, found by distance and made 1-based.
			int start = game.Pos.FindIndex(p => Vector2.Distance(p.position, light.position) < 0.01f) + 1;
			// The light's z angle in quarter turns, masked to 0..3, gives Trace's direction.
			int end = Trace(grid, start, Mathf.RoundToInt(light.localEulerAngles.z / 90) & 3).Last();
			// The second round taps a border point that is neither the exit nor the start, so it
			// is wrong.
			int tap = round == 0 ? end : new[] { 2, 3, 4, 6, 10, 11, 15, 16, 20, 22, 23, 24 }.First(n => n != end && n != start);
			Host.Click(game.Pos[tap - 1].gameObject);
			Assert.Equal("1", (round == 0 ? game.RightAnsText : game.WrongAnsText).text);

			// the path is drawn to where the light leaves, with the sign there
			Host.Run(1);
			Assert.Same(round == 0 ? game.Tx_Right : game.Tx_Wrong, game.RightWrongSgin.GetComponent<Renderer>().sharedMaterial.mainTexture);
			// The right or wrong sign is expected at the exit point whichever point was tapped.
			Assert.True(Vector2.Distance(game.Pos[end - 1].position, game.RightWrongSgin.transform.position) < 0.01f);
			Assert.Same(round == 0 ? game.RightSound : game.WrongSound, Scene.Sound.Extra_AudioSource.clip);
			Host.Run(2);
		}
		Host.Run(60);
		Over(game.TimerText, "Reflection", "1");
		// Escape asks for the level before, Next for the one after (not the menu's, 2)
		Host.TapKey(KeyCode.Escape);
		Assert.Equal(0, Application.loadedLevel);
		Host.Click(GameObject.Find("Next"));
		Assert.Equal(1, Application.loadedLevel);
	}
}
