using UnityEngine;
using System.Linq;

/// <summary>
/// Scene singleton; Awake overwrites instance, so only the last FishingMaster awakened is reachable
/// through it.
/// </summary>
public class FishingMaster : MonoBehaviour {
	public bool testButton;
	public ConditionTree fishTree;

	Item _currentBait;
	Item _currentPole;
	FishCatcher _currentFishCatcher;
	bool _lastButton;

	public static FishingMaster instance;

	public event System.Action baitUnequippedEvent;

	/** Picks one of the CatchableFishNodes in the FishTree at random, weighted by each node's weight.
	**/
	public CatchableFishNode ChooseFish() {
		//first get all nodes in our FishTree, this is so fast there is no need to store the array anywere
		Transform[] nodes = fishTree.Traverse();


		//Get all the FishNodes in the array and filter out any null values (nodes that are not FishNodes)
		CatchableFishNode[] catchableFish = nodes.Select(n => n.GetComponent<CatchableFishNode>()).Where(m => m != null).ToArray();

		// If no node carries a CatchableFishNode, nothing is added and the result of Select
		// depends on WeightedSelector's empty behaviour; Update then reads .name on it.
		WeightedSelector<CatchableFishNode> selector = new WeightedSelector<CatchableFishNode>();
		//add every fish node to our weighted selector with its weight
		foreach (CatchableFishNode cfn in catchableFish) {
			selector.Add(cfn, cfn.weight);
		}

		return selector.Select();
	}

	/**
	 * Properties
	**/
	public Item currentBait {
		get {
			return _currentBait;
		}
		set {
			// Assigning the same bait again is a no-op, so the unequip event never fires twice for
			// one removal.
			if(value == _currentBait) {
				return;
			}
			else {
				_currentBait = value;
				// Uses Unity's bool conversion, so a destroyed bait also counts as unequipped; the
				// event fires only on a change to no bait.
				if(!_currentBait && baitUnequippedEvent != null) {
					baitUnequippedEvent();
				}
			}
		}
	}

	public Item currentPole {
		get {
			return _currentPole;
		}
		set {
			_currentPole = value;
		}
	}

	public FishCatcher currentFishCatcher {
		get {
			return _currentFishCatcher;
		}
		set {
			_currentFishCatcher = value;
		}
	}

	void Update() {
		// Toggling testButton in the inspector either way prints one chosen fish, acting as an
		// edge-triggered test.
		if(testButton != _lastButton) {
			_lastButton = testButton;
			print(ChooseFish().name);
		}
	}

	void Awake() {
		instance = this;
	}
}
