/*
 * Gives generation nodes the nearest IslandGenerator up their hierarchy, found once and cached,
 * and that generator's random iterator.
 */
using UnityEngine;

public class IslandGenTreeNode : AsyncTreeNode {
	IslandGenerator _islandGenScript;

	protected IslandGenerator islandGenScript {
		get {
			if (!_islandGenScript) {
				_islandGenScript = IslandGenerator.Get(this);
			}
			return _islandGenScript;
		}
	}

	protected RandomLibraryIterator rand {
		get {
			return islandGenScript.randomIterator;
		}
	}
}
