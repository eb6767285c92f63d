/*
 * Plays the Path to Safety and train games through scenes built in code, on a 4x4 grid of (column,
 * row) cells. Safety and Train build a scene and return the object the test reads. At maps a game
 * object back to the cell under it, Way finds a shortest route around blocked cells, and Drag
 * turns that route into a press and one move per cell. Each test plays rounds to the goal and onto
 * a bomb, then checks what follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Cell = System.ValueTuple<int, int>;

public class GridPathsTest
{
	// The cell of a 4x4 grid that an object sits on
	static Cell At(Func<Cell, GameObject> cell, GameObject o)
	{
		// Index i gives cell (i / 4, i % 4), so i = 6 is (1, 2). The difference is cast to
		// Vector2, so depth is ignored, and the first cell within 0.5 units is returned; with the
		// Safety grid's 1.2 spacing, at most one cell can be that close.
		for (int i = 0; i < 16; i++)
			if (((Vector2)(cell((i / 4, i % 4)).transform.position - o.transform.position)).magnitude < 0.5f) return (i / 4, i % 4);
		throw new Exception(o.name + " is on no cell");
	}

	// A shortest way through neighbours from a to b (a left out), around the blocked cells
	static List<Cell> Way(Cell a, Cell b, params Cell[] blocked)
	{
		// Each reached cell maps to the cell it was reached from. Mapping a to itself keeps it
		// from being queued again, and since each cell is reached at most once, the first route
		// found is a shortest one.
		var from = new Dictionary<Cell, Cell> { [a] = a };
		var q = new Queue<Cell>(new[] { a });
		while (q.Count > 0)
		{
			var (x, y) = q.Dequeue();
			// Neighbours are tried as +x, -x, +y, -y, which decides between equally short routes.
			// The target b is entered even when it is listed as blocked, so a route may end on a
			// bomb.
			foreach (Cell n in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
				if (n.Item1 >= 0 && n.Item1 < 4 && n.Item2 >= 0 && n.Item2 < 4 && !from.ContainsKey(n) && (n == b || !blocked.Contains(n)))
				{
					from[n] = (x, y);
					q.Enqueue(n);
				}
		}
		var way = new List<Cell>();
		// Walks back from b and inserts at the front, so the list runs from the step after a to b.
		// When a equals b the list is empty, and when b cannot be reached the lookup throws
		// KeyNotFoundException.
		for (Cell c = b; c != a; c = from[c]) way.Insert(0, c);
		return way;
	}

	// The player's drag: press on a cell, then move cell by cell, a moment on each
	static void Drag(Func<Cell, GameObject> cell, Cell from, IEnumerable<Cell> way, float wait = 0.2f)
	{
		// Only presses and moves; the caller ends the drag with Host.Release. With a wait of 0, no
		// time is run between moves.
		Host.Press(Host.ScreenPoint(cell(from)));
		foreach (Cell c in way)
		{
			Host.Move(Host.ScreenPoint(cell(c)));
			Host.Run(wait);
		}
	}

	// Path to safety: five levels "sX sY eX eY mX mY" and three bombs "x y", as the scene held them
	static PathToSeftyManager Safety()
	{
		Scene.New();
		var game = Scene.Add<PathToSeftyManager>(Scene.Obj("PathToSefty"));
		var level = Scene.Add<LevelDesign>(Scene.Obj("LevelDesign"));
		var grid = Scene.Add<GridManager>(Scene.Obj("GridManager"));
		game.HelpScreen = Scene.Obj("HelpScreen").transform;
		Scene.Button("Play", game.HelpScreen.gameObject, 0, -3, game, "ButtonPlay");
		game.TransprentQuad = Scene.Obj("TransprentQuad");
		game.ScoreBoard = Scene.Obj("ScoreBoard");
		game.startTimer = Scene.Obj("Timer", game.ScoreBoard);
		game.timerDigit = Scene.Text("TimerDigit", game.ScoreBoard);
		level.txtCorrect = Scene.Text("Correct", game.ScoreBoard);
		level.txtIncorrect = Scene.Text("Incorrect", game.ScoreBoard);
		game.SettingParent = Scene.Obj("Setting");
		game.Grid = Scene.Obj("Grid");
		game.TextureBlue = Scene.Texture("blue");
		game.TextureYellow = Scene.Texture("yellow");
		game.SFX_PlayButton = level.SFX_PlayButton = Scene.Clip("play");
		game.SFX_PopUp = Scene.Clip("popup");
		level.SFX_Correct = Scene.Clip("correct");
		level.SFX_Incorrect = Scene.Clip("incorrect");
		level.matBombFire = new Material(Shader.Find("Unlit/Texture")) { name = "fire" };
		level.SimpleBomb = new Material(Shader.Find("Unlit/Texture")) { name = "bomb" };
		var mem = Scene.Button("Memorize", null, 0, -4, level, "ButtonMemorized");
		game.btnMemorized = level.btnMemorized = mem.gameObject;
		level.MemCollider = mem.GetComponent<Collider>();
		level.txtMemorized = Scene.Text("MemorizeText", mem.gameObject, "Memorize");
		grid.Data = new Flow_dataX[4];
		for (int i = 0; i < 4; i++)
		{
			grid.Data[i] = new Flow_dataX { Grid = new GameObject[4], value = new int[4] };
			// Cell (i, j) sits at x = -1.8 + 1.2 i, y = -1.2 + 1.2 j, so (0, 0) is at (-1.8, -1.2)
			// and (3, 3) is at (1.8, 2.4); Data[i].Grid[j] is column i, row j.
			for (int j = 0; j < 4; j++)
				Scene.Add<DrawPath>(grid.Data[i].Grid[j] = Scene.Quad("Cell", game.Grid, -1.8f + 1.2f * i, -1.2f + 1.2f * j));
		}
		StartEndObject se = level.SEObject;
		se.StartObject = Scene.Picture("Start", game.Grid);
		se.EndObject = Scene.Picture("End", game.Grid);
		se._middleStarObject = Scene.Picture("Star", game.Grid);
		se.Bomb = new[] { Scene.Picture("Bomb", game.Grid), Scene.Picture("Bomb", game.Grid), Scene.Picture("Bomb", game.Grid) };
		// Each character becomes a digit through c - '0'. Digits 0 to 5 fill start, end and star,
		// and digits 6 to 11 alternate bomb x and bomb y.
		se.objPnt = new[] { "003303112230", "300333101121", "033000132132", "102331021221", "013223112033" }.Select(s =>
		{
			int[] d = s.Select(c => c - '0').ToArray();
			return new ObjectPoint { sX = d[0], sY = d[1], eX = d[2], eY = d[3], mX = d[4], mY = d[5], bX = new[] { d[6], d[8], d[10] }, bY = new[] { d[7], d[9], d[11] } };
		}).ToArray();
		Scene.CompleteButtons(game, "RetryGameLevelScreen", "ButtonNext");
		foreach (GameObject g in new[] { game.ScoreBoard, game.Grid, mem.gameObject, game.SettingParent })
			g.SetActive(false);
		Scene.Start();
		return game;
	}

	[Fact]
	public void PathToSafetyPlays()
	{
		PathToSeftyManager game = Safety();
		LevelDesign level = LevelDesign.Instance;
		StartEndObject se = level.SEObject;
		Func<Cell, GameObject> cell = c => GridManager.Instance.Data[c.Item1].Grid[c.Item2];
		Func<Cell[]> bombs = () => se.Bomb.Select(b => At(cell, b)).ToArray();
		Host.Click(GameObject.Find("Play"));
		Host.Run(1);
		Assert.All(se.Bomb, b => Assert.True(b.GetComponent<Renderer>().enabled));
		Cell[] shown = bombs();

		Host.Click(game.btnMemorized);
		Assert.All(se.Bomb, b => Assert.False(b.GetComponent<Renderer>().enabled));
		Cell s = At(cell, se.StartObject), m = At(cell, se._middleStarObject), e = At(cell, se.EndObject);
		// The first leg also blocks the exit, so the route reaches the star before the exit.
		// Concat then joins it to the leg from star to exit as one drag.
		Drag(cell, s, Way(s, m, bombs().Append(e).ToArray()).Concat(Way(m, e, bombs())));
		Host.Release();
		Assert.Equal("2", level.txtCorrect.text);
		Host.Run(1);
		Assert.True(level.txtMemorized.gameObject.activeSelf);
		Assert.False(se.StartObject.activeSelf);
		Assert.NotEqual(shown, bombs());

		shown = bombs();
		Host.Click(game.btnMemorized);
		s = At(cell, se.StartObject);
		GameObject bomb = se.Bomb[0];
		// The route blocks the other bombs, the star and the exit; bomb[0] is in the list too, but
		// Way still enters its target, so the route ends on that bomb.
		List<Cell> way = Way(s, At(cell, bomb), bombs().Append(At(cell, se._middleStarObject)).Append(At(cell, se.EndObject)).ToArray());
		Drag(cell, s, way, 0);
		Host.Release();
		Assert.Equal("1", level.txtIncorrect.text);
		Assert.False(bomb.activeSelf);
		Assert.Equal("fire", bomb.GetComponent<Renderer>().sharedMaterial.name);
		Host.Run(1);
		Assert.True(bomb.activeSelf && bomb.GetComponent<Renderer>().enabled);
		Assert.True(level.txtMemorized.gameObject.activeSelf);
		Assert.NotEqual(shown, bombs());

		// Sixty seconds let the game timer run out, so the complete screen comes up.
		Host.Run(60);
		Assert.True(Scene.TimeUp.CompleteScreen.activeSelf);
		Assert.Equal("Path To Safety", Scene.TimeUp.TitleText.text);
		Assert.Equal("2", Scene.TimeUp.CorrectText.text);
		Assert.Equal("1", Scene.TimeUp.IncorrectText.text);
	}

	// The train game: the objects found by name, the grid maker, one train's data, the controller and TEst
	static FreeFlow_Data Train()
	{
		Scene.New();
		Scene.Obj("FreeFlowGroup");
		Scene.Picture("RoadPatch_Exported", null, 0, 7);
		var maker = Scene.Add<Grid_GeneratorX>(Scene.Obj("Grid_GeneratorX"));
		maker.fromCamera = Scene.Cam;
		maker.gridTexture = Scene.Texture("grid");
		var data = new FreeFlow_Data { trainTexture = Scene.Texture("train"), targetTexture = Scene.Texture("exit"), MiddleStarTexture = Scene.Texture("star"),
			BombTexture = Scene.Texture("bomb"), Road = Scene.Texture("road"), StartRoadBlock = Scene.Texture("block") };
		Scene.Add<Flow_Data>(Scene.Obj("Flow_Data")).Data = new[] { data };
		Scene.Add<Main_Controller>(Scene.Obj("Main_Controller"));
		var test = Scene.Add<TEst>(Scene.Obj("GridCentre", null, 0, 0.5f));
		test.btnMemorized = Scene.Button("Memorize", null, 0, -3.5f, test, "BtnMemorized").gameObject;
		Scene.Start();
		return data;
	}

	// The train game's roads in sight
	static int Shown(string name)
	{
		// Counts the active children of FreeFlowGroup whose names begin with the prefix, such as
		// RoadStraight_ or RoadPatch_.
		return Grid_GeneratorX.FreeFlowGroup.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith(name));
	}

	[Fact]
	public void TrainPlays()
	{
		FreeFlow_Data data = Train();
		Func<Cell, GameObject> cell = c => GameObject.Find($"Grid ({c.Item1},{c.Item2})");
		GameObject[] bombObjs = { data.bombObj, data.bombObj1, data.bombObj2 };
		Func<Cell[]> bombs = () => bombObjs.Select(b => At(cell, b)).ToArray();
		GameObject mem = GameObject.Find("Memorize");
		Host.Run(0.2f);
		// the rounds go on to the exit until level 3 (bombs at (0,2), (1,0), (2,2)) has been played through
		bool three = false, bombed = false;
		for (int round = 0; !bombed; round++)
		{
			Assert.True(round < 20, "level 3 is never played");
			Cell[] shown = bombs();
			Assert.All(bombObjs, b => Assert.True(b.GetComponent<Renderer>().enabled));
			Host.Click(mem);
			Assert.False(data.bombObj.GetComponent<Renderer>().enabled);
			Host.Run(0.3f);
			Assert.True(data.MiddleStarObj.activeSelf);
			Cell s = At(cell, data.trainObj), m = At(cell, data.MiddleStarObj), e = At(cell, data.targetObj);
			// The bomb round comes only after at least two rounds and once level 3 has been seen.
			// The round that first shows level 3 is still played to the exit.
			if (round < 2 || !three)
			{
				if (shown.SequenceEqual(new Cell[] { (0, 2), (1, 0), (2, 2) }))
				{
					Assert.Equal(new Cell[] { (3, 1), (0, 1), (1, 3) }, new[] { s, m, e });
					three = true;
				}
				Drag(cell, s, Way(s, m, bombs().Append(e).ToArray()));
				Assert.False(data.MiddleStarObj.activeSelf);
				Assert.Equal(m, At(cell, data.trainObj));
				List<Cell> way = Way(m, e, bombs());
				way.Insert(0, m);
				// way now holds the star, the cells between, then the exit, so n counts the cells
				// strictly between. For star (0, 1), then (1, 1), (1, 2), and exit (1, 3): n = 2,
				// so 3 straight roads, plus one curve at (1, 1), because (0, 1) and (1, 2) differ
				// in both coordinates.
				int n = way.Count - 2;
				// up to the cell before the exit: two straight roads on each cell passed, one on the last, a curve on each turn
				Drag(cell, m, way.GetRange(1, n));
				Assert.Equal(2 * n - 1, Shown("RoadStraight_"));
				Assert.Equal(Enumerable.Range(1, n - 1).Count(i => way[i - 1].Item1 != way[i + 1].Item1 && way[i - 1].Item2 != way[i + 1].Item2), Shown("RoadPatch_"));
				Drag(cell, way[n], new[] { e }, 1.1f);
			}
			else
			{
				bombed = true;
				// As in the Safety test, Way still enters bomb[0] although it is listed as
				// blocked.
				Drag(cell, s, Way(s, At(cell, data.bombObj), bombs().Append(m).Append(e).ToArray()));
				Assert.All(bombObjs, b => Assert.True(b.GetComponent<Renderer>().enabled));
				Assert.False(mem.activeSelf);
				Host.Run(1);
			}
			Host.Release();
			Assert.True(mem.activeSelf);
			Assert.False(data.trainObj.activeSelf);
			// Each round, whether finished or bombed, ends with Memorize back, the train hidden
			// and the bombs moved.
			Assert.NotEqual(shown, bombs());
		}
		// the board turned off and on is made again: the train stands on a cell of the new grid
		GameObject centre = GameObject.Find("GridCentre");
		centre.SetActive(false);
		centre.SetActive(true);
		Host.Run(0.2f);
		Host.Click(mem);
		Assert.Same(data.RoadBlockMaterial, cell(At(cell, data.trainObj)).GetComponent<Renderer>().sharedMaterial);
	}
}
