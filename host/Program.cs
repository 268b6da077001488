// The start: a console program that plays the Unity engine's part for this game. It loads "Main", then reads typed commands, one a
// line, until input ends or the "Quit" scene is loaded. An optional first argument seeds Random.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Help = "commands: frames N, click NAME, press KEY, release KEY, key KEY, touch Began|Stationary|Ended|none, background, foreground, screen";

	public static void Main(string[] args)
	{
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Start();
		string line;
		while (Engine.loadedLevel != "Quit" && (line = Console.ReadLine()) != null)
			Run(line, Console.Out);
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.Load("Main");
		Engine.Frame();
	}

	public static void Run(string line, TextWriter output)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "frames":
				for (int i = int.TryParse(arg, out int n) ? n : 1; i > 0 && Engine.loadedLevel != "Quit"; i--) Engine.Frame();
				break;
			case "click":
				var drawn = Engine.gui.Where(g => g.texture == arg).ToArray();
				if (drawn.Length == 0)
				{
					output.WriteLine(arg + " isn't drawn; drawn: " + string.Join(", ", Engine.gui.Where(g => g.texture != null).Select(g => g.texture)));
					break;
				}
				var rect = drawn.Last().rect;
				Engine.Click(rect.x + rect.width / 2, Screen.height - (rect.y + rect.height / 2));
				// The frame after the click's shows what it led to.
				Engine.Frame();
				Engine.Frame();
				break;
			case "press":
			case "release":
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key))
				{
					output.WriteLine("keys: " + string.Join(", ", Enum.GetNames<KeyCode>()));
					break;
				}
				if (words[0] != "release") Engine.Press(key);
				if (words[0] == "key") Engine.Frame();
				if (words[0] != "press") Engine.Release(key);
				// As with a click, the frame that lets go shows what the key led to.
				if (words[0] == "key") Engine.Frame();
				break;
			case "touch":
				if (arg == "none") Engine.Touch(null);
				else if (Enum.TryParse(arg, out TouchPhase phase)) Engine.Touch(phase);
				else output.WriteLine("phases: Began, Stationary, Ended, none");
				break;
			case "background":
			case "foreground":
				Engine.Pause(words[0] == "background");
				break;
			case "screen":
				foreach (var shown in Engine.Shown()) output.WriteLine(shown);
				break;
			default:
				output.WriteLine(Help);
				break;
		}
	}
}
