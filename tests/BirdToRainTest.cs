using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Bird watching, Colour of deception, Tap the colour, Flick master and Rain fall as the player plays them: Play, one right and one wrong answer read from the board, the time running out
public class BirdToRainTest
{
	/// <summary>
	/// Score and timer texts hang directly under Scene.Root.
	/// </summary>
	static TextMesh T(string name)
	{
		return Scene.Text(name, Scene.Root);
	}

	// The help screen with its Play button
	static GameObject Help(MonoBehaviour game, string play)
	{
		GameObject help = Scene.Obj("Help", null, 0, 0, -1);
		Scene.Button("Play", help, 0, -3, game, play);
		return help;
	}

	static Color Colour(GameObject g)
	{
		return g.GetComponent<Renderer>().material.color;
	}

	/// <summary>
	/// Checks only the clip last set on the source, so the expected sound must be the last one
	/// played on it.
	/// </summary>
	static void Scored(TextMesh score, string value, AudioSource source, AudioClip clip)
	{
		Assert.Equal(value, score.text);
		Assert.Same(clip, source.clip);
	}

	static BirdWatching Birds()
	{
		Scene.New();
		BirdWatching g = Scene.Add<BirdWatching>(Scene.Obj("BirdWatching"));
		g.c = new[] { Color.red, Color.green, Color.blue, Color.cyan, Color.magenta };
		g.positions = new GameObject[9];
		for (int i = 0; i < 9; i++)
			Scene.Add<ClickOnColor>(g.positions[i] = Scene.Quad("Pos" + (i + 1), null, i % 3 * 1.5f - 1.5f, i / 3 * 1.5f - 1.5f));
		g.helpscr = Help(g, "Action_Play");
		g.blackquad = Scene.Obj("Black");
		g.scoreboard = Scene.Obj("ScoreBoard");
		g.setting = Scene.Obj("Setting");
		g.timerval = T("Timer");
		g.corscoretxt = T("Correct");
		g.incorscoretxt = T("Incorrect");
		g.completiontime = 60;
		g.rightSound = Scene.Clip("right");
		g.wrongSound = Scene.Clip("wrong");
		g.playbtn = Scene.Clip("play");
		g.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(g, "Action_Replay", "Action_NextLvl");
		Scene.Start();
		return g;
	}

	// A tile of the colour there is most (or least) of
	static GameObject Tile(GameObject[] tiles, bool most)
	{
		// GroupBy uses exact Color equality, and OrderBy is stable, so among equal counts the
		// colour seen first comes first.
		var colours = tiles.GroupBy(Colour).OrderBy(c => c.Count());
		return (most ? colours.Last() : colours.First()).First();
	}

	[Fact]
	public void BirdWatchingPlays()
	{
		BirdWatching g = Birds();
		Host.Click(GameObject.Find("Play"));
		// The timer shows the full minute before its first tick.
		Assert.Equal("00:60", g.timerval.text);
		Host.Run(1);
		Host.Click(Tile(g.positions, true));
		Scored(g.corscoretxt, "1", Scene.Sound.Fx_AudioSource, g.rightSound);
		Host.Run(1.2f);
		Host.Click(Tile(g.positions, false));
		Scored(g.incorscoretxt, "1", Scene.Sound.Fx_AudioSource, g.wrongSound);
		// a right bird just before the time is up: no new birds come over the complete screen
		while (g.timerval.text != "00:01")
			Host.Frame();
		Host.Run(0.8f);
		Host.Click(Tile(g.positions, true));
		Host.Run(1.5f);
		Assert.All(g.positions, p => Assert.Equal(Vector3.zero, p.transform.localScale));
		// Two rights: the first tap and the one just before the time ran out.
		Scene.Over("Bird Watching", "2");
	}

	static ColorDeception Deception()
	{
		Scene.New();
		ColorDeception g = Scene.Add<ColorDeception>(Scene.Obj("ColorDeception"));
		g.correct = new[] { "Red", "Blue", "Green", "Yellow", "Orange", "Black", "Purple", "Pink" };
		g.c = new[] { Color.red, Color.blue, Color.green, Color.yellow, new Color(1, 0.5f, 0), Color.black, new Color(0.5f, 0, 0.5f), new Color(1, 0.75f, 0.8f) };
		g.left = Scene.Quad("Quad", null, -1.2f, 1);
		g.right = Scene.Quad("Quad 1", null, 1.2f, 1);
		g._down = Scene.Quad("Quad 2", null, 0, -1.5f);
		g.txtl = Scene.Text("Word", g.left);
		g.txtr = Scene.Text("Word", g.right);
		g.txtd = Scene.Text("Word", g._down);
		foreach (GameObject q in new[] { g.left, g.right, g._down })
			Scene.Add<ClickOnObjects>(q);
		g.helpscr = Help(g, "Action_Play");
		g.blackQuad = Scene.Obj("Black");
		g.scoreboard = Scene.Obj("ScoreBoard");
		g.setting = Scene.Obj("Setting");
		g.timerlbl = Scene.Text("TimerLabel", Scene.Root, "Time");
		g.timerval = T("Timer");
		g.corscoretxt = T("Correct");
		g.incorscoretxt = T("Incorrect");
		g.completiontime = 60;
		g.correctSound = Scene.Clip("right");
		g.wrongSound = Scene.Clip("wrong");
		g.playBtn = Scene.Clip("play");
		Scene.CompleteButtons(g, "Action_Replay", "Action_NextLvl");
		Scene.Start();
		return g;
	}

	// A shown tile whose word is (or is not) the name of its colour
	static GameObject Word(ColorDeception g, bool honest)
	{
		// Only tiles scaled above 1 count as shown. A colour missing from g.c gives index -1 and
		// throws, and First throws when no shown tile fits.
		return new[] { g.left, g.right, g._down }.First(q => q.transform.localScale.x > 1
			&& (q.GetComponentInChildren<TextMesh>().text == g.correct[System.Array.IndexOf(g.c, Colour(q))]) == honest);
	}

	[Fact]
	public void ColourOfDeceptionPlays()
	{
		ColorDeception g = Deception();
		Host.Click(GameObject.Find("Play"));
		Assert.Equal("00:60", g.timerval.text);
		for (int i = 0; i < 11; i++)
		{
			Host.Run(1.1f);
			Host.Click(Word(g, false));
		}
		Host.Run(1.1f);
		// After eleven rights, Quad 2 has grown in as a third tile to an x scale of 1.91, checked
		// to three decimals.
		Assert.Equal(1.91f, g._down.transform.localScale.x, 3);
		Host.Click(Word(g, false));
		Scored(g.corscoretxt, "12", Scene.Sound.Fx_AudioSource, g.correctSound);
		Host.Run(1.1f);
		Host.Click(Word(g, true));
		Scored(g.incorscoretxt, "1", Scene.Sound.Fx_AudioSource, g.wrongSound);
		// a second quick tap on the answer, Quad 2 among them, scores no second right
		int right = 12;
		// The loop ends only once the wrong-word tile is Quad 2, and each pass must add exactly
		// one right.
		for (GameObject q = null; q != g._down; )
		{
			Host.Run(1.1f);
			q = Word(g, false);
			Host.Click(q);
			Host.Click(q);
			Assert.Equal((++right).ToString(), g.corscoretxt.text);
		}
		Host.Run(60);
		Scene.Over("color of deception", right.ToString());
		// Replay brings the help screen back on its black background, and starts again with two tiles, judged as two
		Host.Click(GameObject.Find("Replay"));
		Host.Run(1);
		Assert.True(g.blackQuad.activeSelf);
		Assert.Equal("Time", g.timerlbl.text);
		Host.Click(GameObject.Find("Play"));
		for (int i = 1; i <= 3; i++)
		{
			Host.Run(1.1f);
			Host.Click(Word(g, false));
			Assert.Equal(i.ToString(), g.corscoretxt.text);
		}
		Assert.Equal(0, g._down.transform.localScale.x);
	}

	static TapTheColor TapColour()
	{
		Scene.New();
		TapTheColor g = Scene.Add<TapTheColor>(Scene.Obj("TapTheColor"));
		g.color = new[] { Color.red, Color.green, Color.blue, Color.cyan, Color.magenta, new Color(1, 0.5f, 0), Color.gray };
		g.positions = new GameObject[6];
		g.upperColorIndi = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Two rows of three, at y 0 and -1.5, and x -1.5, 0 and 1.5.
			Scene.Add<TapColorClickObject>(g.positions[i] = Scene.Quad("Pos" + (i + 1), null, i % 3 * 1.5f - 1.5f, i / 3 * -1.5f));
			g.upperColorIndi[i] = Scene.Picture("rndC" + (i + 1));
		}
		g.membtn = Scene.Button("Memorize", null, 0, -3.5f, g, "Action_Memorize").gameObject;
		g.helpscr = Help(g, "Action_Play");
		g.blackquad = Scene.Obj("Black");
		g.scoreboard = Scene.Obj("ScoreBoard");
		g.setting = Scene.Obj("Setting");
		g.timerval = T("Timer");
		g.corscore = T("Correct");
		g.incorscore = T("Incorrect");
		g.completetime = 60;
		g.correctSound = Scene.Clip("right");
		g.incorrectSound = Scene.Clip("wrong");
		g.playbtn = Scene.Clip("play");
		Scene.CompleteButtons(g, "Action_Replay", "Action_NextLvl");
		Scene.Start();
		return g;
	}

	// What the player remembers of the shown positions before pressing Memorize
	static Dictionary<GameObject, Color> Memorize(TapTheColor g)
	{
		// Colours are read before the click, as shown; tiles below scale 0.9 count as hidden.
		Dictionary<GameObject, Color> shown = g.positions.Where(p => p.activeSelf && p.transform.localScale.x > 0.9f).ToDictionary(p => p, Colour);
		Host.Click(g.membtn);
		return shown;
	}

	// Memorize, then tap the remembered tiles in the order of the indicators, the first few or all three
	static void Round(TapTheColor g, int taps = 3)
	{
		Dictionary<GameObject, Color> shown = Memorize(g);
		foreach (GameObject indicator in g.upperColorIndi.Take(taps))
		{
			GameObject tile = shown.Keys.First(p => shown[p] == Colour(indicator));
			// A tile is removed once tapped, so two indicators of one colour lead to two different
			// tiles.
			shown.Remove(tile);
			Host.Click(tile);
			Assert.Equal(Colour(indicator), Colour(tile));
		}
	}

	[Fact]
	public void TapTheColourPlays()
	{
		TapTheColor g = TapColour();
		Vector3[] layout = g.positions.Select(p => p.transform.position).ToArray();
		Host.Click(GameObject.Find("Play"));
		Assert.Equal("00:60", g.timerval.text);
		Host.Run(1);
		Round(g);
		Scored(g.corscore, "1", Scene.Sound.Extra_AudioSource, g.correctSound);
		Host.Run(1.2f);
		Dictionary<GameObject, Color> shown = Memorize(g);
		// Throws if every shown tile has the first indicator's colour.
		Host.Click(shown.Keys.First(p => shown[p] != Colour(g.upperColorIndi[0])));
		Scored(g.incorscore, "1", Scene.Sound.Extra_AudioSource, g.incorrectSound);
		// after eleven rights come four tiles: the time runs out after one of them is tapped, then (next game) before Memorize
		for (int game = 0; game < 2; game++)
		{
			// With the round before the loop, or the one after Replay, these ten make eleven
			// rights.
			for (int i = 1; i < 11; i++)
			{
				Host.Run(1.2f);
				Round(g);
			}
			Host.Run(1.2f);
			if (game == 0)
				Round(g, 1);
			Host.Run(60);
			// Only the first game has a wrong tap, made before the loop.
			Scene.Over("tap the color", "11", game == 0 ? "1" : "0");
			// the next game shows only its three tiles, where the first game did, and scores a round tapped in order
			Host.Click(GameObject.Find("Replay"));
			Host.Run(1);
			Host.Click(GameObject.Find("Play"));
			Host.Run(1);
			Assert.Equal(layout.Take(3), g.positions.Where(p => p.activeSelf && p.transform.localScale.x > 0.1f).Select(p => p.transform.position));
			Round(g);
			Assert.Equal(new[] { "1", "0" }, new[] { g.corscore.text, g.incorscore.text });
		}
	}

	static FlickerMaster Flicker()
	{
		Scene.New();
		FlickerMaster g = Scene.Add<FlickerMaster>(Scene.Obj("FlickerMaster"));
		g.t1 = new[] { Scene.Texture("arrow"), Scene.Texture("arrow 1") };
		g.circle = Scene.Picture("Circle");
		g.helpscr = Help(g, "Action_Play");
		g.blackquad = Scene.Obj("Black");
		g.scoreboard = Scene.Obj("ScoreBoard");
		g.setting = Scene.Obj("Setting");
		g.timerVal = T("Timer");
		g.corscoretxt = T("Correct");
		g.incorscoretxt = T("Incorrect");
		g.completeTime = 60;
		g.dragArrow = Scene.Clip("right");
		g.incorrectSound = Scene.Clip("wrong");
		g.playbtn = Scene.Clip("play");
		g.Popup = Scene.Clip("popup");
		Scene.CompleteButtons(g, "Action_Replay", "Action_btnNextLevel");
		Scene.Start();
		return g;
	}

	// Press mid-screen, move 100 pixels at the given angle, release
	static void Flick(float degrees)
	{
		Vector2 from = new Vector2(360, 640);
		// For example, 90 degrees ends at (360, 740).
		Vector2 to = from + 100 * new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad));
		Host.Press(from);
		Host.Move(to);
		Host.Release(to);
	}

	[Fact]
	public void FlickMasterPlays()
	{
		FlickerMaster g = Flicker();
		Host.Click(GameObject.Find("Play"));
		Assert.Equal("00:60", g.timerVal.text);
		Host.Run(1);
		Flick(g.circle.transform.localEulerAngles.z);
		Scored(g.corscoretxt, "1", Scene.Sound.Fx_AudioSource, g.dragArrow);
		Host.Run(0.5f);
		// A flick opposite the circle's angle counts as wrong.
		Flick(g.circle.transform.localEulerAngles.z + 180);
		Scored(g.incorscoretxt, "1", Scene.Sound.Fx_AudioSource, g.incorrectSound);
		Host.Run(60);
		Scene.Over("Flick master");
	}

	static ScriptManager Rain()
	{
		Scene.New();
		ScriptManager g = Scene.Add<ScriptManager>(Scene.Obj("ScriptManager"));
		g.WaterDrop = Scene.Quad("WaterDrop");
		g.WaterDrop.SetActive(false);
		g.Power = Scene.Quad("Power");
		g.Power.SetActive(false);
		g.UmbrellaPrent = Scene.Obj("Umbrellas", null, 0, -3);
		g.Umabrela = Scene.Picture("Umbrella", g.UmbrellaPrent).transform;
		g.LeftUmabrela = Scene.Obj("LeftHint", g.UmbrellaPrent);
		g.RightUmabrela = Scene.Obj("RightHint", g.UmbrellaPrent);
		g.HelpScreen = Help(g, "ButtonPlay");
		g.ScoreBoard = Scene.Obj("ScoreBoard");
		g.TransprentQuad = Scene.Obj("Black");
		g.SettingParent = Scene.Obj("Setting");
		g.txtCorrect = T("Correct");
		g.txtIncorrect = T("Incorrect");
		g.timerDigit = T("Timer");
		g.startTimer = g.timerDigit.transform;
		g.WaterDropParticleLeft = Scene.Add<ParticleSystem>(Scene.Obj("SplashLeft"));
		g.WaterDropParticleRight = Scene.Add<ParticleSystem>(Scene.Obj("SplashRight"));
		g.SFX_Correct = Scene.Clip("right");
		g.SFX_Incorrect = Scene.Clip("wrong");
		g.SFX_PlayButton = Scene.Clip("play");
		g.SFX_PopUp = Scene.Clip("popup");
		Scene.CompleteButtons(g, "ButtonRetry", "ButtonNext");
		Scene.Start();
		return g;
	}

	// What falls lowest (at y 0) in the lane at x
	static string Lane(float x)
	{
		RaycastHit hit;
		// Cast from z -10 along +z at y 0; a miss gives an empty name.
		return Physics.Raycast(new Ray(new Vector3(x, 0, -10), Vector3.forward), out hit) ? hit.transform.name : "";
	}

	// Taps the screen half that is right (under the lowest drop, away from the lowest power-up) or wrong
	static void Tap(bool right)
	{
		// Lane -1 is used when anything is there, else lane 1, whether or not something falls in
		// it.
		float lane = Lane(-1) != "" ? -1 : 1;
		// x 180 taps the left half and 540 the right. For example, a drop lowest at x -1 with
		// right true taps at 180.
		Vector2 p = new Vector2((Lane(lane).StartsWith("WaterDrop") == right ? lane : -lane) < 0 ? 180 : 540, 300);
		Host.Press(p);
		Host.Release(p);
	}

	[Fact]
	public void RainFallPlays()
	{
		ScriptManager g = Rain();
		Host.Click(GameObject.Find("Play"));
		Host.Run(0.6f);
		Assert.Equal("00:60", g.timerDigit.text);
		Tap(true);
		Scored(g.txtCorrect, "1", Scene.Sound.Fx_AudioSource, g.SFX_Correct);
		Host.Run(0.3f);
		Tap(false);
		Scored(g.txtIncorrect, "1", Scene.Sound.Fx_AudioSource, g.SFX_Incorrect);
		// Only the wrong tap vibrates.
		Assert.Equal(1, Handheld.vibrations);
		Host.Run(60);
		Scene.Over("Rain Fall");
		// the help screen is back on its black background, and a new game starts from nought
		Assert.True(g.TransprentQuad.activeSelf);
		Host.Click(GameObject.Find("Replay"));
		Host.Run(1);
		Host.Click(GameObject.Find("Play"));
		// The scores are checked straight after Play, before any answer.
		Assert.Equal(new[] { "0", "0" }, new[] { g.txtCorrect.text, g.txtIncorrect.text });
	}
}
