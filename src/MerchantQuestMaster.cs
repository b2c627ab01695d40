using UnityEngine;

[RequireComponent(typeof(PrefabSelectorTree))]
public class MerchantQuestMaster : MonoBehaviour 
{
	private PrefabSelectorTree _tree;
	
	public static MerchantQuestMaster instance;

	private PrefabSelectorTree tree
	{
		get
		{
			if (!_tree)
			{
				_tree = GetComponent<PrefabSelectorTree>();
			}
			return _tree;
		}
	}
	
	/// <summary>
	/// Puts the chosen quest prefab at the giver's origin as its child. Returns null if no prefab
	/// was chosen or the prefab has no Quest.
	/// </summary>
	public Quest GetQuest(GameObject questGiverGameObject)
	{
		GameObject go = tree.SelectPrefab(questGiverGameObject);
		if (go)
		{
			GameObject newInst = Instantiate(go) as GameObject;
			newInst.transform.parent = questGiverGameObject.transform;
			newInst.transform.localPosition = Vector3.zero;
			newInst.transform.localRotation = Quaternion.identity;
			Quest q = newInst.GetComponent<Quest>();

			return q;
		}
		return null;
	}

	void Awake()
	{
		instance = this;
	}
}
