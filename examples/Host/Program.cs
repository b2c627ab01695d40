using System;
using System.IO;
using UnityEngine;

// Loads the splash scene and runs frames, reading the player's input as lines on standard input.
public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		// The shipped text files go in the data folder's text/, where the game reads them (FileReadTest).
		string text = Path.Combine(Application.dataPath, "text");
		Directory.CreateDirectory(text);
		foreach(var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "text")))
			File.Copy(file, Path.Combine(text, Path.GetFileName(file)), true);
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
