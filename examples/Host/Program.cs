using System;
using UnityEngine;

// Loads the splash scene and runs frames, reading the player's input as lines on standard input.
public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		var console = new HostConsole(Console.Out);
		Engine.LoadLevelNow(Scenes.Splash);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(!console.Execute(line)) break;
		}
		Application.Quit();
	}
}
