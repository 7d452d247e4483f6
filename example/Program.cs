// The start: does the host's part of Unity. It registers the two levels, loads the first and runs
// frames from commands typed one a line (# starts a comment), printing what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		Run(Console.In);
	}

	/// <summary>Runs commands until the input ends or the application quits.</summary>
	public static void Run(TextReader input)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		for (string line; !Engine.quit && (line = input.ReadLine()) != null;)
		{
			var w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); break;
				case "click":
					Engine.click = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
					Frames(1);
					break;
				case "touch":
					Engine.touches.Add(new Vector2(float.Parse(w[1]), float.Parse(w[2])));
					Frames(int.Parse(w[3]));
					Engine.touches.Clear();
					break;
				case "key":
					var key = Enum.Parse<KeyCode>(w[1]);
					Engine.keys.Add(key);
					Frames(int.Parse(w[2]));
					Engine.keys.Remove(key);
					break;
				case "axis":
					var axis = string.Join(" ", w[1..^2]);
					Engine.axes[axis] = float.Parse(w[^2]);
					Frames(int.Parse(w[^1]));
					Engine.axes.Remove(axis);
					break;
				case "screen": (Screen.width, Screen.height) = (int.Parse(w[1]), int.Parse(w[2])); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>What the last frame showed: the level, what the GUI drew, the touch textures, the root
	/// objects and the PlayerPrefs set.</summary>
	static void Show()
	{
		Console.WriteLine("level " + Engine.levels[Engine.level].name);
		foreach (var (what, rect) in Engine.drawn) Console.WriteLine($"{what} {rect}");
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
		{
			if (g.GetComponent<GUITexture>() is GUITexture t) Console.WriteLine($"guitexture {g.name} {t.pixelInset}");
			if (g.transform.parent is null) Console.WriteLine($"object {g.name} {g.transform.position} y {g.transform.eulerAngles.y:0}");
		}
		foreach (var p in Engine.prefs) Console.WriteLine($"pref {p.Key} {p.Value}");
	}
}
