using UnityEngine;
using Xunit;

public class DeveloperScriptTests : HostTest
{
	[Fact]
	public void AddedTestScriptsRunAndPrintWhatTheyCheck()
	{
		Input("press Space", "wait 0.05");
		Debug.ClearLines();
		Input("add DialogTest", "click Si", "add QuickTest", "press Fire1", "wait 10", "press Fire1");
		// QuickTest stops listening after ten seconds, so only the first press prints.
		Assert.Equal(new[] { "Got true", "got message" }, Debug.Lines());
	}
}
