using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start's scenes and commands, and gives back what they printed.</summary>
static class Host
{
	static Host() => Scenes.Register();

	/// <summary>Loads a level as a new run of the start does.</summary>
	public static void Load(int level)
	{
		(Engine.quit, Time.timeScale, Screen.width, Screen.height) = (false, 1, 1024, 768);
		Engine.prefs.Clear();
		Engine.Load(level);
	}

	/// <summary>The fight level with Start clicked and, unless asked, the bots held still.</summary>
	public static void Fight(bool bots = false)
	{
		Load(1);
		foreach (var bot in Engine.objects.Select(o => o.GetComponent<sc_bot>()).Where(b => b)) bot.enabled = bots;
		Run("click 870 700");
	}

	public static string Run(string commands)
	{
		var printed = new StringWriter();
		var console = Console.Out;
		Console.SetOut(printed);
		try { Program.Run(new StringReader(commands)); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
