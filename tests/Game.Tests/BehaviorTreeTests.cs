/*
 * Builds a behavior tree by hand and runs the engine frame by frame, reading the debug log to see
 * the order in which the leaves run. A root with runOnStart set holds a sequence of a debug leaf,
 * a timed test leaf made to return Failure, and a second debug leaf, so the failure should keep
 * the last leaf from ever running.
 */
using System.Linq;
using BTree;
using UnityEngine;
using Xunit;

public class BehaviorTreeTests : EngineTest
{
	/// <summary>
	/// Parenting only places the node in the hierarchy; the test still adds each child to the
	/// composite's children list itself.
	/// </summary>
	static T Node<T>(string name, Transform parent) where T : Behavior
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	[Fact]
	public void SequenceRunsLeavesInOrderAndRestartsAfterAFailure()
	{
		var ai = new GameObject("AI");
		var root = ai.AddComponent<BehaviorTreeRoot>();
		root.aiTransform = ai.transform;
		root.runOnStart = true;
		var sequence = Node<Sequence>("sequence", ai.transform);
		var first = Node<DebugLeaf>("first", sequence.transform);
		first.debugString = "first";
		var wait = Node<TestLeaf>("wait", sequence.transform);
		wait.timer = 0.1f;
		wait.returnVal = BTStatus.Failure;
		var last = Node<DebugLeaf>("last", sequence.transform);
		last.debugString = "last";
		sequence.children.AddRange(new Behavior[] { first, wait, last });

		Engine.RunFrame();
		Assert.True(root.isRunning);
		Assert.Equal(BTStatus.Running, sequence.status);
		Assert.Equal("DEBUG LEAF: first", Debug.Lines()[0]);
		// While its 0.1 s timer runs, the test leaf logs a "time left" line each tick.
		Assert.StartsWith("wait: time left", Debug.Lines()[1]);

		Engine.Run(0.2f);
		var lines = Debug.Lines();
		Assert.DoesNotContain("DEBUG LEAF: last", lines);
		// The wait leaf failed, so the sequence started over with its first leaf.
		Assert.True(lines.Count(l => l == "DEBUG LEAF: first") >= 2);
		int restart = lines.ToList().LastIndexOf("DEBUG LEAF: first");
		// A negative "time left" line before the last restart shows the timer ran out and the leaf
		// failed, and only then did the sequence begin again.
		Assert.Contains(lines.Take(restart), l => l.StartsWith("wait: time left -"));
	}
}
