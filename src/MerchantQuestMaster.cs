/*
 * Picks a quest prefab for a quest giver through the attached PrefabSelectorTree and attaches an
 * instance of it to that giver.
 */
using UnityEngine;

[RequireComponent(typeof(PrefabSelectorTree))]
public class MerchantQuestMaster : MonoBehaviour 
{
	private PrefabSelectorTree _tree;
	
	public static MerchantQuestMaster instance;

	/// <summary>
	/// Looked up on first use and cached.
	/// </summary>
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
	/// Returns null when the tree selects no prefab; otherwise the quest becomes a child placed at
	/// the giver's origin.
	/// </summary>
	public Quest GetQuest(GameObject questGiverGameObject)
	{
		GameObject questPrefab = tree.SelectPrefab(questGiverGameObject);
		if (questPrefab)
		{
			GameObject questObject = Instantiate(questPrefab) as GameObject;
			questObject.transform.parent = questGiverGameObject.transform;
			questObject.transform.localPosition = Vector3.zero;
			questObject.transform.localRotation = Quaternion.identity;
			return questObject.GetComponent<Quest>();
		}
		return null;
	}

	void Awake()
	{
		instance = this;
	}
}
