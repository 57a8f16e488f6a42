using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: builds the bootstrap scene, lets the game boot itself and plays typed lines as keyboard and touch input.
public static class Program
{
	public static void Main(string[] args)
	{
		Debug.quiet = args.Contains("--quiet");
		Engine.Reset();
		BootstrapScene.Build();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try { Execute(w); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Console.WriteLine(Status());
		}
	}

	// One typed line: key <KeyCode> [seconds], click <object>, press <object> <seconds>, slide <object> <value>, wait <seconds>.
	static void Execute(string[] w)
	{
		string cmd = w[0];
		bool last = cmd == "press" || cmd == "slide" || (cmd == "key" && w.Length > 2);
		float number = last || cmd == "wait" ? float.Parse(w[w.Length - 1], CultureInfo.InvariantCulture) : 0.02f;
		string name = string.Join(" ", w.Skip(1).Take(w.Length - (last ? 2 : 1)));
		if (cmd == "wait") { Engine.Run(number); return; }
		if (cmd == "key")
		{
			KeyCode key = Input.KeyFromName(name);
			Input.SetKey(key, true);
			Engine.Run(Math.Max(number, 0.02f));
			Input.SetKey(key, false);
			return;
		}
		if (cmd != "click" && cmd != "press" && cmd != "slide") throw new Exception("unknown command '" + cmd + "'");
		// The GUI is touched only where it shows: active objects.
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no active object '" + name + "'");
		if (cmd == "click") go.SendMessage("OnClick");
		if (cmd == "slide") (go.GetComponent<UISlider>() ?? throw new Exception("'" + name + "' is no slider")).value = number;
		if (cmd == "press")
		{
			go.SendMessage("OnPress", true);
			Engine.Run(number);
			go.SendMessage("OnPress", false);
		}
		Engine.Step();
	}

	static string Status()
	{
		GameManager gm = ToolBox.gameManager;
		PuzzleObject held = ToolBox.playerInteractions.puzzleObjectHolding;
		AudioObject music = AudioController.GetCurrentMusic();
		return "level: " + Application.loadedLevelName + " | paused: " + (gm != null && gm.isPaused) + " | player: " + ToolBox.playerController.transform.position +
			" | holding: " + (held != null ? held.name : "nothing") + " | music: " + (music != null ? music.audioItem.Name : "none");
	}
}
