using System.IO;
using UnityEngine;

// Starts where the program starts: the Host's scene builders, the splash first, and the Host's input lines.
public abstract class HostTest : EngineTest
{
	protected readonly StringWriter output = new StringWriter();
	readonly HostConsole console;

	protected HostTest()
	{
		Scenes.RegisterAll();
		console = new HostConsole(output);
		Engine.LoadLevelNow(Scenes.Splash);
	}

	protected void Input(params string[] lines)
	{
		foreach(var line in lines) console.Execute(line);
	}

	protected string Screen()
	{
		output.GetStringBuilder().Clear();
		Input("screen");
		return output.ToString();
	}

	// The next run of the program: what was saved is read back from the file.
	protected void Restart()
	{
		Application.Quit();
		Engine.Reset();
		PlayerPrefs.Reload();
		Engine.LoadLevelNow(Scenes.Splash);
	}
}
