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

	// HashLearn on a quad redraws its noise each second, each drawing's texture replacing the last.
	[Fact]
	public void HashLearnRedrawsItsNoiseIntoOneTextureAtATime()
	{
		Input("press Space", "wait 0.05", "add HashLearn");
		var learn = GameObject.Find("HashLearn");
		learn.AddComponent<MeshRenderer>();
		learn.GetComponent<HashLearn>().width = learn.GetComponent<HashLearn>().height = 16;
		Input("click Click", "wait 0.1");
		var first = learn.renderer.material.mainTexture;
		Input("wait 1");
		Assert.True(first == null);
		Assert.True(learn.renderer.material.mainTexture != null);
	}
}
