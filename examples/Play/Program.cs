/*
 * Drives one Operations game from standard input until input ends. Each line becomes a click, a
 * timed wait or an Escape tap through Host. After that the equation, both scores, the timer, any
 * complete screen and any newly requested level are printed.
 */
using System;
using System.Globalization;
using UnityEngine;

// The host's part for one game: builds the Operations scene, then reads commands, one a line
// ("click NAME", "wait SECONDS", "key escape"), and after each prints what the player would see.
static class Program
{
	static void Main()
	{
		OperationManger game = Scene.Operations();
		int level = Application.loadedLevel;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Limiting the split to two parts keeps spaces inside the argument, so "click Play
			// Button" clicks the object named "Play Button".
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			float seconds;
			// The name is checked before any frame runs, so clicking a missing object prints a
			// message and runs no frame.
			if (words[0] == "click" && GameObject.Find(arg) == null)
			{
				Console.WriteLine("no object named " + arg + " to click");
				continue;
			}
			if (words[0] == "click")
				Host.Click(GameObject.Find(arg));
			else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Host.Run(seconds);
			else if (words[0] == "key" && arg == "escape")
				Host.TapKey(KeyCode.Escape);
			else
			{
				// A wait whose number fails to parse, or a key other than escape, also lands here
				// and runs no frame.
				Console.WriteLine("unknown command: " + line.Trim());
				continue;
			}
			if (game.equation.activeInHierarchy)
				Console.WriteLine("equation: " + game.digit1.text + " ? " + game.digit2.text + " = " + game.answer.text);
			Console.WriteLine("right " + game.correctScoreMesh.text + ", wrong " + game.incorrectScoreMesh.text + ", timer " + game.timerDigit.text);
			if (Scene.TimeUp.CompleteScreen.activeInHierarchy)
				Console.WriteLine("complete: " + Scene.TimeUp.TitleText.text + ", right " + Scene.TimeUp.CorrectText.text + ", wrong " + Scene.TimeUp.IncorrectText.text);
			// Assigning inside the print reports each level change only once.
			if (Application.loadedLevel != level)
				Console.WriteLine("level asked for: " + (level = Application.loadedLevel));
		}
	}
}
